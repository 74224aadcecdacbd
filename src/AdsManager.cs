/*
 * Runs ads from several SDKs (Unity Ads, AdMob, AppLovin, Vungle, AdColony, Supersonic) from one
 * object that persists across scenes. Each SDK's load and availability callbacks add or remove
 * that SDK's entry in three static lists: rewarded video, video and static. The static Show
 * methods pick one entry from their list, weighted by rates from a downloaded config or uniformly
 * at random, and call that SDK. Completed rewarded views end in RewardPlayer. Update re-arms a
 * daily window that resets the rewarded-view count and downloads the config, which is also cached
 * in PlayerPrefs for the next launch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using OnePF;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{

	/// <summary>
	/// TIMES_VIEW and AVALIBLE_REWARDED_TIME live only in PlayerPrefs. The other keys name both a
	/// field of the downloaded preferences JSON and the PlayerPrefs entry that loadJson writes it
	/// back to.
	/// </summary>
	private const string TIMES_VIEW = "timesview";
	private const string AVALIBLE_REWARDED_TIME = "avalible_rewarded_time";
	private const string REWARDED_VIDEO_ADS = "rewarded_video_ads";
	private const string STATIC_ADS = "static_ads";
	private const string VIDEO_ADS = "video_ads";
	private const string LOBBY_INTERSTITIAL_CHANCE = "lobby_interstitial_chance";
	private const string LOBBY_INTERSTITIAL = "lobby_interstitial";
	private const string INTERSTITIAL_ON_OPEN = "interstitial_on_open";

	public string ApplovinKey;
	public string admobUnitIdAndroid;
	public string admobUnitIdIOS;
	/// <summary>
	/// Static, so every Show call and handler uses the one current interstitial. HandleAdClosed
	/// replaces it with a new object after each show.
	/// </summary>
	private static InterstitialAd adMobInterstitial;

	public string rewoardedzoneIDAdColony = "YOUR_ADCOLONY_REWARDED_ZONE_ID";
	public string nonrewoardedzoneIDAdColony = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
	public string appKeySuperSonic = "YOUR_SUPERSONIC_APP_KEY";

	//UnityAds
	public string unityAdID;
	/// <summary>
	/// Unity Ads placement used for rewarded views, both for the readiness check and for
	/// Advertisement.Show.
	/// </summary>
	private static string rewoardedzoneIDUnityAds = "rewardedVideo";

	//vungle
	public string gamePackageAndroid;
	public string gamePackageIOS;


	//Reward window
	public GameObject rewardWindow;
	public GameObject NoMoreText;

	/// <summary>
	/// Refreshed every frame in Update from the stored binary time and compared only there.
	/// </summary>
	private DateTime nextRewoardAvalibleTime;

	/// <summary>
	/// Advertisers that currently have an ad loaded, one list per ad kind. SDK callbacks add and
	/// remove entries as ads load or fail, and each Show method draws only from its own list.
	/// </summary>
	private static List<AdsRate.Advertisers> remainingVideoAdvertisers = new List<AdsRate.Advertisers>();
	public static List<AdsRate.Advertisers> remainingRewardedVideoAdvertisers = new List<AdsRate.Advertisers>();
	private static List<AdsRate.Advertisers> remainingStaticAdvertisers = new List<AdsRate.Advertisers>();

	/// <summary>
	/// Read from PlayerPrefs when the class is first used. They hold the values cached by the last
	/// successful loadJson, or these defaults on a first launch, until a new download replaces
	/// them.
	/// </summary>
	public static int lobbyInterstitial = PlayerPrefs.GetInt("lobby_interstitial", 1);
	public static int lobbyInterstitialChance = PlayerPrefs.GetInt("lobby_interstitial_chance", 100);
	public static bool interstitialOnOpen = PlayerPrefs.GetInt("interstitial_on_open", 0) == 1;
	public static bool isOpen = false;

	/// <summary>
	/// Maximum rewarded views per day in the main scene, default 10, replaced by
	/// daily_rewarded_limit from the config.
	/// </summary>
	private static int limitPerDay = PlayerPrefs.GetInt("daily_rewarded_limit", 10);

	/// <summary>
	/// "{}" means no rate config has been cached yet. The Show methods compare serialized against
	/// it and, when it matches, fall back to a uniform random pick.
	/// </summary>
	private static JSON rewardedVideoAds = new JSON(PlayerPrefs.GetString("rewarded_video_ads", "{}"));
	private static JSON videoAds = new JSON(PlayerPrefs.GetString("video_ads", "{}"));
	private static JSON staticAds = new JSON(PlayerPrefs.GetString("static_ads", "{}"));

	/// <summary>
	/// True while loadJson runs. Update sets it before starting the coroutine, and loadJson clears
	/// it on both the error and the success path.
	/// </summary>
	public static bool StartLoadJSON = false;

	public static AdsManager Instance;
	void Awake ()
	{
		// Awake runs before any Start, so the static Show methods can rely on Instance once the
		// object is loaded. The manager is kept across scenes, so a copy that comes with a new
		// load of its scene is destroyed before its Start registers the listeners again.
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		// Keeps this object, its coroutines and its SDK listeners through scene loads.
		// RewardPlayer and ShowRewardedVideo then branch on which scene is loaded.
		DontDestroyOnLoad (gameObject);
		Advertisement.Initialize (unityAdID);
		Supersonic.Agent.start ();
		AppLovin.SetSdkKey (ApplovinKey);
		AppLovin.InitializeSdk ();

		// A separate persistent object carries the SupersonicEvents component whose static events
		// InitListeners subscribes to.
		GameObject events = new GameObject ("SupersonicEvents");
		events.AddComponent<SupersonicEvents> ();
		DontDestroyOnLoad (events);

		// Listeners are registered only after every SDK above has been initialized and the
		// Supersonic event object exists.
		InitListeners ();
		 
	}

	/// <summary>
	/// Starts loading on each SDK and hooks its callbacks to the list handlers below. A provider
	/// stays out of the lists until its first load or availability callback, so a Show call right
	/// after startup may find nothing.
	/// </summary>
	private void InitListeners ()
	{
		RequestInterstitial ();
		StartCoroutine (AddAdWhenReady ());
		Initialize ();
		Vungle.init (gamePackageAndroid, gamePackageIOS, string.Empty);

		// The advertising ID becomes the Supersonic user ID for both rewarded video and
		// interstitials. getGoogleAdID goes through JNI, so this path needs an Android player.
		string id = getGoogleAdID ();
		Supersonic.Agent.initRewardedVideo (appKeySuperSonic, id);
		Supersonic.Agent.initInterstitial (appKeySuperSonic, id);

		Vungle.adPlayableEvent += adPlayable;
		Vungle.onAdFinishedEvent += adFinished;

		SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;

		// AdColony takes single delegates rather than events, so assigning replaces any earlier
		// handler.
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;

		// AppLovin sends its string events to the object with this name, where
		// onAppLovinEventReceived reads them. Both preloads start here so that LOADEDINTER and
		// LOADEDREWARDED can fill the lists.
		AppLovin.SetUnityAdListener (gameObject.name);
		AppLovin.PreloadInterstitial ();
		AppLovin.LoadRewardedInterstitial ();

	}

	/// <summary>
	/// Removes the Supersonic, Vungle and AdMob handlers added in InitListeners and
	/// RequestInterstitial.
	/// </summary>
	void OnDestroy ()
	{
		SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;

		Vungle.adPlayableEvent -= adPlayable;
		Vungle.onAdFinishedEvent -= adFinished;

		adMobInterstitial.AdClosed -= HandleAdClosed;
		adMobInterstitial.AdLoaded -= HandleAdLoaded;
		adMobInterstitial.AdFailedToLoad -= HandleAdFailedToLoad;
	}


	/// <summary>
	/// Runs on Instance because the static ShowRewardedVideo cannot start a coroutine itself. The
	/// message is hidden again after 8 seconds.
	/// </summary>
	IEnumerator showNoMore()
	{
		NoMoreText.SetActive (true);
		yield return new WaitForSeconds (8);
		NoMoreText.SetActive (false);
	}

	/// <summary>
	/// Common end point of completed rewarded views: Unity Ads Finished, AdColony V4VC success, a
	/// completed Vungle view, the Supersonic rewarded event and AppLovin REWARDAPPROVED. What it
	/// does depends on the loaded scene, and in any other scene it does nothing.
	/// </summary>
	private static void RewardPlayer ()
	{
		if (Application.loadedLevelName == "main") {
			// Counts the view against limitPerDay, then adds rewarded_prize coins. Example: 500
			// coins with no prize cached gives 500 + 1000 = 1500.
			PlayerPrefs.SetInt (TIMES_VIEW, PlayerPrefs.GetInt (TIMES_VIEW) + 1);
			PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin", 0) + PlayerPrefs.GetInt ("rewarded_prize", 1000));
			Camera.main.GetComponent<mainMenu> ().RewardAmountText.text = PlayerPrefs.GetInt ("rewarded_prize", 1000).ToString ();
			Instance.rewardWindow.SetActive (true);
		} else if (Application.loadedLevelName == "level1") {
			WindowManeger windowManeger = playerMovement.instance.continuePanel.GetComponent<WindowManeger> ();
			windowManeger.CloseWindow (3);
		}
	}
	//Admob
	void RequestInterstitial ()
	{
		// Only the Android unit ID is read here; admobUnitIdIOS is not used.
		string adUnitId = admobUnitIdAndroid;

		// Create an interstitial.
		adMobInterstitial = new InterstitialAd (adUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder ().Build ();

		// Load the interstitial with the request.
		adMobInterstitial.LoadAd (request);
		// Each call creates a new InterstitialAd, so these handlers are attached once per object
		// and never stack on one instance.
		adMobInterstitial.AdClosed += HandleAdClosed;
		adMobInterstitial.AdLoaded += HandleAdLoaded;
		adMobInterstitial.AdFailedToLoad += HandleAdFailedToLoad;
	}

	/// <summary>
	/// Admob joins only the static list; it is never added to the video or rewarded lists.
	/// </summary>
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		print ("HandleAdLoaded event received.");
		if (!remainingStaticAdvertisers.Contains (AdsRate.Advertisers.Admob))
            remainingStaticAdvertisers.Add (AdsRate.Advertisers.Admob);
	}

	public void HandleAdClosed (object sender, EventArgs args)
	{
		print ("HandleAdClosed event received");
		// A new interstitial is created and loaded after each close, because HandleAdLoaded puts
		// Admob back in the static list only when the new ad has loaded. The closed one is
		// released first.
		adMobInterstitial.Destroy ();
		RequestInterstitial ();
	}

	/// <summary>
	/// A failed load drops Admob from the static list. No new request is made here.
	/// </summary>
	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleFailedToReceiveAd event received with message: "
		+ args.Message);
		if (remainingStaticAdvertisers.Contains (AdsRate.Advertisers.Admob))
			remainingStaticAdvertisers.Remove (AdsRate.Advertisers.Admob);
	}

	/// <summary>
	/// Polls every half second until Unity Ads is initialized and its default placement is ready,
	/// then adds it to both video lists. ShowVideo and ShowRewardedVideo re-check readiness on each
	/// call after that.
	/// </summary>
	IEnumerator AddAdWhenReady ()
	{
		while (!Advertisement.isInitialized || !Advertisement.IsReady() )
			yield return new WaitForSeconds (0.5f);

		remainingVideoAdvertisers.Add (AdsRate.Advertisers.UnityAds);
		remainingRewardedVideoAdvertisers.Add (AdsRate.Advertisers.UnityAds);
	}

	/// <summary>
	/// Result callback for rewarded Unity Ads shows. Skipped and Failed give nothing and change no
	/// list.
	/// </summary>
	void AdCallbackhandler (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			RewardPlayer ();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	//adcolony
	static string getGoogleAdID ()
	{
		// Calls AdvertisingIdClient.getAdvertisingIdInfo with the current activity over JNI and
		// returns its getId value.
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass client = new AndroidJavaClass ("com.google.android.gms.ads.identifier.AdvertisingIdClient");
		AndroidJavaObject adInfo = client.CallStatic<AndroidJavaObject> ("getAdvertisingIdInfo", currentActivity);
		return adInfo.Call<string> ("getId").ToString ();
	}

	public void Initialize ()
	{
		// Registers both zones, so OnAdAvailabilityChange receives availability for each of them.
		AdColony.Configure (
			"version:1.01,store:google", 
			"YOUR_ADCOLONY_APP_ID",
			rewoardedzoneIDAdColony,
			nonrewoardedzoneIDAdColony
		);
	}

	/// <summary>
	/// With prePopup the SDK's offer dialog comes before the video; otherwise the video starts
	/// directly. postPopup is passed to both calls. When the zone has no ad only a log line is
	/// written, and no list changes.
	/// </summary>
	public void PlayV4VCAd (string zoneID, bool prePopup, bool postPopup)
	{
		if (AdColony.IsV4VCAvailable (zoneID)) {
			Debug.Log ("Play AdColony V4VC Ad");
			if (prePopup) {
				AdColony.OfferV4VC (postPopup, zoneID);
			} else {
				AdColony.ShowV4VC (postPopup, zoneID);
			}
		} else {
			Debug.Log ("V4VC Ad Not Available");
		}
	}

	/// <summary>
	/// Plays a non-rewarded AdColony video in the given zone, only if one is available.
	/// </summary>
	public void PlayAVideo (string zoneID)
	{
		if (AdColony.IsVideoAvailable (zoneID)) {
			Debug.Log ("Play AdColony Video");		
			AdColony.ShowVideoAd (zoneID);
		} else {
			Debug.Log ("Video Not Available");
		}
	}

	/// <summary>
	/// Only success rewards. The name and amount from AdColony are ignored, so the prize always
	/// comes from rewarded_prize.
	/// </summary>
	private void OnV4VCResult (bool success, string name, int amount)
	{
		if (success) {
			RewardPlayer ();
		} else {
			Debug.LogWarning ("V4VC FAILED!");
		}
	}

	private void OnAdAvailabilityChange (bool available, string zone_id)
	{
		// Only the rewarded zone feeds the rewarded list; any other zone ID feeds the video list.
		// Example: available=false for the rewarded zone removes AdColony from the rewarded list
		// only and leaves its video entry as it is.
		if (zone_id == rewoardedzoneIDAdColony) {
			if (available && !remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.AdColony))
				remainingRewardedVideoAdvertisers.Add (AdsRate.Advertisers.AdColony);

			if (!available && remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.AdColony))
				remainingRewardedVideoAdvertisers.Remove (AdsRate.Advertisers.AdColony);
		} else {
			if (available && !remainingVideoAdvertisers.Contains (AdsRate.Advertisers.AdColony))
				remainingVideoAdvertisers.Add (AdsRate.Advertisers.AdColony);

			if (!available && remainingVideoAdvertisers.Contains (AdsRate.Advertisers.AdColony))
				remainingVideoAdvertisers.Remove (AdsRate.Advertisers.AdColony);
		}

	}

	//Vungle
	private void adFinished (AdFinishedEventArgs args)
	{
		// Rewards only when IsCompletedView is set; a view that ends early gives nothing.
		if (args.IsCompletedView) {
			RewardPlayer ();
		} 
	}

	private void adPlayable (bool playable)
	{
		// Vungle's single playable flag adds or removes it in the video and rewarded lists
		// together.
		if (playable) {
			if (!remainingVideoAdvertisers.Contains (AdsRate.Advertisers.Vungle))
				remainingVideoAdvertisers.Add (AdsRate.Advertisers.Vungle);

			if (!remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.Vungle))
				remainingRewardedVideoAdvertisers.Add (AdsRate.Advertisers.Vungle);
		} else {
			if (remainingVideoAdvertisers.Contains (AdsRate.Advertisers.Vungle))
				remainingVideoAdvertisers.Remove (AdsRate.Advertisers.Vungle);
			
			if (remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.Vungle))
				remainingRewardedVideoAdvertisers.Remove (AdsRate.Advertisers.Vungle);
		}
	}
		
	//Super Sonic
	private void VideoAvailabilityChangedEvent (bool available)
	{
		// The one availability flag admits Supersonic to both lists. From the video list,
		// ShowVideo calls its interstitial.
		if (available) {
			if (!remainingVideoAdvertisers.Contains (AdsRate.Advertisers.SuperSonic))
				remainingVideoAdvertisers.Add (AdsRate.Advertisers.SuperSonic);

			if (!remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.SuperSonic))
				remainingRewardedVideoAdvertisers.Add (AdsRate.Advertisers.SuperSonic);
		} else {
			if (remainingVideoAdvertisers.Contains (AdsRate.Advertisers.SuperSonic))
				remainingVideoAdvertisers.Remove (AdsRate.Advertisers.SuperSonic);
			if (remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.SuperSonic))
				remainingRewardedVideoAdvertisers.Remove (AdsRate.Advertisers.SuperSonic);
		}
	}

	/// <summary>
	/// The placement argument is ignored, so every rewarded event pays the same prize.
	/// </summary>
	private void RewardedVideoAdRewardedEvent (SupersonicPlacement ssp)
	{
		RewardPlayer ();
	}

	private void OnApplicationPause (bool isPaused)
	{
		if (isPaused) {
			Vungle.onPause ();

			Supersonic.Agent.onPause ();
		} else {
			Vungle.onResume ();
			Supersonic.Agent.onResume ();
		}
	}

	private void onAppLovinEventReceived (string ev)
	{
		Debug.Log ("Applovin " + ev);
		// Interstitial events update both the video and static lists, because ShowVideo and
		// ShowStatic both call AppLovin.ShowInterstitial. Rewarded events update only the rewarded
		// list, and any other event is only logged.
		if (ev.Equals ("REWARDAPPROVED")) {
			RewardPlayer ();
		} else if (string.Equals (ev, "LOADINTERFAILED")) {
			if (remainingVideoAdvertisers.Contains (AdsRate.Advertisers.Applovin))
				remainingVideoAdvertisers.Remove (AdsRate.Advertisers.Applovin);
			if (remainingStaticAdvertisers.Contains (AdsRate.Advertisers.Applovin))
				remainingStaticAdvertisers.Remove (AdsRate.Advertisers.Applovin);
		} else if (string.Equals (ev, "LOADREWARDEDFAILED")) {
			if (remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.Applovin))
				remainingRewardedVideoAdvertisers.Remove (AdsRate.Advertisers.Applovin);
		} else if (string.Equals (ev, "REWARDREJECTED") || string.Equals (ev, "REWARDTIMEOUT")) {
			if (remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.Applovin))
				remainingRewardedVideoAdvertisers.Remove (AdsRate.Advertisers.Applovin);
		} else if (string.Equals (ev, "LOADEDINTER")) {
			if (!remainingVideoAdvertisers.Contains (AdsRate.Advertisers.Applovin))
				remainingVideoAdvertisers.Add (AdsRate.Advertisers.Applovin);
			if (!remainingStaticAdvertisers.Contains (AdsRate.Advertisers.Applovin))
				remainingStaticAdvertisers.Add (AdsRate.Advertisers.Applovin);
		} else if (string.Equals (ev, "LOADEDREWARDED")) {
			if (!remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.Applovin))
				remainingRewardedVideoAdvertisers.Add (AdsRate.Advertisers.Applovin);
		}
 	}


	// Update is called once per frame
	void Update ()
	{
		// With no stored time the default is now, so the check below passes on the first run. The
		// stored value is a DateTime.ToBinary number kept as a string.
		long temp = Convert.ToInt64 (PlayerPrefs.GetString (AVALIBLE_REWARDED_TIME, DateTime.Now.ToBinary ().ToString ()));
		nextRewoardAvalibleTime = DateTime.FromBinary (temp);
		// When the stored time has passed, resets the count, stores a time one day ahead and
		// fetches the config. Example: at 09:00 with 08:30 stored, the next reset is at 09:00 the
		// next day.
		if (nextRewoardAvalibleTime <= DateTime.Now) {
			PlayerPrefs.SetInt (TIMES_VIEW, 0);
			PlayerPrefs.SetString (AVALIBLE_REWARDED_TIME, DateTime.Now.AddDays (1.0).ToBinary ().ToString ());
			ObjectiveLoader.FinishLoad = false;
			StartLoadJSON = true;
			StartCoroutine (loadJson ());
		}
	}

	/// <summary>
	/// Starts one rewarded view. The reward arrives later through the chosen SDK's callback and
	/// RewardPlayer.
	/// </summary>
	public static void ShowRewardedVideo ()
	{
		// Unity Ads readiness is re-checked on the rewardedVideo placement at each call and the
		// list entry is synced to it.
		if (remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.UnityAds) && !Advertisement.IsReady(rewoardedzoneIDUnityAds))
			remainingRewardedVideoAdvertisers.Remove (AdsRate.Advertisers.UnityAds);

		if (!remainingRewardedVideoAdvertisers.Contains (AdsRate.Advertisers.UnityAds) && Advertisement.IsReady (rewoardedzoneIDUnityAds))
			remainingRewardedVideoAdvertisers.Add (AdsRate.Advertisers.UnityAds);
		
		// In main, a reached daily limit or an empty list shows the message instead. Example: with
		// limit 10 and TIMES_VIEW 10 the message appears even when ads are loaded.
		if (Application.loadedLevelName == "main")
		{
			if (PlayerPrefs.GetInt (TIMES_VIEW) >= limitPerDay || remainingRewardedVideoAdvertisers.Count == 0) {
				Instance.StartCoroutine (Instance.showNoMore ());
				return;
			}
		}

		// In level1 there is no daily limit; with no ad loaded, the continue button is hidden
		// instead.
		if (Application.loadedLevelName == "level1")
		{
			if (remainingRewardedVideoAdvertisers.Count == 0) {
				playerMovement.instance.continueRewardedButton.gameObject.SetActive (false);
				return;
			}
		}

		string avalibleAdvertisers= String.Empty;
		foreach (AdsRate.Advertisers advertiser in remainingRewardedVideoAdvertisers) {
			avalibleAdvertisers += advertiser.ToString() + ",";
		}
		Debug.Log ("Avalible Advertisers:" + avalibleAdvertisers);
		AdsRate.Advertisers advertiserToCall;
		// With a cached config, the rate fields build an AdsRate, which is given the remaining
		// list before GetRandomAdvertiser picks one. Otherwise the pick is uniform: integer
		// Random.Range excludes its upper bound, so three entries yield index 0, 1 or 2.
		if (rewardedVideoAds.serialized != "{}") {
			AdsRate adsRate = new AdsRate (rewardedVideoAds.ToInt ("admob_rate"), rewardedVideoAds.ToInt ("applovin_rate"), rewardedVideoAds.ToInt ("chartboost_rate"),
				                           rewardedVideoAds.ToInt ("unityads_rate"), rewardedVideoAds.ToInt ("adcolony_rate"), rewardedVideoAds.ToInt ("vungle_rate"),
				                           rewardedVideoAds.ToInt ("supersonic_rate"), rewardedVideoAds.ToInt ("other_games_rate"), rewardedVideoAds.ToInt ("direct_ads_rate"));
				adsRate.CulculatePresenetByRemaining (remainingRewardedVideoAdvertisers);
				advertiserToCall = adsRate.GetRandomAdvertiser ();
		} else {
			advertiserToCall = remainingRewardedVideoAdvertisers [UnityEngine.Random.Range (0, remainingRewardedVideoAdvertisers.Count)];
		}
		Debug.Log("Call Advertisers:"+advertiserToCall);
		switch (advertiserToCall) {
		case AdsRate.Advertisers.Applovin:
			AppLovin.ShowRewardedInterstitial ();
			break;
		case AdsRate.Advertisers.Vungle:
			// Vungle sound is off only when both the music and audio volumes are exactly 0. The
			// defaults are 0.8 and 1, so sound stays on unless both were set to 0.
			if (PlayerPrefs.GetFloat ("musicvul", 0.8f) == 0 && PlayerPrefs.GetFloat ("audiovul", 1f) == 0)
				Vungle.setSoundEnabled (false);
			else
				Vungle.setSoundEnabled (true);
			Dictionary<string, object> vunglePrefs = new Dictionary<string, object>();
			// Marks this Vungle view as incentivized; ShowVideo sends false here.
			vunglePrefs.Add("incentivized", true);
			vunglePrefs.Add("orientation", VungleAdOrientation.MatchVideo);
			vunglePrefs.Add("immersive", true);
			Vungle.playAdWithOptions(vunglePrefs);
			break;
		case AdsRate.Advertisers.SuperSonic:
			Supersonic.Agent.showRewardedVideo ();
			break;
		case AdsRate.Advertisers.Chartboost:
			// A Chartboost pick shows nothing. It is removed from the list and the call ends
			// without an ad.
			remainingRewardedVideoAdvertisers.Remove (AdsRate.Advertisers.Chartboost);
			break;
		case AdsRate.Advertisers.AdColony:
			// With no popups PlayV4VCAd calls ShowV4VC directly, and OnV4VCResult handles the
			// reward.
			Instance.PlayV4VCAd (Instance.rewoardedzoneIDAdColony, false, false);
			break;
		case AdsRate.Advertisers.UnityAds:
			ShowOptions showOptions = new ShowOptions ();
			// AdCallbackhandler is an instance method, so Instance must already be set when this
			// runs.
			showOptions.resultCallback = Instance.AdCallbackhandler;
			Advertisement.Show (rewoardedzoneIDUnityAds, showOptions);
			break;
		}
	}

	/// <summary>
	/// Picks from the static list, which only AdMob and AppLovin callbacks fill, and returns
	/// silently when the list is empty.
	/// </summary>
	public static void ShowStatic ()
	{
		if (remainingStaticAdvertisers.Count == 0)
			return;
		string avalibleAdvertisers = String.Empty;
		foreach (AdsRate.Advertisers advertiser in remainingStaticAdvertisers) {
			avalibleAdvertisers += advertiser.ToString() + ",";
		}
		Debug.Log ("Avalible Advertisers:" + avalibleAdvertisers);
		AdsRate.Advertisers advertiserToCall;
		// Same weighted or uniform pick as in ShowRewardedVideo, using the staticAds rates.
		if (staticAds.serialized != "{}") {
			AdsRate adsRate = new AdsRate (staticAds.ToInt ("admob_rate"), staticAds.ToInt ("applovin_rate"), staticAds.ToInt ("chartboost_rate"),
				                           staticAds.ToInt ("unityads_rate"), staticAds.ToInt ("adcolony_rate"), staticAds.ToInt ("vungle_rate"),
				                           staticAds.ToInt ("supersonic_rate"), staticAds.ToInt ("other_games_rate"), staticAds.ToInt ("direct_ads_rate"));
				adsRate.CulculatePresenetByRemaining (remainingStaticAdvertisers);
				advertiserToCall = adsRate.GetRandomAdvertiser ();
		} else {
			advertiserToCall = remainingStaticAdvertisers [UnityEngine.Random.Range (0, remainingStaticAdvertisers.Count)];
		}
		Debug.Log("Call Advertisers: " + advertiserToCall.ToString());
		switch (advertiserToCall) {
		case AdsRate.Advertisers.Admob:
			adMobInterstitial.Show ();
			break;
		// A Chartboost pick shows nothing.
		case AdsRate.Advertisers.Chartboost:
			break;
		case AdsRate.Advertisers.Applovin:
			AppLovin.ShowInterstitial ();
			break;
		}
	}

	/// <summary>
	/// Unlike ShowRewardedVideo, this has no scene check, no daily limit and no message when the
	/// list is empty.
	/// </summary>
	public static void ShowVideo ()
	{
		// Readiness is checked here on the default Unity Ads placement, not on rewardedVideo.
		if (remainingVideoAdvertisers.Contains (AdsRate.Advertisers.UnityAds) && !Advertisement.IsReady ())
			remainingVideoAdvertisers.Remove (AdsRate.Advertisers.UnityAds);
		if (!remainingVideoAdvertisers.Contains (AdsRate.Advertisers.UnityAds) && Advertisement.IsReady ())
			remainingVideoAdvertisers.Add (AdsRate.Advertisers.UnityAds);
		if (remainingVideoAdvertisers.Count == 0)
			return;
		
		AdsRate.Advertisers advertiserToCall;
		if (videoAds.serialized != "{}") {
			AdsRate adsRate = new AdsRate (videoAds.ToInt ("admob_rate"), videoAds.ToInt ("applovin_rate"), videoAds.ToInt ("chartboost_rate"),
				                          videoAds.ToInt ("unityads_rate"), videoAds.ToInt ("adcolony_rate"), videoAds.ToInt ("vungle_rate"),
				                         videoAds.ToInt ("supersonic_rate"), videoAds.ToInt ("other_games_rate"), videoAds.ToInt ("direct_ads_rate"));
				adsRate.CulculatePresenetByRemaining (remainingVideoAdvertisers);
				advertiserToCall = adsRate.GetRandomAdvertiser ();
		} else {
			advertiserToCall = remainingVideoAdvertisers [UnityEngine.Random.Range (0, remainingVideoAdvertisers.Count)];
		}
		switch (advertiserToCall) {
		case AdsRate.Advertisers.Applovin:
			AppLovin.ShowInterstitial ();
			break;
		case AdsRate.Advertisers.Vungle:
			if (PlayerPrefs.GetFloat ("musicvul", 0.8f) == 0 && PlayerPrefs.GetFloat ("audiovul", 1f) == 0)
				Vungle.setSoundEnabled (false);
			else
				Vungle.setSoundEnabled (true);
			Dictionary<string, object> vunglePrefs = new Dictionary<string, object>();
			vunglePrefs.Add("incentivized", false);
			vunglePrefs.Add("orientation", VungleAdOrientation.MatchVideo);
			vunglePrefs.Add("immersive", true);
			Vungle.playAdWithOptions(vunglePrefs);
			break;
		case AdsRate.Advertisers.SuperSonic:
			Supersonic.Agent.showInterstitial ();
			break;
		case AdsRate.Advertisers.Chartboost:
			break;
		case AdsRate.Advertisers.AdColony:
            // Sends the non-rewarded zone through PlayV4VCAd, which shows an ad only if
            // IsV4VCAvailable reports one for that zone.
            Instance.PlayV4VCAd (Instance.nonrewoardedzoneIDAdColony, false, false);
			break;
		case AdsRate.Advertisers.UnityAds:
			// Shows the default placement with no result callback.
			Advertisement.Show ();
			break;
		}
	}

	/// <summary>
	/// Platform is always Android, as with the AdMob unit and the advertising ID.
	/// </summary>
	private IEnumerator loadJson ()
	{
		string platform = string.Empty;
		string package = string.Empty;
			platform = "Android";
			package = gamePackageAndroid;
		// Platform and package are URL-escaped before they go into the query.
		string url =  "https://otherapps.example/ads2.json?platform=" + WWW.EscapeURL (platform) + "&package=" + WWW.EscapeURL (package) + "&ad_type=apps_list";
		WWW www = new WWW (url);
		yield return www;
		// On a network error the cached PlayerPrefs config stays in use, and both flags are reset
		// so that waiting code can continue. The next attempt comes after the stored time passes
		// again, one day ahead.
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log (www.error);
			ObjectiveLoader.FinishLoad = true;
			StartLoadJSON = false;
			yield break;
		}

		// Each value is put into its static field and written to PlayerPrefs, so the static
		// initializers start from it at the next launch. rewarded_prize is only stored, because
		// RewardPlayer reads it from PlayerPrefs.
		JSON json = new JSON (www.text);
		JSON preferences = json.ToJSON ("preferences");
		lobbyInterstitial = preferences.ToInt (LOBBY_INTERSTITIAL);
		interstitialOnOpen = preferences.ToBoolean(INTERSTITIAL_ON_OPEN);
		lobbyInterstitialChance = preferences.ToInt (LOBBY_INTERSTITIAL_CHANCE);
		staticAds = preferences.ToJSON (STATIC_ADS);
		videoAds = preferences.ToJSON (VIDEO_ADS);
		rewardedVideoAds = preferences.ToJSON (REWARDED_VIDEO_ADS);
		PlayerPrefs.SetInt ("rewarded_prize", preferences.ToInt ("rewarded_prize"));
		limitPerDay = preferences.ToInt ("daily_rewarded_limit");
		PlayerPrefs.SetInt ("daily_rewarded_limit", limitPerDay);
		PlayerPrefs.SetInt (INTERSTITIAL_ON_OPEN, interstitialOnOpen ? 1 : 0);
		PlayerPrefs.SetString (STATIC_ADS, staticAds.serialized);
		PlayerPrefs.SetString (VIDEO_ADS, videoAds.serialized);
		PlayerPrefs.SetString (REWARDED_VIDEO_ADS, rewardedVideoAds.serialized);
		PlayerPrefs.SetInt(LOBBY_INTERSTITIAL_CHANCE, lobbyInterstitialChance);
		PlayerPrefs.SetInt(LOBBY_INTERSTITIAL,lobbyInterstitial);

		// When extra_settings is present it is saved as objectives and loaded. When ToJSON returns
		// null, the previously saved objectives are kept.
		JSON extra_settings = json.ToJSON("extra_settings");
		if(extra_settings != null) {
			Serializer.Save<JSON>("objectives", extra_settings);
			ObjectiveLoader.Load();
		}

		// On success the flag is set only after the objectives load, so code waiting on FinishLoad
		// sees the new objectives.
		ObjectiveLoader.FinishLoad = true;
		StartLoadJSON = false;
	}

}
