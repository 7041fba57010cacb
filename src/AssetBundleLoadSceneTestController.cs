/*
 * Queues one asset bundle download when the scene starts, then loads a scene from that bundle once
 * the download reports success, or stops the download on error.
 */
using UnityEngine;

public class AssetBundleLoadSceneTestController : NexusMonoBehaviour {
    public string rootUrl;
    public string sceneBundleName;
    public string scenePath;

	// Use this for initialization
	void Start () {
        // A new random hash is made on every start rather than a fixed one, and loadOnDownload
        // asks the manager to load the bundle as soon as it has been downloaded.
        NexusSingleton<NexusAssetBundleManager>.Instance.AddDownloadData(new NexusAssetBundleManager.DownloadData
        {
            rootUrl = rootUrl,
            assetBundleName = sceneBundleName,
            
            hash = NexusUtility.GetRandomHash128(),
            loadOnDownload = true,
            downloadCallback = (context) =>
            {
                if(context.status == NexusDownloadingStatus.Downloaded)
                {
                    // scenePath must name a scene held in the downloaded bundle.
                    NexusSceneManager.LoadScene(scenePath);
                }
                else if(context.status == NexusDownloadingStatus.Error)
                {
                    // The callback stops the download by setting the handle on the context it was
                    // given; any other status falls through with nothing changed.
                    context.handle = NexusDownloadingHandle.Stop;
                }
            }
        });
	}

}
