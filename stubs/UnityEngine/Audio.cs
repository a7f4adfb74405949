// Stand-in for the Unity engine's audio (not rebuilt: nothing is heard): sources, the listener, clips.
namespace UnityEngine
{
    public class AudioClip : Object { internal AudioClip() { } }

    public class AudioSource : Behaviour
    {
        [SerializeField] float _volume = 1f, _pitch = 1f;

        [field: SerializeField] public AudioClip clip { get; set; }

        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
        public float pitch { get { return _pitch; } set { _pitch = Mathf.Clamp(value, -3f, 3f); } }

        public int PlayCount { get; private set; } // stand-in-only

        public void Play() { PlayCount++; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
