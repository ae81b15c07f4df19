// Stand-in for the Flurry ads plugin for Android: every fetch is answered at once with an ad for
// the space, and a displayed banner is printed.
using System;

public enum FlurryAdPlacement
{
}

public static class FlurryAndroid
{
    /// <summary>
    /// The key and both flags are ignored in this stub; the plugin starts its session with that
    /// key.
    /// </summary>
    public static void onStartSession(string iApiKey, bool iInitializeAds, bool iEnableTestAds)
    {
        Console.WriteLine("Flurry: session started");
    }

    public static void fetchAdsForSpace(string iAdSpace, FlurryAdPlacement iPlacement)
    {
        FlurryAndroidManager.ReceiveAd(iAdSpace);
    }

    public static void displayAd(string iAdSpace, FlurryAdPlacement iPlacement, long iTimeout)
    {
        Console.WriteLine("Flurry: banner shows in space " + iAdSpace);
    }
}

public static class FlurryAndroidManager
{
#pragma warning disable 67
    public static event Action<string> adAvailableForSpaceEvent;
    public static event Action<string> adNotAvailableForSpaceEvent;
    public static event Action<string> onAdClosedEvent;
    public static event Action<string> onApplicationExitEvent;
    public static event Action<string> onRenderFailedEvent;
    public static event Action<string> spaceDidFailToReceiveAdEvent;
    public static event Action<string> spaceDidReceiveAdEvent;
    public static event Action<string> onAdClickedEvent;
    public static event Action<string> onAdOpenedEvent;
    public static event Action<string> onVideoCompletedEvent;
#pragma warning restore 67

    internal static void ReceiveAd(string iAdSpace)
    {
        if (spaceDidReceiveAdEvent != null)
            spaceDidReceiveAdEvent(iAdSpace);
    }
}
