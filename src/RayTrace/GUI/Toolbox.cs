using UnityEngine;

namespace RayTrace.GUI
{
    [CreateAssetMenu]
    public class Toolbox : ScriptableObject
    {
        public static Toolbox Instance => ResourceManager.Toolbox;

        /// <summary>
        /// Seconds between two elements of an in or out animation run.
        /// </summary>
        public float DelayToNext;
        public int HintTimeoutSeconds;
    }
}
