// Stand-in for the ad service: there is no ad network here. The connection and a loaded video
// answer false until the caller (a test or a try) says otherwise; then a rewarded video plays at
// once and completes.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();
    public static bool Connected, VideoLoaded;

    public static bool IsInternetConection() => Connected;
    public static bool IsReadyRewardedVideoStatic() => VideoLoaded;

    public void ShowRewardedVideo(Action onRewarded)
    {
        UnityEngine.Debug.Log("Rewarded video played");
        onRewarded();
    }
}
