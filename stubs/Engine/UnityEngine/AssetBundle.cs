// Stand-in for UnityEngine.AssetBundle, AssetBundleManifest and Caching, in a plain bundle format
// of the stand-in's own: a zip whose entries are the bundle's asset files under their lower-case
// asset paths ("assets/resources/ui/board.asset"). By extension an entry loads as:
//   .asset  a data asset, the same JSON as Resources ("m_Script" names the ScriptableObject type);
//           the platform bundle's "assetbundlemanifest" entry lists the bundles instead:
//           {"bundles":[{"name":"game/puzzle/board","hash":"<32 hex>","dependencies":["..."]}]}
//   .unity  a scene: {"objects":["Title","Title/Logo"]}, the GameObject paths it holds
//   .png .jpg .wav .ogg  art, loaded as a blank placeholder
// A bundle is made with System.IO.Compression, e.g.
//   using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
//       using (var writer = new StreamWriter(zip.CreateEntry("assets/scenes/title.unity").Open()))
//           writer.Write("{\"objects\":[\"Title\"]}");
// and served from a folder (file://) or over HTTP, under <root>/<platform>/<bundle name>.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Null when the bytes are not a bundle.</summary>
        internal static AssetBundle FromBytes(byte[] data)
        {
            var bundle = new AssetBundle();
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (var entry in zip.Entries)
                    {
                        using (var stream = new MemoryStream())
                        {
                            entry.Open().CopyTo(stream);
                            bundle.entries[entry.FullName.ToLowerInvariant()] = stream.ToArray();
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                return null;
            }
            loaded.Add(bundle);
            return bundle;
        }

        internal string ScenePath(string scene)
        {
            scene = scene.ToLowerInvariant();
            return entries.Keys.FirstOrDefault(path => path.EndsWith(".unity") && (path == scene || Path.GetFileNameWithoutExtension(path) == scene));
        }

        internal string Text(string path)
        {
            return Encoding.UTF8.GetString(entries[path]);
        }

        public string[] GetAllAssetNames()
        {
            return entries.Keys.Where(path => !path.EndsWith(".unity")).ToArray();
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        /// <summary>By asset path, or by file name without extension, as Unity allows.</summary>
        public Object LoadAsset(string name, Type type)
        {
            name = name.ToLowerInvariant();
            string path = entries.ContainsKey(name) ? name : GetAllAssetNames().FirstOrDefault(p => Path.GetFileNameWithoutExtension(p) == name);
            if (path == null)
                return null;
            Object asset;
            if (!assets.TryGetValue(path, out asset) || asset == null)
            {
                asset = Load(path);
                if (asset != null)
                    asset.name = Path.GetFileNameWithoutExtension(path);
                assets[path] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        Object Load(string path)
        {
            if (path == "assetbundlemanifest")
                return new AssetBundleManifest(Text(path));
            switch (Path.GetExtension(path))
            {
                case ".asset":
                    return Resources.LoadDataAsset(Text(path));
                case ".png":
                case ".jpg":
                    return new Texture2D(1, 1);
                case ".wav":
                case ".ogg":
                    return new AudioClip();
            }
            return null;
        }

        public Object[] LoadAllAssets()
        {
            return GetAllAssetNames().Select(LoadAsset).Where(asset => asset != null).ToArray();
        }

        /// <summary>With true, the assets loaded from the bundle are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            if (unloadAllLoadedObjects)
            {
                foreach (var asset in assets.Values.Where(asset => asset != null))
                    asset.destroyed = true;
            }
            destroyed = true;
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, Hash128> hashes = new Dictionary<string, Hash128>();
        readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

        internal AssetBundleManifest(string json)
        {
            foreach (var bundle in JsonNode.Parse(json)["bundles"].AsArray())
            {
                string name = (string)bundle["name"];
                hashes[name] = Hash128.Parse((string)bundle["hash"]);
                var list = bundle["dependencies"] as JsonArray;
                dependencies[name] = list == null ? new string[0] : list.Select(d => (string)d).ToArray();
            }
        }

        public string[] GetAllAssetBundles()
        {
            return hashes.Keys.ToArray();
        }

        /// <summary>The bundles whose name has a ".variant" part.</summary>
        public string[] GetAllAssetBundlesWithVariant()
        {
            return hashes.Keys.Where(name => name.Contains('.')).ToArray();
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 hash;
            return hashes.TryGetValue(assetBundleName, out hash) ? hash : new Hash128();
        }

        /// <summary>Direct and indirect dependencies.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>();
            var pending = new Queue<string>(new[] { assetBundleName });
            while (pending.Count > 0)
            {
                string[] direct;
                if (!dependencies.TryGetValue(pending.Dequeue(), out direct))
                    continue;
                foreach (var dependency in direct.Where(d => !all.Contains(d)))
                {
                    all.Add(dependency);
                    pending.Enqueue(dependency);
                }
            }
            return all.ToArray();
        }
    }

    /// <summary>Downloaded bundles, kept by URL and hash for the rest of the run.</summary>
    public static class Caching
    {
        static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();

        /// <summary>As Unity names its cache: by the URL's file name and the hash.</summary>
        static string Key(string url, Hash128 hash)
        {
            return url.Substring(url.LastIndexOf('/') + 1) + "#" + hash;
        }

        public static bool IsVersionCached(string url, Hash128 hash)
        {
            return cache.ContainsKey(Key(url, hash));
        }

        internal static byte[] Get(string url, Hash128 hash)
        {
            byte[] data;
            return cache.TryGetValue(Key(url, hash), out data) ? data : null;
        }

        internal static void Put(string url, Hash128 hash, byte[] data)
        {
            cache[Key(url, hash)] = data;
        }
    }
}
