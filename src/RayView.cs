/*
 * Binds a view to a ray segment. Init looks up the settings for the segment's colour, assigns its
 * fake-light and laser materials to the child renderers, tints the particles and returns itself
 * for chaining.
 */
using UnityEngine;

public class RayView : MonoBehaviour
{
    public RaySegment Segment;
    
    public RayView Init(RaySegment raySegment)
    {
        Segment = raySegment;
        var settings = ResourceManager.RayRecipes.Settings(Segment.Color);

        var refs = GetComponentInChildren<LaserRenderersRefs>();
        refs.FakeLight.sharedMaterial = settings.FakeMaterial;
        refs.Ray.sharedMaterial = settings.LaserMaterial;
        refs.InitColor(Segment.Color);
        return this;
    }
}
