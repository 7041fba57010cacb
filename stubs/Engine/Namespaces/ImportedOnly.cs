// Stand-ins for packages whose namespaces the scripts import: each namespace holds the
// package's main type, with only the members the scripts call (none for most), so the imports
// resolve.
namespace UnityEngine.Analytics
{
    /// <summary>The analytics service: custom events are recorded.</summary>
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, System.Collections.Generic.IDictionary<string, object> eventData)
        {
            var data = new System.Collections.Generic.List<string>();
            foreach (var pair in eventData)
                data.Add(pair.Key + "=" + pair.Value);
            EngineLoop.Record("analytics: " + customEventName + (data.Count > 0 ? " {" + string.Join(", ", data) + "}" : ""));
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>The ads service's banner: hiding it is recorded.</summary>
    public static class Advertisement
    {
        public static class Banner
        {
            public static void Hide()
            {
                EngineLoop.Record("ads: banner hidden");
            }
        }
    }
}

namespace DarkTonic.MasterAudio
{
    /// <summary>The audio manager: a played sound group is recorded.</summary>
    public class MasterAudio
    {
        public static void PlaySound(string sType)
        {
            UnityEngine.EngineLoop.Record("sound " + sType);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace Kakao
{
    public static class KakaoSDK
    {
    }
}
