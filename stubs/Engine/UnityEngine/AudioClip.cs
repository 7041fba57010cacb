// Stand-in for UnityEngine.AudioClip: a blank placeholder for the art.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
