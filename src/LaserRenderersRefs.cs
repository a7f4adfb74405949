/*
 * Holds a laser's renderers and particle systems; InitColor tints every particle system with the
 * start colour from that ray colour's settings.
 */
using UnityEngine;

public class LaserRenderersRefs : MonoBehaviour
{
    public Renderer Ray, FakeLight;
    public ParticleSystem[] Particles;
    
    public void InitColor(RayColor color)
    {
        var settings = ResourceManager.RayRecipes.Settings(color);
        foreach (var p in Particles)
        {
            var mm = p.main;
            mm.startColor = (Color)settings.ParticleColor;
        }
    }
}
