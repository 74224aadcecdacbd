// Stand-ins for the ad networks' SDKs: Unity Ads (UnityEngine.Advertisements), AdMob
// (GoogleMobileAds.Api, beside src/GoogleMobileAds/Api/AdFailedToLoadEventArgs.cs), Supersonic,
// AppLovin, Vungle and AdColony. No ad network is rebuilt and no ad is shown. Unity Ads is ready
// once initialized and reports each rewarded view Finished; AdMob's loads fail with "No fill";
// the others have no fill, so they never report an ad ready. Each call writes a log line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            Debug.Log("UnityAds: initialize " + gameId);
            isInitialized = true;
        }

        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string zoneId) { return isInitialized; }

        public static void Show() { Debug.Log("UnityAds: show video"); }

        /// <summary>The view is reported Finished on the next frame.</summary>
        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("UnityAds: show " + zoneId);
            EngineHost.Later(() => options?.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        readonly string unitId;

        public InterstitialAd(string adUnitId) { unitId = adUnitId; }

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        /// <summary>The load fails with "No fill" on the next frame.</summary>
        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: load interstitial " + unitId);
            EngineHost.Later(() => AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }));
        }

        public void Show() { Debug.Log("AdMob: show interstitial (none loaded)"); }
        public void Destroy() { Debug.Log("AdMob: destroy interstitial " + unitId); }
    }
}

public class SupersonicPlacement { }

public class SupersonicAgent
{
    public void start() { Debug.Log("Supersonic: start"); }
    public void initRewardedVideo(string appKey, string userId) { Debug.Log("Supersonic: initRewardedVideo " + appKey); }
    public void initInterstitial(string appKey, string userId) { Debug.Log("Supersonic: initInterstitial " + appKey); }
    public void onPause() { Debug.Log("Supersonic: onPause"); }
    public void onResume() { Debug.Log("Supersonic: onResume"); }
    public void showRewardedVideo() { Debug.Log("Supersonic: showRewardedVideo (no fill)"); }
    public void showInterstitial() { Debug.Log("Supersonic: showInterstitial (no fill)"); }
}

public static class Supersonic
{
    public static SupersonicAgent Agent = new SupersonicAgent();
}

/// <summary>Supersonic's event object; with no fill it raises nothing.</summary>
public class SupersonicEvents : MonoBehaviour
{
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<bool> onVideoAvailabilityChangedEvent;
}

/// <summary>Its events reach the listener object by SendMessage("onAppLovinEventReceived", event).</summary>
public static class AppLovin
{
    static string listener;

    public static void SetSdkKey(string key) { Debug.Log("AppLovin: sdk key " + key); }
    public static void InitializeSdk() { Debug.Log("AppLovin: initialize"); }
    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
    public static void PreloadInterstitial() { Report("LOADINTERFAILED"); }
    public static void LoadRewardedInterstitial() { Report("LOADREWARDEDFAILED"); }
    public static void ShowInterstitial() { Debug.Log("AppLovin: show interstitial (no fill)"); }
    public static void ShowRewardedInterstitial() { Debug.Log("AppLovin: show rewarded (no fill)"); }

    static void Report(string ev)
    {
        EngineHost.Later(() =>
        {
            GameObject target = listener == null ? null : GameObject.Find(listener);
            if (target) target.SendMessage("onAppLovinEventReceived", ev);
        });
    }
}

public enum VungleAdOrientation { AutoRotate, MatchVideo }

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    public static event Action<bool> adPlayableEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    /// <summary>
    /// Only the Android app id is logged, and the iOS and Windows ids are ignored; the Vungle
    /// plugin uses whichever id fits the platform it runs on.
    /// </summary>
    public static void init(string androidAppId, string iosAppId, string windowsAppId) { Debug.Log("Vungle: init " + androidAppId); }
    public static void onPause() { Debug.Log("Vungle: onPause"); }
    public static void onResume() { Debug.Log("Vungle: onResume"); }
    /// <summary>
    /// The setting is only logged and kept nowhere; in the Vungle plugin it mutes or unmutes the
    /// ads it plays.
    /// </summary>
    public static void setSoundEnabled(bool isEnabled) { Debug.Log("Vungle: sound " + isEnabled); }
    public static void playAdWithOptions(Dictionary<string, object> options) { Debug.Log("Vungle: play (no fill)"); }
}

public static class AdColony
{
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

    public static V4VCResultDelegate OnV4VCResult;
    public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

    public static void Configure(string version, string appId, params string[] zoneIds) { Debug.Log("AdColony: configure " + appId + " zones " + string.Join(", ", zoneIds)); }
    public static bool IsV4VCAvailable(string zoneId) { return false; }
    public static bool IsVideoAvailable(string zoneId) { return false; }
    public static void OfferV4VC(bool postPopup, string zoneId) { Debug.Log("AdColony: offer " + zoneId + " (no fill)"); }
    public static void ShowV4VC(bool postPopup, string zoneId) { Debug.Log("AdColony: show " + zoneId + " (no fill)"); }
    public static void ShowVideoAd(string zoneId) { Debug.Log("AdColony: video " + zoneId + " (no fill)"); }
}
