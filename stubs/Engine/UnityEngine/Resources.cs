// Stand-in for UnityEngine.Resources. Load(path) gives, in this order: an asset the host
// registered under that path; a data file Resources/<path>.json next to the program (a
// ScriptableObject asset: "m_Script" names its type, the other keys are its public fields, and
// OnEnable runs after loading); for art types (AudioClip, AnimationClip, ...) a blank
// placeholder; else null, as Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Not a Unity API: the host registers what the project's asset folders hold.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset) && asset != null)
                return type.IsInstanceOfType(asset) ? asset : null;

            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (File.Exists(file))
                asset = LoadDataAsset(File.ReadAllText(file));
            else if (type != typeof(Object) && !typeof(ScriptableObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
                asset = (Object)Activator.CreateInstance(type, true);
            if (asset == null)
                return null;
            asset.name = Path.GetFileName(path);
            assets[path] = asset;
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        internal static Object LoadDataAsset(string text)
        {
            var json = JsonNode.Parse(text).AsObject();
            string typeName = (string)json["m_Script"];
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName);
            json.Remove("m_Script");
            var asset = (Object)json.Deserialize(type, new JsonSerializerOptions { IncludeFields = true });
            (asset as ScriptableObject)?.SendOnEnable();
            return asset;
        }
    }
}
