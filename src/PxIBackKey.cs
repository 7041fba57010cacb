public interface PxIBackKey
{
    /// <summary>
    /// Return true to continue the tasks and false to cancel all the tasks
    /// </summary>
    bool OnBackKeyPressed();

    /// <summary>
    /// Returns nothing; only OnBackKeyPressed can cancel the tasks.
    /// </summary>
    void OnCloseAction(bool isClose);
}

public interface PxIBanner
{
    void OnBannerOpen();
    void OnBannerClose();
}
