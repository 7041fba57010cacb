/*
 * Drives the asset bundle manager singleton through scenes and a manifest served from
 * Scenes.BundleRoot, advancing frames until downloads settle and then checking queue contents,
 * statuses, cached bundles and loaded assets. LoadManifest must run before tests that add bundles
 * by game name, because names and hashes come from the manifest. It clears the recorded statuses
 * afterwards so later assertions see only new callbacks. Queued reads the manager's private
 * pending list by reflection, so it shows what AddDownloadData enqueued before any frame runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AssetBundleTests : SceneTest
{
    /// <summary>
    /// Statuses from every callback that Record is passed to, in arrival order.
    /// RetryDownloadsTheSameBundleAgain compares the whole sequence.
    /// </summary>
    readonly List<NexusDownloadingStatus> statuses = new List<NexusDownloadingStatus>();

    static NexusAssetBundleManager Manager
    {
        get { return NexusAssetBundleManager.Instance; }
    }

    void Record(NexusAssetBundleManager.Context context)
    {
        statuses.Add(context.status);
    }

    void LoadManifest()
    {
        Load<Component>("AssetBundles");
        Manager.AddDownloadDataAsManifest(Scenes.BundleRoot, Record);
        // Waits for the manifest's own Downloaded status, then empties the list so manifest
        // callbacks are not counted by the test that follows.
        FramesUntil(() => statuses.Contains(NexusDownloadingStatus.Downloaded));
        statuses.Clear();
    }

    void DownloadAll()
    {
        // Returns once the current context has stopped working, which the tests treat as the queue
        // being drained.
        FramesUntil(() => !Manager.CurrentContext.isWorking);
    }

    static string[] Queued()
    {
        // Reads the private willDownloadDataList field by its name, so renaming that field breaks
        // every test that inspects the queue.
        var queue = (List<NexusAssetBundleManager.DownloadData>)typeof(NexusAssetBundleManager).GetField("willDownloadDataList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Manager);
        return queue.Select(data => data.assetBundleName).ToArray();
    }

    [Fact]
    public void TheSceneBundleDownloadsAndItsSceneReplacesTheOldOne()
    {
        Load<AssetBundleLoadSceneTestController>("AssetBundleLoadSceneTest");
        FramesUntil(() => GameObject.Find("Title") != null);

        Assert.NotNull(GameObject.Find("Title/StartButton"));
        Assert.Null(GameObject.Find("Controller"));
    }

    [Fact]
    public void AWrongUrlErrsStopsAndDropsTheQueueKeepingTheScene()
    {
        Assert.True(Scenes.Load("AssetBundleLoadSceneTest"));
        GameObject.Find("Controller").GetComponent<AssetBundleLoadSceneTestController>().rootUrl = "file:///nowhere/";
        // One frame lets the controller start its download with the wrong root, so the context
        // captured below is the failing one.
        Frames(1);
        var context = Manager.CurrentContext;
        // Waits until the manager swaps in a new context, then inspects the old one for its final
        // status and handle.
        FramesUntil(() => Manager.CurrentContext != context);

        Assert.Equal(NexusDownloadingStatus.Error, context.status);
        Assert.Equal(NexusDownloadingHandle.Stop, context.handle);
        Assert.False(Manager.CurrentContext.isWorking);
        Assert.NotNull(GameObject.Find("Controller"));
    }

    [Fact]
    public void GameBundlesComeWithTheirVariantAndTheirAssetsGoWithThem()
    {
        LoadManifest();
        Manager.SetVariant(NexusVariantCategory.Quality, "sd");
        // With variant sd chosen, exactly three Puzzle bundles are expected in the order board,
        // atlas.sd, stage, so the hd atlas is left out.
        Assert.Equal(3, Manager.AddDownloadData(Scenes.BundleRoot, "game", "Puzzle", Record));
        Assert.Equal(new[] { "game/puzzle/board", "game/puzzle/atlas.sd", "game/puzzle/stage" }, Queued());
        DownloadAll();
        Assert.True(Manager.IsAllCachedAssetBundles(Scenes.BundleRoot, "game", "Puzzle"));

        Assert.Equal(9, ((RunInitReferenceDataTable)NexusResources.Load("Puzzle/BoardTable")).array[0].init_heart);
        Assert.NotNull(Manager.LoadAsset("assets/resources/puzzle/atlas_sd.png"));

        // After removal, the same assets looked up by their short names return null, showing the
        // game's bundles were unloaded.
        Manager.RemoveAssetBundlesByGameName("Puzzle");
        Assert.Null(Manager.LoadAsset("Puzzle/BoardTable"));
        Assert.Null(Manager.LoadAsset("Puzzle/atlas_sd"));
    }

    [Fact]
    public void TheNameFilterNeedsThreeSegmentsAndMatchesStartOrTheGame()
    {
        LoadManifest();
        Manager.AddDownloadData(Scenes.BundleRoot, "start", "Puzzle", null);
        Assert.Equal(new[] { "start/common/ui" }, Queued());
        DownloadAll();
        Manager.AddDownloadData(Scenes.BundleRoot, "game", "Run", null);
        Assert.Equal(new[] { "game/run/track" }, Queued());
        DownloadAll();

        // Category any is neither start nor game. The queue is still expected to hold game bundles
        // of every variant, but not the two-segment name misc/readme and no name twice.
        Manager.AddDownloadData(Scenes.BundleRoot, "any", "Puzzle", null);
        Assert.DoesNotContain("misc/readme", Queued());
        Assert.Contains("game/puzzle/atlas.hd", Queued());
        Assert.Equal(Queued().Distinct(), Queued());
    }

    [Fact]
    public void AddingALoadedBundleAgainUnloadsItFirst()
    {
        LoadManifest();
        Manager.AddDownloadData(Scenes.BundleRoot, "game", "Puzzle", null);
        DownloadAll();
        var table = NexusResources.Load("Puzzle/BoardTable");
        Assert.NotNull(table);

        // Re-adding an already loaded bundle is expected to unload it at once. Before any frame
        // runs, the held table already compares equal to null through Unity's destroyed-object
        // check.
        Manager.AddDownloadData(new NexusAssetBundleManager.DownloadData { rootUrl = Scenes.BundleRoot, assetBundleName = "game/puzzle/board", hash = Manager.GetAssetBundleHash("game/puzzle/board"), loadOnDownload = true });
        Assert.True(table == null);
        Assert.Null(Manager.LoadAsset("Puzzle/BoardTable"));
        DownloadAll();
        Assert.NotNull(Manager.LoadAsset("Puzzle/BoardTable"));
    }

    [Fact]
    public void RemovingAVariantUnloadsEachOfItsBundlesAndFreesTheirShortNames()
    {
        LoadManifest();
        foreach (var name in new[] { "game/run/frame.lq", "game/puzzle/frame.lq" })
            Manager.AddDownloadData(new NexusAssetBundleManager.DownloadData { rootUrl = Scenes.BundleRoot, assetBundleName = name, hash = Manager.GetAssetBundleHash(name), loadOnDownload = true });
        DownloadAll();

        // Removing by the quality variant type unloads the lq bundles of both games. Adding
        // game/puzzle/frame.lq again then loads it under the short name UI/Frame.
        Manager.RemoveAssetBundlesByVariantType(typeof(NexusQualityType));
        Assert.Null(Manager.LoadAsset("assets/puzzle/resources/ui/frame.png"));

        Manager.AddDownloadData(new NexusAssetBundleManager.DownloadData { rootUrl = Scenes.BundleRoot, assetBundleName = "game/puzzle/frame.lq", hash = Manager.GetAssetBundleHash("game/puzzle/frame.lq"), loadOnDownload = true });
        DownloadAll();
        Assert.NotNull(Manager.LoadAsset("UI/Frame"));
    }

    [Fact]
    public void RetryDownloadsTheSameBundleAgain()
    {
        Load<Component>("AssetBundles");
        int errors = 0;
        Manager.AddDownloadData(new NexusAssetBundleManager.DownloadData
        {
            rootUrl = "file:///nowhere/",
            assetBundleName = "game/run/track",
            downloadCallback = context =>
            {
                Record(context);
                if (context.status == NexusDownloadingStatus.Error)
                    context.handle = ++errors < 2 ? NexusDownloadingHandle.Retry : NexusDownloadingHandle.Stop;
            },
        });
        FramesUntil(() => errors == 2);

        Assert.Equal(new[] { NexusDownloadingStatus.Start, NexusDownloadingStatus.Error, NexusDownloadingStatus.Start, NexusDownloadingStatus.Error }, statuses);
    }
}
