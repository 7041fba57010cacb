/*
 * Downloads asset bundles one at a time from a FIFO queue, through a Ready, Downloading and Error
 * state machine that Start builds and Update steps each frame. Each download reports to its
 * callback with a shared Context whose status goes Start, Downloading, Processing, Downloaded, or
 * Error, where the caller chooses Retry or Stop through the context handle. The platform-named
 * manifest bundle must be fetched first with AddDownloadDataAsManifest, since name listing, hashes
 * and cache checks read it and give empty or default results without it. Loaded bundles are
 * indexed by asset path, resources-relative path and game name for LoadAsset and the removal
 * methods.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class NexusAssetBundleManager : NexusSingleton<NexusAssetBundleManager>
{
    /// <summary>
    /// Called many times per download, on every status change and on each in-progress frame, with
    /// the manager's current Context.
    /// </summary>
    public delegate void DownloadCallback(Context context);

    /// <summary>
    /// One bundle to fetch: the URL is rootUrl plus the platform folder plus the name, and the hash
    /// picks the cached version. assetBundle is filled only when loadOnDownload is set and the load
    /// succeeds.
    /// </summary>
    [System.Serializable]
    public class DownloadData
    {
        public string rootUrl;
        public string assetBundleName;
        public Hash128 hash;
        public bool loadOnDownload;
        public DownloadCallback downloadCallback;
        public AssetBundle assetBundle;
    }

    /// <summary>
    /// Progress snapshot handed to callbacks, whose handle callers write to pause, retry or stop.
    /// Ready replaces it with a new instance before each download, so a reference kept from an
    /// earlier download stops updating.
    /// </summary>
    [System.Serializable]
    public class Context
    {
        public NexusDownloadingStatus status;
        public string errorMessage;
        public float progress;
        public int downloadedBytes;
        /// <summary>
        /// The same object as the manager's downloadingData while a download runs.
        /// </summary>
        [System.NonSerialized] public DownloadData downloadingData;
        public NexusDownloadingHandle handle;

        /// <summary>
        /// Rounds up, so any progress above zero shows at least 1; for example 0.123 gives 12.3 and
        /// reports 13.
        /// </summary>
        public int progressPercentage { get { return Mathf.CeilToInt(progress * 100.0f); } }
        /// <summary>
        /// Counts queued items only, because the item in flight has already been removed from the
        /// queue.
        /// </summary>
        public int remainCount { get { return NexusAssetBundleManager.Instance.willDownloadDataList.Count; } }
        public bool isWorking { get { return 0 < remainCount || downloadingData != null; } }
    }

    /// <summary>
    /// The item that ReadyState takes from the queue head; DownloadingState and the callbacks read
    /// it, and it is cleared on each return to Ready.
    /// </summary>
    [SerializeField, ReadOnly] private DownloadData downloadingData;
    [SerializeField, ReadOnly] private Context context = new Context();
    /// <summary>
    /// Loaded by OnDownload when the platform-named bundle completes; null before that and after
    /// RemoveAllAssetBundles.
    /// </summary>
    private AssetBundleManifest manifest;
    private FlexFSM fsm;
    [SerializeField, ReadOnly] private List<DownloadData> willDownloadDataList = new List<DownloadData>();
    [SerializeField, ReadOnly] private List<DownloadData> loadedDownloadDataList = new List<DownloadData>();
    [SerializeField, ReadOnly] private List<Variant> variants = new List<Variant>();
    /// <summary>
    /// Maps a lower-case full asset path to its owning bundle. The first bundle to register a path
    /// keeps it until that bundle is removed.
    /// </summary>
    private Dictionary<string, DownloadData> assetPathToDownloadData = new Dictionary<string, DownloadData>();
    /// <summary>
    /// Maps the path after the last resources folder, without its extension, to the full asset
    /// path, so lookups can use Resources-style names.
    /// </summary>
    private Dictionary<string, string> resourceRelativePathToAssetPath = new Dictionary<string, string>();
    /// <summary>
    /// Holds bundles loaded through the game-name overload of AddDownloadData, grouped for
    /// RemoveAssetBundlesByGameName.
    /// </summary>
    private Dictionary<string, List<DownloadData>> gameNameToDownloadData = new Dictionary<string, List<DownloadData>>();

    public Context CurrentContext { get { return context; } }

    /// <summary>
    /// Creates one entry per variant category with an empty value; SetVariant and GetVariant look
    /// entries up by category and expect them to exist.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        foreach (NexusVariantCategory value in Enum.GetValues(typeof(NexusVariantCategory)))
        {
            variants.Add(new Variant { category = value, value = string.Empty });
        }
    }

    private void Start()
    {
        InitFSM();
    }

    private void Update()
    {
        UpdateFSM();
    }

    /// <summary>
    /// Forwards progress to the current item's callback. When the manifest bundle reaches
    /// Downloaded, the manifest is read first, so that callback can already queue game bundles from
    /// it.
    /// </summary>
    private void OnDownload()
    {
        if (context.status == NexusDownloadingStatus.Downloaded && context.downloadingData.assetBundleName == GetAssetBundleNameAsManifest())
        {
            manifest = context.downloadingData.assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        }

        if (downloadingData.downloadCallback != null)
        {
            downloadingData.downloadCallback(context);
        }
    }

    private void ClearCurrentDownloadingData()
    {
        downloadingData = null;
    }

    private void ClearAllDownloadingData()
    {
        willDownloadDataList.Clear();

        ClearCurrentDownloadingData();
    }

    /// <summary>
    /// Queues the manifest bundle, named after the platform. A random hash matches no cached
    /// version, so the manifest is downloaded again each time.
    /// </summary>
    public void AddDownloadDataAsManifest(string rootUrl, DownloadCallback downloadCallback)
    {
        AddDownloadData(new DownloadData
        {
            rootUrl = rootUrl,
            assetBundleName = GetPlatformName(),
            hash = NexusUtility.GetRandomHash128(),
            loadOnDownload = true,
            downloadCallback = downloadCallback,
        });
    }

    /// <summary>
    /// Queues every bundle that GetDownloadableAssetBundleNames returns, with its manifest hash,
    /// and returns how many were queued; with no manifest the list is empty and 0 is returned. The
    /// callback is wrapped so that bundles which finish loaded are recorded under gameName before
    /// the caller's callback runs.
    /// </summary>
    public int AddDownloadData(string rootUrl, string when, string gameName, DownloadCallback downloadCallback)
    {
        int downloadCount = 0;
        var names = GetDownloadableAssetBundleNames(when, gameName);
        foreach (var name in names)
        {
            AddDownloadData(new DownloadData
            {
                rootUrl = rootUrl,
                assetBundleName = name,
                hash = manifest.GetAssetBundleHash(name),
                loadOnDownload = true,
                downloadCallback = (context) =>
                {
                    // The wrapper sees every status. Only a completed, loaded bundle is recorded,
                    // and the caller is notified either way.
                    if (context.status == NexusDownloadingStatus.Downloaded && context.downloadingData.assetBundle != null)
                    {
                        List<DownloadData> list;
                        if (!gameNameToDownloadData.TryGetValue(gameName, out list))
                        {
                            gameNameToDownloadData.Add(gameName, list = new List<DownloadData>());
                        }
                        list.Add(context.downloadingData);
                    }

                    if (downloadCallback != null)
                    {
                        downloadCallback(context);
                    }
                }
            });

            ++downloadCount;
        }
        return downloadCount;
    }

    /// <summary>
    /// A loaded bundle with the same name is unloaded first, destroying objects loaded from it, so
    /// the new copy can take over its indexes. Queued entries are not checked for duplicates.
    /// </summary>
    public void AddDownloadData(DownloadData downloadData)
    {
        var loadedData = loadedDownloadDataList.Find((data) => { return data.assetBundleName == downloadData.assetBundleName; });
        if (loadedData != null)
        {
            RemoveAssetBundle(loadedData);
        }

        willDownloadDataList.Add(downloadData);
    }

    /// <summary>
    /// Returns a default Hash128 when no manifest is loaded.
    /// </summary>
    public Hash128 GetAssetBundleHash(string assetBundleName)
    {
        if (manifest == null)
            return new Hash128();
        return manifest.GetAssetBundleHash(assetBundleName);
    }

    /// <summary>
    /// True when no manifest is loaded, or when every listed bundle is cached at rootUrl plus its
    /// name with the manifest hash. The check stops at the first miss.
    /// </summary>
    public bool IsAllCachedAssetBundles(string rootUrl, string when, string gameName)
    {
        if (manifest == null)
            return true;

        bool result = true;
        var names = GetDownloadableAssetBundleNames(when, gameName);
        foreach (var name in names)
        {
            if (!Caching.IsVersionCached(rootUrl + name, manifest.GetAssetBundleHash(name)))
            {
                result = false;
                break;
            }
        }

        return result;
    }


    /// <summary>
    /// Picks bundle names from the manifest by their path segments, and at least three segments are
    /// required. 'start' keeps names whose first segment is start, 'game' keeps names whose second
    /// segment equals the lower-cased game name, and any other value of when keeps all. Names
    /// containing a dot are variants and are never picked directly. For example, with when 'game'
    /// and gameName 'Puzzle', 'x/puzzle/ui' is kept and 'x/puzzle' is not.
    /// </summary>
    List<string> GetDownloadableAssetBundleNames(string when, string gameName)
    {
        List<string> names = new List<string>();
        if (manifest == null)
            return names;

        string[] internalNames = manifest.GetAllAssetBundles();
        for (int i = 0; i < internalNames.Length; ++i)
        {
            string name = internalNames[i];
            var nameTokens = name.Split('/');
            if (nameTokens.Length < 3)
                continue;

            if (when == "start" && nameTokens[0] != "start")
                continue;

            if (when == "game" && nameTokens[1] != gameName.ToLower())
                continue;

            if (name.Contains('.'))
            {
                continue;
            }

            names.Add(name);
            // Only variant dependencies, those with a dot, are added here; plain dependencies are
            // added only if they pass the filter themselves.
            var dependencies = manifest.GetAllDependencies(name);
            foreach (var dependence in dependencies)
            {
                if (!dependence.Contains('.'))
                    continue;

                string variantedName = string.Empty;
                // Categories are tried in enum order, and the first whose current variant names an
                // existing bundle with the same base wins. For example, dependency 'a/b/tex.sd'
                // with a category set to 'hd' selects 'a/b/tex.hd' if the manifest lists it.
                foreach (NexusVariantCategory category in Enum.GetValues(typeof(NexusVariantCategory)))
                {
                    variantedName = manifest.GetAllAssetBundlesWithVariant().Where((bundleName) =>
                    bundleName.Split('.')[0] == dependence.Split('.')[0] &&
                    bundleName.Split('.')[1] == GetVariant(category)).FirstOrDefault();
                    if (!string.IsNullOrEmpty(variantedName))
                        break;
                }

                // Without a matching variant, the dependency's own variant is used; the Contains
                // checks keep each name once.
                if (!string.IsNullOrEmpty(variantedName))
                {
                    if (!names.Contains(variantedName))
                    {
                        names.Add(variantedName);
                    }
                }
                else if (!names.Contains(dependence))
                {
                    names.Add(dependence);
                }
            }
        }

        return names;
    }

    /// <summary>
    /// Lower-cases the path and, if it is a resources-relative key, swaps in the full asset path.
    /// For example, 'UI/Icon' becomes 'ui/icon' and then the registered full path.
    /// </summary>
    private string GetInternalAssetPath(string assetPath)
    {
        assetPath = assetPath.ToLower();
        if (resourceRelativePathToAssetPath.ContainsKey(assetPath))
        {
            assetPath = resourceRelativePathToAssetPath[assetPath];
        }
        return assetPath;
    }

    /// <summary>
    /// Each LoadAsset overload finds the owning bundle through the resolved path and returns null
    /// when no loaded bundle has it.
    /// </summary>
    public UnityEngine.Object LoadAsset(string assetPath)
    {
        DownloadData downloadData;
        assetPathToDownloadData.TryGetValue(GetInternalAssetPath(assetPath), out downloadData);
        return (downloadData != null) ? downloadData.assetBundle.LoadAsset(GetInternalAssetPath(assetPath)) : null;
    }

    public UnityEngine.Object LoadAsset(string assetPath, System.Type type)
    {
        DownloadData downloadData;
        assetPathToDownloadData.TryGetValue(GetInternalAssetPath(assetPath), out downloadData);
        return (downloadData != null) ? downloadData.assetBundle.LoadAsset(GetInternalAssetPath(assetPath), type) : null;
    }

    public T LoadAsset<T>(string assetPath) where T : UnityEngine.Object
    {
        DownloadData downloadData;
        assetPathToDownloadData.TryGetValue(GetInternalAssetPath(assetPath), out downloadData);
        return (downloadData != null) ? downloadData.assetBundle.LoadAsset<T>(GetInternalAssetPath(assetPath)) : null;
    }

    /// <summary>
    /// Returns every asset in the bundle that owns the path, not just that one asset.
    /// </summary>
    public UnityEngine.Object[] LoadAllAssets(string assetPath)
    {
        DownloadData downloadData;
        assetPathToDownloadData.TryGetValue(GetInternalAssetPath(assetPath), out downloadData);
        return (downloadData != null) ? downloadData.assetBundle.LoadAllAssets() : null;
    }

    /// <summary>
    /// Detaches the bundle from the game groups, the loaded list and both path maps, including
    /// relative keys that pointed at its paths. It then unloads the bundle with true, which also
    /// destroys objects loaded from it.
    /// </summary>
    private void RemoveAssetBundle(DownloadData downloadData)
    {
        foreach (var value in gameNameToDownloadData.Values)
        {
            value.Remove(downloadData);
        }
        loadedDownloadDataList.Remove(downloadData);
        // ToArray takes a snapshot because entries are removed from the dictionary inside the
        // loop.
        foreach (var pair in assetPathToDownloadData.Where((p) => { return p.Value == downloadData; }).ToArray())
        {
            assetPathToDownloadData.Remove(pair.Key);
            foreach (var relativePair in resourceRelativePathToAssetPath.Where((p) => { return p.Value == pair.Key; }).ToArray())
            {
                resourceRelativePathToAssetPath.Remove(relativePair.Key);
            }
        }
        downloadData.assetBundle.Unload(true);
    }

    public void RemoveAssetBundlesByGameName(string gameName)
    {
        List<DownloadData> list;
        if (!gameNameToDownloadData.TryGetValue(gameName, out list))
        {
            return;
        }

        // The group is removed first, so RemoveAssetBundle, which edits every group list, does not
        // change the list being iterated.
        gameNameToDownloadData.Remove(gameName);

        foreach (var downloadData in list)
        {
            RemoveAssetBundle(downloadData);
        }
    }

    /// <summary>
    /// Matching is by name suffix, a dot plus the enum value's name, compared case-sensitively.
    /// FindAll returns a separate list, so bundles can be removed inside the loop.
    /// </summary>
    public void RemoveAssetBundlesByVariantType(Type type)
    {
        foreach (var enumValue in Enum.GetValues(type))
        {
            // Unloads every loaded bundle of each enum value.
            foreach (var loadedData in loadedDownloadDataList.FindAll((data) => { return data.assetBundleName.EndsWith("." + enumValue.ToString()); }))
            {
                RemoveAssetBundle(loadedData);
            }
        }
    }

    /// <summary>
    /// Drops the manifest and every index and unloads all loaded bundles. The queue and the item in
    /// flight are left alone, and later name lists are empty until the manifest is downloaded
    /// again.
    /// </summary>
    public void RemoveAllAssetBundles()
    {
        manifest = null;
        gameNameToDownloadData.Clear();
        assetPathToDownloadData.Clear();
        resourceRelativePathToAssetPath.Clear();
        foreach (var data in loadedDownloadDataList)
        {
            data.assetBundle.Unload(true);
        }
        loadedDownloadDataList.Clear();
    }

    /// <summary>
    /// Changes which variant GetDownloadableAssetBundleNames picks on later calls; bundles already
    /// loaded are not swapped.
    /// </summary>
    public void SetVariant(NexusVariantCategory category, string value)
    {
        variants.Find((v) => v.category == category).value = value;
    }

    public string GetVariant(NexusVariantCategory category)
    {
        return variants.Find((v) => v.category == category).value;
    }

    /// <summary>
    /// Used both as the manifest bundle name and as the URL folder between rootUrl and the bundle
    /// name.
    /// </summary>
    static string GetPlatformName()
    {
        return "Android";
    }

    static string GetAssetBundleNameAsManifest()
    {
        return GetPlatformName();
    }

    #region fsm
    private class State : FlexState
    {
    }

    /// <summary>
    /// Waits for work. On entry it gives the next download a fresh Context, and each frame it moves
    /// the queue head into downloadingData and switches to Downloading.
    /// </summary>
    private class ReadyState : State
    {
        public override void OnEnter(GameObject owner)
        {
            base.OnEnter(owner);
            NexusAssetBundleManager.Instance.context = new Context();
            NexusAssetBundleManager.Instance.ClearCurrentDownloadingData();
        }

        public override void Act(GameObject owner)
        {
            base.Act(owner);

            if (0 < NexusAssetBundleManager.Instance.willDownloadDataList.Count)
            {
                NexusAssetBundleManager.Instance.downloadingData = NexusAssetBundleManager.Instance.willDownloadDataList[0];
                NexusAssetBundleManager.Instance.willDownloadDataList.RemoveAt(0);
                fsm.ChangeState(NexusDownloadingStatus.Downloading);
            }
        }
    }

    /// <summary>
    /// Runs one download. Entry reports Start, sets Downloading, builds the URL and starts the
    /// request, and Act then polls it each frame to report progress, completion or error. The same
    /// instance serves every download, so OnExit clears its requests.
    /// </summary>
    private class DownloadingState : State
    {
        UnityWebRequest webRequest;
        WWW www;

        public override void OnEnter(GameObject owner)
        {
            base.OnEnter(owner);

            NexusAssetBundleManager.Instance.context.downloadingData = NexusAssetBundleManager.Instance.downloadingData;
            // Resetting the handle stops a Retry or Stop from the last error from carrying into
            // this attempt.
            NexusAssetBundleManager.Instance.context.handle = NexusDownloadingHandle.Default;
            NexusAssetBundleManager.Instance.context.status = NexusDownloadingStatus.Start;
            NexusAssetBundleManager.Instance.OnDownload();
            NexusAssetBundleManager.Instance.context.status = NexusDownloadingStatus.Downloading;

            string webUrl = NexusAssetBundleManager.Instance.downloadingData.rootUrl;
            string platformName = GetPlatformName();

            if (webUrl.StartsWith("jar:"))
            {
                www = WWW.LoadFromCacheOrDownload(webUrl + platformName + '/' + NexusAssetBundleManager.Instance.downloadingData.assetBundleName, NexusAssetBundleManager.Instance.downloadingData.hash);
            }
            else
            {
                webRequest = UnityWebRequest.GetAssetBundle(webUrl + platformName + '/' + NexusAssetBundleManager.Instance.downloadingData.assetBundleName, NexusAssetBundleManager.Instance.downloadingData.hash, 0);
            }

            // The state is not a MonoBehaviour, so the manager hosts the coroutine that sends and
            // awaits the request.
            NexusAssetBundleManager.Instance.StartCoroutine(HandleRequest());
        }

        /// <summary>
        /// Runs on the way to Ready or Error, so a Retry starts a new request in OnEnter.
        /// </summary>
        public override void OnExit(GameObject owner)
        {
            base.OnExit(owner);

            if (webRequest != null)
            {
                webRequest.Dispose();
                webRequest = null;
            }
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
        }

        /// <summary>
        /// Pause skips all reporting and transitions while the request keeps running. Progress is
        /// copied before the error check. A finished request reports Processing, loads and indexes
        /// the bundle if wanted, reports Downloaded and returns to Ready for the next item.
        /// </summary>
        public override void Act(GameObject owner)
        {
            base.Act(owner);

            if (NexusAssetBundleManager.Instance.context.handle == NexusDownloadingHandle.Pause)
                return;

            if (webRequest != null)
            {
                NexusAssetBundleManager.Instance.context.progress = webRequest.downloadProgress;
                NexusAssetBundleManager.Instance.context.downloadedBytes = (int)webRequest.downloadedBytes;

                if (webRequest.isError)
                {
                    ChangeToErrorState(webRequest.error);
                }
                else if (webRequest.isDone)
                {
                    NexusAssetBundleManager.Instance.context.status = NexusDownloadingStatus.Processing;
                    NexusAssetBundleManager.Instance.OnDownload();

                    if (NexusAssetBundleManager.Instance.downloadingData.loadOnDownload)
                    {
                        // Fails with a generic message when the handler is not an asset bundle
                        // handler or produced no bundle.
                        var handler = webRequest.downloadHandler as DownloadHandlerAssetBundle;
                        if (handler == null || handler.assetBundle == null)
                        {
                            ChangeToErrorState("Unknown error");
                            return;
                        }
                        NexusAssetBundleManager.Instance.downloadingData.assetBundle = handler.assetBundle;
                        OnLoadAssetBundle();
                    }
                    NexusAssetBundleManager.Instance.context.status = NexusDownloadingStatus.Downloaded;
                    NexusAssetBundleManager.Instance.OnDownload();
                    ChangeState(NexusDownloadingStatus.Ready);
                }
                else // in progress
                {
                    // Progress frames report with status Downloading.
                    NexusAssetBundleManager.Instance.OnDownload();
                }
            }
            else
            {
                NexusAssetBundleManager.Instance.context.progress = www.progress;
                NexusAssetBundleManager.Instance.context.downloadedBytes = www.bytesDownloaded;

                if (!string.IsNullOrEmpty(www.error))
                {
                    ChangeToErrorState(www.error);
                }
                else if (www.isDone)
                {
                    NexusAssetBundleManager.Instance.context.status = NexusDownloadingStatus.Processing;
                    NexusAssetBundleManager.Instance.OnDownload();

                    if (NexusAssetBundleManager.Instance.downloadingData.loadOnDownload)
                    {
                        if (www.assetBundle == null)
                        {
                            ChangeToErrorState("Unknown Error");
                            return;
                        }
                        NexusAssetBundleManager.Instance.downloadingData.assetBundle = www.assetBundle;
                        OnLoadAssetBundle();
                    }
                    else
                    {
                        // When only caching is wanted, the bundle is unloaded at once.
                        if (www.assetBundle != null)
                        {
                            www.assetBundle.Unload(true);
                        }
                    }
                    NexusAssetBundleManager.Instance.context.status = NexusDownloadingStatus.Downloaded;
                    NexusAssetBundleManager.Instance.OnDownload();
                    ChangeState(NexusDownloadingStatus.Ready);
                }
                else // in progress
                {
                    NexusAssetBundleManager.Instance.OnDownload();
                }
            }
        }

        /// <summary>
        /// Send starts the UnityWebRequest; a WWW has already started on creation, so yielding it
        /// only waits.
        /// </summary>
        IEnumerator HandleRequest()
        {
            if (webRequest != null)
            {
                yield return webRequest.Send();
            }
            else
            {
                yield return www;
            }
        }

        /// <summary>
        /// The message is stored before the switch so that the callback on ErrorState's entry can
        /// read it.
        /// </summary>
        private void ChangeToErrorState(string errorMessage)
        {
            NexusAssetBundleManager.Instance.context.errorMessage = errorMessage;
            ChangeState(NexusDownloadingStatus.Error);
        }

        /// <summary>
        /// Adds the bundle to the loaded list and indexes each asset name. A name with a resources
        /// folder also gets a key made of the rest of the path without its extension; for example,
        /// 'assets/game/resources/ui/icon.png' gives 'ui/icon'. Existing keys are kept, so an
        /// earlier bundle wins.
        /// </summary>
        private void OnLoadAssetBundle()
        {
            NexusAssetBundleManager.Instance.loadedDownloadDataList.Add(NexusAssetBundleManager.Instance.downloadingData);
            foreach (var assetName in NexusAssetBundleManager.Instance.downloadingData.assetBundle.GetAllAssetNames())
            {
                int index = assetName.LastIndexOf("/resources/");
                if (0 <= index)
                {
                    // cut 'assets/resources'
                    string relativePath = Path.ChangeExtension(assetName.Substring(index + "/resources/".Length), null);
                    if (!NexusAssetBundleManager.Instance.resourceRelativePathToAssetPath.ContainsKey(relativePath))
                    {
                        NexusAssetBundleManager.Instance.resourceRelativePathToAssetPath.Add(relativePath, assetName);
                    }
                }
                if (!NexusAssetBundleManager.Instance.assetPathToDownloadData.ContainsKey(assetName))
                {
                    NexusAssetBundleManager.Instance.assetPathToDownloadData.Add(assetName, NexusAssetBundleManager.Instance.downloadingData);
                }
            }
        }
    }

    /// <summary>
    /// Reports Error on entry, then waits for the caller's handle. Retry downloads the same item
    /// again, and Stop clears the queue and the current item and goes to Ready. Any other value
    /// keeps waiting, with the queue blocked.
    /// </summary>
    private class ErrorState : State
    {
        public override void OnEnter(GameObject owner)
        {
            base.OnEnter(owner);

            NexusAssetBundleManager.Instance.context.status = NexusDownloadingStatus.Error;
            NexusAssetBundleManager.Instance.OnDownload();
        }

        public override void Act(GameObject owner)
        {
            base.Act(owner);

            switch (NexusAssetBundleManager.Instance.context.handle)
            {
                case NexusDownloadingHandle.Retry:
                    ChangeState(NexusDownloadingStatus.Downloading);
                    break;
                case NexusDownloadingHandle.Stop:
                    {
                        NexusAssetBundleManager.Instance.ClearAllDownloadingData();
                        ChangeState(NexusDownloadingStatus.Ready);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Ready is entered first. Start, Processing and Downloaded are context statuses only, with no
    /// states of their own.
    /// </summary>
    private void InitFSM()
    {
        fsm = new FlexFSM(gameObject);
        fsm.AddState(NexusDownloadingStatus.Ready, new ReadyState());
        fsm.AddState(NexusDownloadingStatus.Downloading, new DownloadingState());
        fsm.AddState(NexusDownloadingStatus.Error, new ErrorState());
        fsm.ChangeState(NexusDownloadingStatus.Ready);
        fsm.Activate();
    }

    private void UpdateFSM()
    {
        fsm.UpdateFSM();
    }
    #endregion

    /// <summary>
    /// One entry per category, created in Awake.
    /// </summary>
    [Serializable]
    class Variant
    {
        public NexusVariantCategory category;
        public string value;
    }
}
