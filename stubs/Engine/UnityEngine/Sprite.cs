// Stand-in for UnityEngine.Sprite: a blank placeholder for the art.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
