// Stand-in for UnityEngine.SystemInfo: this machine's name stands for the device.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return "device-" + System.Environment.MachineName.ToLowerInvariant(); }
        }
    }
}
