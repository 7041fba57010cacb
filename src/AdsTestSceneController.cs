/*
 * Button handlers for loading and showing a rewarded video, with the video ID set in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsTestSceneController : NexusMonoBehaviour
{
    [SerializeField]
    string rewardedVideoId;

    public void OnLoadRewardedVideoButtonClicked()
    {
    }

    public void OnShowRewardedVideoButtonClicked()
    {
    }
	
}
