// Stand-in for UnityEngine.LayerMask: a bit per layer.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public override string ToString() { return value.ToString(); }
    }
}
