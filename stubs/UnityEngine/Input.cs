// Stand-in for the Unity engine (not rebuilt): keyboard input, pressed by the host (Host.PressKey).
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host._keysDown.Contains(key);
    }
}
