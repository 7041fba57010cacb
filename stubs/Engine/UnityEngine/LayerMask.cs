// Stand-in for UnityEngine.LayerMask: a bit per layer, and the layers' names.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        static string[] layers;

        /// <summary>
        /// Unity's built-in layers, then the project's own from ProjectSettings/TagManager.json
        /// next to the program ({"layers": {"8": "NAME", ...}}); -1 for another name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                layers = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }.Concat(Enumerable.Repeat("", 26)).ToArray();
                string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.json");
                if (File.Exists(file))
                {
                    foreach (var pair in JsonNode.Parse(File.ReadAllText(file))["layers"].AsObject())
                        layers[int.Parse(pair.Key)] = (string)pair.Value;
                }
            }
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public override string ToString() { return value.ToString(); }
    }
}
