// Stand-in for UnityEngine.LayerMask: a bit per layer.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>Unity's built-in layers; -1 for another name.</summary>
        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(builtinLayers, layerName);
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public override string ToString() { return value.ToString(); }
    }
}
