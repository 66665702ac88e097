// Stand-ins for the ad services (the banner SDK and the interstitial one), the games sign-in
// platform and the analytics SDK. None of them can run here: each logs what it was asked to do.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        Banner
    }

    public enum AdPosition
    {
        Top
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        string id;

        public BannerView(string id, AdSize size, AdPosition position)
        {
            this.id = id;
            Debug.Log("Ad: banner " + id + " " + size + " at " + position);
        }

        public void LoadAd(AdRequest request) { Debug.Log("Ad: banner " + id + " loaded"); }
        public void Show() { Debug.Log("Ad: banner shown"); }
        public void Hide() { Debug.Log("Ad: banner hidden"); }
    }
}

public class ChartboostMoonLight
{
    static ChartboostMoonLight instance = new ChartboostMoonLight();

    public static ChartboostMoonLight Instance { get { return instance; } }

    public void showInterstitial() { Debug.Log("Ad: interstitial shown"); }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        // Makes the platform the one the Social calls go to.
        public static void Activate() { Debug.Log("Play Games: activated"); }
    }
}

namespace GooglePlayGames.BasicApi
{
    class Unused
    {
    }
}

namespace Google
{
    class Unused
    {
    }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string screen) { Debug.Log("Analytics: screen " + screen); }

    public void LogEvent(EventHitBuilder hit)
    {
        Debug.Log("Analytics: event " + hit.category + " " + hit.action + " " + hit.label + " " + hit.value);
    }
}

public class EventHitBuilder
{
    internal string category, action, label;
    internal long value;

    public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
    public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
    public EventHitBuilder SetEventLabel(string label) { this.label = label; return this; }
    public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }
}
