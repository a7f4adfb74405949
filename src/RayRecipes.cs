/*
 * An asset listing ray view settings. Settings returns the first recipe for a color and throws if
 * none matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class RayRecipes : ScriptableObject
{
    public List<RayViewSettings> Recipes = new List<RayViewSettings>();

    public RayViewSettings Settings(RayColor color)
    {
        return Recipes.First(r => r.Color == color);
    }
}
