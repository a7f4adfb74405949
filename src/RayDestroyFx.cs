/*
 * Spawns a particle effect along a destroyed laser segment. Play flattens the segment data onto
 * the XZ plane and drops it unless Valid. It then instantiates the effect prefab, and Init places,
 * orients, stretches and colours it.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class RayDestroyFx : MonoBehaviour
{
    [Serializable]
    public struct Data
    {
        public long Id;
        public Vector3 Start;
        public Vector3 End;
        public Vector3 DebugDir;
        public RayColor RayColor;

        const float MinLength = 1f;

        public Vector3 RealDir
        {
            get { return End - Start; }
        }

        public void ForceXZ()
        {
            Start = Start.ForcePlaneXZ();
            End = End.ForcePlaneXZ();
            DebugDir = DebugDir.ForcePlaneXZ();
        }

        public bool Valid
        {
            get
            {
                // A negative dot product means the horizontal segment points against DebugDir, so
                // the effect is skipped.
                var dotY = Vector3.Dot((End - Start).OverrideAtIndex(1,0f), DebugDir);

                if (dotY < 0)
                {
                    return false;
                }
                // Example: Start at the origin and End at (0.5, 0, 0.5) give a squared length of
                // 0.5, below 1, so the segment is rejected. This check also keeps Init's
                // LookRotation away from a zero direction.
                if (RealDir.sqrMagnitude < MinLength)
                {
                    return false;
                }
                return true;
            }
        }
    }

    [SerializeField]
    private ParticleSystem _particleSystem;
    [SerializeField]
    private float _maxLength = 5f;
    
    public RayDestroyFx Init(Data d)
    {
        var self = transform;
        self.position = d.Start;

        var dir = d.RealDir;
        self.rotation = Quaternion.LookRotation(dir);

        // Stretches the effect along its forward axis to the segment length, capped at _maxLength;
        // a length of 7 with the default 5 gives 5.
        self.localScale = self.localScale.OverrideAtIndex(2, Mathf.Clamp(dir.magnitude, 0, _maxLength));

        var settings = ResourceManager.RayRecipes.Settings(d.RayColor);
        var mm = _particleSystem.main;
        mm.startColor = (Color)settings.ParticleColor;

        return this;
    }

    public static void Play(Data d)
    {
        d.ForceXZ();
        if (!d.Valid)
            return;

        var go = Instantiate(ResourceManager.Objects.LaserDestroy);
        go.Init(d);
    }
}
