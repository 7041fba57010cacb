/// <summary>
/// Callbacks for rewarded video success and failure, plus a load result flag.
/// </summary>
public interface PxIRewardedVideo
{
    void OnRewardedVideoSuccess();
    void OnRewardedVideoFailed();

    void OnRewardedVideoLoad(bool isLoad);
}
