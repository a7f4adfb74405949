// Stand-in for Unity Analytics, Unity Ads and the Social API (services not rebuilt: kept, logged, answered locally).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
    }

    // Clears what the classes of this part keep in statics; Host.Reset and Host.Restart call it.
    internal static class ServiceStatics
    {
        internal static void Reset()
        {
            Analytics.Analytics.Events.Clear();
            Shader._floats.Clear();
            Shader._textures.Clear();
            Shader._matrices.Clear();
            AudioListener.volume = 1f;
            Social.Active = null;
            Advertisements.Advertisement._runner = null;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static List<(string Name, IDictionary<string, object> Data)> Events { get; } = new List<(string, IDictionary<string, object>)>(); // stand-in-only

        public static void CustomEvent(string customEventName) { CustomEvent(customEventName, null); }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? null : new Dictionary<string, object>(eventData);
            // The event is only kept in Events and logged: unlike Unity Analytics, nothing is sent
            // and no AnalyticsResult is returned.
            Events.Add((customEventName, data));
            Debug.Log("Analytics event " + customEventName +
                (data == null ? "" : " {" + string.Join(", ", data.Select(kv => kv.Key + ": " + kv.Value)) + "}"));
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static AdRunner _runner;

        // The ad plays at once; its result comes on the next frame, never inside Show.
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement shown: " + placementId);
            if (_runner == null)
            {
                var go = new GameObject("Advertisement");
                Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<AdRunner>();
            }
            _runner.StartCoroutine(Deliver(options));
        }

        static IEnumerator Deliver(ShowOptions options)
        {
            yield return null;
            // Every ad reports Finished in this stub, whereas the real service can also report a
            // skipped or failed ad.
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }

    internal class AdRunner : MonoBehaviour { }
}
