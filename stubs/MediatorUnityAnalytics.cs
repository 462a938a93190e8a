// Stand-in for the analytics service: there is none here, so each event is reported to the log.
public static class MediatorUnityAnalytics
{
    public static void ClickButton(string button) => UnityEngine.Debug.Log("Analytics: click " + button);
    public static void ShowRewardedVideo() => UnityEngine.Debug.Log("Analytics: rewarded video");
}
