// Stand-ins for packages whose namespaces the scripts import without using any of their
// members yet: each namespace holds the package's main type, empty, so the imports resolve.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
    }
}
