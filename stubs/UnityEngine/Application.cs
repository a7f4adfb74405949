// Stand-in for the Unity engine (not rebuilt): the player's settings; the host sets them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SystemLanguage { English = 10, Russian = 30 }

    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>(); // stand-in-only
        public static string persistentDataPath => Host.PersistentFolder();
        public static bool isEditor => Host._isEditor;
        public static SystemLanguage systemLanguage => Host._language;
        public static string identifier => Host._identifier;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            OpenedUrls.Add(url);
        }
    }
}
