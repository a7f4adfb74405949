/*
 * Serializable bundle of visuals for one RayColor: the particle colours and the materials for
 * lasers, particles, receivers, deintersectors, destroy, fake and mirror UI.
 */
using System;
using UnityEngine;

[Serializable]
public struct RayViewSettings
{
    public RayColor Color;

    public Color32 ParticleColor;
    public Color32 DeintersectorParticleColor;

    public Material DeintersectorMaterial;
    public Material DestroyMaterial;
    public Material FakeMaterial;
    public Material LaserMaterial;
    public Material ParticlesMaterial;
    public Material ReceiverMaterial;
    public Material MirrorUIMaterial;
}
