using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Ads of the game over the ads service: hides banners and tells their listeners.
/// </summary>
public class PxAds : NexusSingleton<PxAds>
{
    public void DoHideBanner(string placementId, PxIBanner listener)
    {
        Advertisement.Banner.Hide();
        if (listener != null)
        {
            listener.OnBannerClose();
        }
    }

    public void AllHideBanner()
    {
        Advertisement.Banner.Hide();
    }
}
