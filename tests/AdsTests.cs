/*
 * Drives the game through Play's script commands to test its ad handling: paid rewarded views and
 * the daily limit, the ad config fetched over HTTP and kept in PlayerPrefs, the continue offered
 * in level1, the AdsRate draw, and the lists of ready networks. Serve runs a loopback server that
 * answers one request and sets UNITY_WWW_REDIRECT so the game's WWW fetch reaches it. That
 * variable is process-wide, which is why the first test resets it in finally. Private AdsManager
 * lists and SDK event fields are read or raised by reflection. NextStart is passed to Again by
 * name and checks the lobby settings, missions and daily limit that the stored config gives there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using static Play;
using Adv = AdsRate.Advertisers;

public class AdsTests
{
    /// <summary>
    /// Traced through the tests: rewarded_prize 250 is the coin gain per view; daily_rewarded_limit
    /// 2 makes the third view pay nothing; the three rate objects come back as compact JSON strings
    /// in PlayerPrefs; RUN_ONE with quantity 123 and the empty ANY costume reads "Sprint 123m".
    /// </summary>
    const string Config = @"{""preferences"": {""lobby_interstitial"": 0, ""interstitial_on_open"": true, ""lobby_interstitial_chance"": 99,
 ""static_ads"": {""admob_rate"": 5}, ""video_ads"": {""unityads_rate"": 7}, ""rewarded_video_ads"": {""unityads_rate"": 9},
 ""rewarded_prize"": 250, ""daily_rewarded_limit"": 2},
 ""extra_settings"": {""types"": {""RUN_ONE"": ""Sprint [Quantity]m[costume]"", ""FISH_ONE"": ""Grab [Quantity] fish[costume]""},
  ""costumes"": {""ANY"": """"}, ""objectives"": [{""type"": ""RUN_ONE"", ""costume"": ""ANY"", ""reward"": 70, ""quantity"": 123, ""order"": 1},
  {""type"": ""FISH_ONE"", ""costume"": ""ANY"", ""reward"": 80, ""quantity"": 7, ""order"": 2},
  {""type"": ""RUN_ONE"", ""costume"": ""ANY"", ""reward"": 90, ""quantity"": 300, ""order"": 3}]}}";

    /// <summary>A loopback server answering one request: the config at /ads2.json, else 404.</summary>
    static HttpListener Serve(string body)
    {
        // Binding port 0 lets the OS pick a free port. The probe is stopped so that HttpListener
        // can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // GetContextAsync is called only once, so any request after the first gets no answer.
        server.GetContextAsync().ContinueWith(t =>
        {
            HttpListenerResponse answer = t.Result.Response;
            if (t.Result.Request.Url.AbsolutePath == "/ads2.json") answer.OutputStream.Write(Encoding.UTF8.GetBytes(body));
            else answer.StatusCode = 404;
            answer.Close();
        });
        // WWW keeps the request's own path and query, so only a game URL whose path is /ads2.json
        // gets the body; anything else gets 404.
        Environment.SetEnvironmentVariable("UNITY_WWW_REDIRECT", "http://127.0.0.1:" + port);
        return server;
    }

    /// <summary>
    /// Runs the given number of frames after ShowVideo, so that the view can finish and pay before
    /// the test checks the result.
    /// </summary>
    static void View(int frames = 1)
    {
        Run("call mainMenu ShowVideo");
        Run("frames " + frames);
    }

    [Fact]
    public void RewardedViewPaysThePrizeAndTheDailyConfigIsAppliedKeptAndItsMissionsLoaded()
    {
        if (Fresh()) return;
        UnityEngine.Random.InitState(1);
        HttpListener server = Serve(Config);
        try
        {
            Start();
            // The check i == 0 forces at least one frame before StartLoadJSON is read. After that,
            // the loop waits up to 900 frames for the fetch to finish.
            for (int i = 0; i < 900 && (i == 0 || AdsManager.StartLoadJSON); i++) Run("frames 1"); // the fetch is real
            Run("call Splash loadMainScreen");
            Run("wait 1");
            Assert.Equal("main", Application.loadedLevelName);
        }
        finally
        {
            // This is reset even when an assertion fails. Later WWW requests then go to port 9 on
            // loopback, which no test serves, instead of to this closed server.
            Environment.SetEnvironmentVariable("UNITY_WWW_REDIRECT", "http://127.0.0.1:9");
            server.Close();
        }
        Assert.Equal("Sprint 123m", Objective.allObjectives[1].ToString());
        Assert.True(Logged("UnityAds: show video")); // the lobby video on the first opening
        View();
        Assert.Equal(250, Coins);
        Assert.NotNull(Find("RewardPanel"));
        Assert.Equal("250", Text("RewardAmountText"));
        Assert.Equal("{\"admob_rate\":5}|{\"unityads_rate\":7}|{\"unityads_rate\":9}",
            PlayerPrefs.GetString("static_ads", "") + "|" + PlayerPrefs.GetString("video_ads", "") + "|" + PlayerPrefs.GetString("rewarded_video_ads", ""));
        NoErrors();
        Again(typeof(AdsTests), nameof(NextStart));
    }

    void NextStart()
    {
        ToMain();
        // All three values come from the config's preferences block.
        Assert.Equal((0, true, 99), (AdsManager.lobbyInterstitial, AdsManager.interstitialOnOpen, AdsManager.lobbyInterstitialChance));
        Assert.Equal("Grab 7 fish", Objective.allObjectives[2].ToString());
        Assert.Equal(4, Objective.allObjectives.Count);
        View();
        // 500 is two prizes of 250.
        Assert.Equal(500, Coins);
        View(); // the limit of 2 is reached
        Assert.Equal(500, Coins);
        Assert.NotNull(Find("NoMoreText"));
        NoErrors();
    }

    [Fact]
    public void TheDailyLimitStopsRewardedViewsUntilTheResetADayLater()
    {
        if (Fresh()) return;
        ToMain(); // the config fetch fails: the defaults stay and the splash went on
        // Eleven tries with the defaults give 10 paid views of 1000 coins, so 10000 coins. The
        // eleventh view is refused.
        for (int i = 0; i < 11; i++) View();
        Assert.Equal(10000, Coins);
        Assert.Equal(10, PlayerPrefs.GetInt("timesview"));
        // NoMoreText stays for about 8 seconds: it is still there at 7.9 s and gone by 8.1 s.
        Run("wait 7.9");
        Assert.NotNull(Find("NoMoreText"));
        Run("wait 0.2");
        Assert.Null(Find("NoMoreText"));
        View();
        Assert.Equal(10000, Coins);

        // Setting the stored time one second in the past makes the next frame reset the count. The
        // new stored time then lies about a day ahead, between 23.9 hours and 1 day.
        PlayerPrefs.SetString("avalible_rewarded_time", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
        Run("frames 1");
        Assert.InRange(DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("avalible_rewarded_time", ""))) - DateTime.Now,
            TimeSpan.FromHours(23.9), TimeSpan.FromDays(1));
        View();
        Assert.Equal(11000, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("timesview"));
        NoErrors();
    }

    [Fact]
    public void InLevel1AFinishedViewContinuesTheRunWithoutPrizeOrLimit()
    {
        if (Fresh()) return;
        ToLevel1();
        // timesview is already at the default limit of 10, so a paid view in the lobby would be
        // refused; the level1 continue must still work.
        PlayerPrefs.SetInt("timesview", 10);
        Run("touch player floor");
        Run("wait 1");
        // Hitting spike1 fails the run and brings up continuePanel.
        Run("touch player spike1");
        Run("frames 1");
        Run("call continuePanel EndFrame");
        Run("call gameLogic playRewarded");
        Run("wait 1.5");
        Assert.Null(Find("continuePanel"));
        Assert.False(Script<gameLogic>().failed);
        // A continue view pays no coins and leaves the count at 10.
        Assert.Equal(0, Coins);
        Assert.Equal(10, PlayerPrefs.GetInt("timesview"));
        NoErrors();
    }

    /// <summary>
    /// Recomputes the shares for the ready networks only, then counts 4000 draws for each network.
    /// </summary>
    static Dictionary<Adv, int> Picks(AdsRate rate, List<Adv> ready)
    {
        rate.CulculatePresenetByRemaining(ready);
        Dictionary<Adv, int> picks = Enum.GetValues<Adv>().ToDictionary(a => a, a => 0);
        for (int i = 0; i < 4000; i++) picks[rate.GetRandomAdvertiser()]++;
        return picks;
    }

    [Fact]
    public void AdsRateSharesByTheListedRatesAndEquallyWhenTheyAddUpToZero()
    {
        if (Fresh()) return;
        // A fixed seed makes the 4000 draws repeat from run to run.
        UnityEngine.Random.InitState(7);
        AdsRate rate = new AdsRate(10, 90, 0, 30, 0, 0, 0, 0, 0);
        Dictionary<Adv, int> picks = Picks(rate, new List<Adv> { Adv.UnityAds, Adv.Admob, Adv.Vungle });
        Assert.InRange(picks[Adv.UnityAds], 2850, 3150); // 30 / 40
        Assert.Equal(4000, picks[Adv.UnityAds] + picks[Adv.Admob]); // Vungle rated 0, Applovin not listed

        // Both of these are rated 0, so the shares add up to 0 and are split equally. Each network
        // then expects about 2000 draws, within plus or minus 150.
        picks = Picks(rate, new List<Adv> { Adv.Vungle, Adv.SuperSonic });
        Assert.InRange(picks[Adv.Vungle], 1850, 2150);
        Assert.Equal(4000, picks[Adv.Vungle] + picks[Adv.SuperSonic]);
    }

    static string Lists()
    {
        // Joined in this order (rewarded, video, static) and separated by "|". An empty list gives
        // an empty segment.
        string[] names = { "remainingRewardedVideoAdvertisers", "remainingVideoAdvertisers", "remainingStaticAdvertisers" };
        return string.Join("|", names.Select(n => string.Join(",",
            (List<Adv>)typeof(AdsManager).GetField(n, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null))));
    }

    /// <summary>
    /// Invokes the delegate stored in a private static event field of an SDK class, as that SDK
    /// would when it fires the event.
    /// </summary>
    static void Raise<T>(Type sdk, string name, T arg)
    {
        ((Action<T>)sdk.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))(arg);
    }

    [Fact]
    public void ReadinessEventsMoveANetworkInAndOutOfTheLists()
    {
        if (Fresh()) return;
        Start();
        Run("frames 3"); // AdMob and AppLovin report no fill
        Assert.Equal("UnityAds|UnityAds|", Lists());
        Raise(typeof(Vungle), "adPlayableEvent", true);
        // The second true report adds no second Vungle entry.
        Raise(typeof(Vungle), "adPlayableEvent", true);
        Raise(typeof(SupersonicEvents), "onVideoAvailabilityChangedEvent", true);
        Assert.Equal("UnityAds,Vungle,SuperSonic|UnityAds,Vungle,SuperSonic|", Lists());
        Raise(typeof(Vungle), "adPlayableEvent", false);
        Raise(typeof(SupersonicEvents), "onVideoAvailabilityChangedEvent", false);
        Assert.Equal("UnityAds|UnityAds|", Lists());

        GameObject ads = Find("AdsManager");
        ads.SendMessage("onAppLovinEventReceived", "LOADEDINTER");
        ads.SendMessage("onAppLovinEventReceived", "LOADEDREWARDED");
        Assert.Equal("UnityAds,Applovin|UnityAds,Applovin|Applovin", Lists());
        // A rejected reward takes AppLovin out of the rewarded list only.
        ads.SendMessage("onAppLovinEventReceived", "REWARDREJECTED");
        Assert.Equal("UnityAds|UnityAds,Applovin|Applovin", Lists());
        // A failed interstitial load takes AppLovin out of the video and static lists.
        ads.SendMessage("onAppLovinEventReceived", "LOADINTERFAILED");
        Assert.Equal("UnityAds|UnityAds|", Lists());
        NoErrors();
    }

    [Fact]
    public void TheManagerStartsOnceWithItsInspectorZonesThoughItsSceneLoadsAgain()
    {
        if (Fresh()) return;
        Start();
        // Set after Start but before the first frame, so the zone list logged at 473 already uses
        // it. The rewarded zone keeps its placeholder.
        Script<AdsManager>().nonrewoardedzoneIDAdColony = "zone-interstitial"; // as the inspector sets it
        Run("frames 1");
        Assert.True(Logged("zones YOUR_ADCOLONY_REWARDED_ZONE_ID, zone-interstitial"));
        Run("load splash");
        SplashToMain();
        // The lists are unchanged after the reload, so the manager did not start a second time.
        Assert.Equal("UnityAds|UnityAds|", Lists());
        Raise(typeof(Vungle), "onAdFinishedEvent", new AdFinishedEventArgs { IsCompletedView = true });
        // 1000 is the prize paid for one completed Vungle view under the default config.
        Assert.Equal(1000, Coins);
        Assert.NotNull(Find("RewardPanel"));
        NoErrors();
    }
}
