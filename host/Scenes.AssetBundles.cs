// The asset bundle scenes, over a set of bundles the host writes in the stand-in's bundle format
// (see stubs/Engine/UnityEngine/AssetBundle.cs) to a folder, served as file:// at BundleRoot:
// the platform's manifest bundle "Android", a scene bundle and start/game bundles with variants.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A fixed folder under the system temp path, so every run writes to and serves from the same
    /// place.
    /// </summary>
    static readonly string bundleFolder = Path.Combine(Path.GetTempPath(), "game-bundles");

    /// <summary>
    /// Each key is a bundle name and also its relative file path under the platform folder. Each
    /// value maps entry names to entry text. An empty string gives an entry with no bytes.
    /// </summary>
    static readonly Dictionary<string, Dictionary<string, string>> bundles = new Dictionary<string, Dictionary<string, string>>
    {
        { "scenes/test/title", new Dictionary<string, string> { { "assets/scenes/title.unity", "{\"objects\":[\"Title\",\"Title/Logo\",\"Title/StartButton\"]}" } } },
        { "start/common/ui", new Dictionary<string, string> { { "assets/resources/ui/icon.png", "" } } },
        { "game/puzzle/board", new Dictionary<string, string> { { "assets/resources/puzzle/boardtable.asset", "{\"m_Script\":\"RunInitReferenceDataTable\",\"array\":[{\"index\":\"board\",\"init_heart\":9,\"heart_cooltime\":2}]}" } } },
        { "game/puzzle/atlas.hd", new Dictionary<string, string> { { "assets/resources/puzzle/atlas_hd.png", "" } } },
        { "game/puzzle/atlas.sd", new Dictionary<string, string> { { "assets/resources/puzzle/atlas_sd.png", "" } } },
        { "game/puzzle/stage", new Dictionary<string, string> { { "assets/resources/puzzle/stage.png", "" } } },
        { "game/run/track", new Dictionary<string, string> { { "assets/resources/run/track.png", "" } } },
        { "game/run/frame.lq", new Dictionary<string, string> { { "assets/resources/ui/frame.png", "" } } },
        { "game/puzzle/frame.lq", new Dictionary<string, string> { { "assets/puzzle/resources/ui/frame.png", "" } } },
        { "misc/readme", new Dictionary<string, string> { { "assets/readme.png", "" } } },
    };

    /// <summary>
    /// Only these two bundles list dependencies. Every other bundle gets an empty list in the
    /// manifest.
    /// </summary>
    static readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>
    {
        { "game/puzzle/board", new[] { "game/puzzle/atlas.hd" } },
        { "game/puzzle/stage", new[] { "game/puzzle/atlas.hd" } },
    };

    /// <summary>
    /// Static, so the bundles are written at most once per process.
    /// </summary>
    static bool bundlesWritten;

    /// <summary>The root URL the bundles are served from; written on first use.</summary>
    public static string BundleRoot
    {
        get
        {
            // The manifest bundle shares the platform folder's name, so it is written to
            // bundleFolder/Android/Android.
            string platformFolder = Path.Combine(bundleFolder, "Android");
            if (!bundlesWritten)
            {
                // The flag is set before anything is written.
                bundlesWritten = true;
                // One manifest record per bundle. The hash is the bundle's position plus one, as
                // 32 lowercase hex digits, so the first bundle gets 31 zeros followed by "1". The
                // doubled braces are literal braces in string.Format. "game/puzzle/board" gets
                // "dependencies":["game/puzzle/atlas.hd"].
                var manifest = bundles.Keys.Select((name, i) => string.Format("{{\"name\":\"{0}\",\"hash\":\"{1:x32}\",\"dependencies\":[{2}]}}", name, i + 1,
                    string.Join(",", (dependencies.ContainsKey(name) ? dependencies[name] : new string[0]).Select(d => "\"" + d + "\""))));
                // The manifest sits in the single entry "assetbundlemanifest", as
                // {"bundles":[...]}.
                WriteBundle(Path.Combine(platformFolder, "Android"), new Dictionary<string, string> { { "assetbundlemanifest", "{\"bundles\":[" + string.Join(",", manifest) + "]}" } });
                foreach (var bundle in bundles)
                    WriteBundle(Path.Combine(platformFolder, bundle.Key), bundle.Value);
            }
            return new Uri(bundleFolder).AbsoluteUri + "/";
        }
    }

    /// <summary>
    /// A bundle here is a zip archive whose entries are the bundle's asset files.
    /// </summary>
    static void WriteBundle(string path, Dictionary<string, string> entries)
    {
        // Names containing '/' become nested directories, such as game/puzzle.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // ZipArchiveMode.Create cannot open over an existing file, so any earlier copy is deleted
        // first. File.Delete does nothing when the file is absent.
        File.Delete(path);
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            foreach (var entry in entries)
            {
                // Disposing the writer closes the entry's stream. A zip being created allows only
                // one open entry stream at a time.
                using (var writer = new StreamWriter(zip.CreateEntry(entry.Key).Open()))
                    writer.Write(entry.Value);
            }
        }
    }

    /// <summary>
    /// Reading BundleRoot here writes the bundles, if they are not written yet, before the
    /// controller gets its URL.
    /// </summary>
    public static void AssetBundleLoadSceneTest()
    {
        var controller = Make<AssetBundleLoadSceneTestController>("Controller");
        // All three controller fields are set before Activate.
        controller.rootUrl = BundleRoot;
        controller.sceneBundleName = "scenes/test/title";
        controller.scenePath = "Assets/Scenes/Title.unity";
        Activate(controller.gameObject);
    }

    /// <summary>Only the bundle manager, for steps that call it.</summary>
    public static void AssetBundles()
    {
        // The manager's object is made and activated with no fields set.
        Activate(Make<NexusAssetBundleManager>("AssetBundleManager").gameObject);
    }
}
