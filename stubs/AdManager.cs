// Stand-in for the ad network: it shows no video and rewards at once.
using System;

public class AdManager
{
    public static readonly AdManager Instance = new AdManager();

    public void ShowVideoRewarded(Action success, Action failed)
    {
        success();
    }
}
