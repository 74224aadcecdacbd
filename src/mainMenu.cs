/*
 * Drives the main menu. Start may show an interstitial ad, creates the in-app purchase object if
 * it is absent, and loads the saved daily-bonus time. Update refreshes the bonus countdown every
 * frame into the difference field, which Bonus then checks before granting 1000 coins and pushing
 * the next bonus a day ahead. The other public methods switch panels, toggle the sound and music
 * volumes stored in PlayerPrefs, and load "level1" asynchronously behind a progress bar.
 */
using UnityEngine;
using System.Collections;
using System;

public class mainMenu : MonoBehaviour {

	AndroidDialog exitDialog;
	public GameObject storeCan;
	public GameObject MainCan;
	public GameObject ObjCan;
	public GameObject leftpanel;
	public GameObject rightpanel;
	public UnityEngine.UI.Image loadingbar;
	public GameObject loadingtxt;
	public bool windowOpen;
    private float loadingProgress;
	DateTime currentDate;
	public UnityEngine.UI.Text timer4bonus;
	TimeSpan difference;
	public GameObject RewardPanel;
	public UnityEngine.UI.Text RewardAmountText;
	public GameObject NoMoreText;
	public AudioClip click;
	public AudioClip bonus;
	public GameObject effectsoff;
	public GameObject effectson;
	public GameObject musicoff;
	public GameObject musicon;
	private float audioVul =1.0f;
	public GameObject musicPanel;
	public GameObject inAPP;
	public UnityEngine.UI.Button settingsButton;

	// Use this for initialization
	void Start () {
		AdsManager.Instance.rewardWindow = RewardPanel;
		AdsManager.Instance.NoMoreText = NoMoreText;
		// The integer Random.Range excludes 100, so it yields 0 to 99; a lobbyInterstitialChance
		// of 30 shows an ad on about 30 of 100 visits.
		if (AdsManager.interstitialOnOpen || AdsManager.isOpen) {		
			if (UnityEngine.Random.Range (0, 100) < AdsManager.lobbyInterstitialChance) {
				Debug.Log("ShowStatic");
				if(AdsManager.lobbyInterstitial == 1)
				{
					AdsManager.ShowStatic ();
				}
				else
				{
					AdsManager.ShowVideo ();
				}
			}
		}
		// This flag is set only after the check, so a first visit shows an ad only when
		// interstitialOnOpen is set, while every later visit in the same session is eligible.
		AdsManager.isOpen = true;
		// The comparison uses Unity's implicit bool conversion, so it is true when no object with
		// that name exists.
		if (GameObject.Find("OpenIABEventManager") == false)
		{
			Instantiate (inAPP, transform.position, transform.rotation);
		}
		
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat ("musicvul", 0.8f);

		exitDialog = gameObject.AddComponent<AndroidDialog>() as AndroidDialog;

		//BONUS
		long temp = Convert.ToInt64(PlayerPrefs.GetString("bonustime",DateTime.Now.ToBinary().ToString()));
		// "bonustime" stores a DateTime.ToBinary value as a string; when the key is missing the
		// default is now, so the bonus is collectible at once.
		NtificationManger.newDate = DateTime.FromBinary (temp);
		// Once the bonus is due, notification 1 is cancelled.
		if ((NtificationManger.newDate - System.DateTime.Now).TotalSeconds <= 0)
			{
			MonoBehaviour.print("time");
				LocalNotificationAndroid.CancelNotification(1);
				
		}
	}
	public void ShowVideo()
	{
		AdsManager.ShowRewardedVideo ();
	}
	public void openMusicPanel()
	{
		AudioSource.PlayClipAtPoint (click, transform.position, PlayerPrefs.GetFloat ("audiovul",1.0f));
		// A volume of exactly 0 shows the "on" button so the player can turn the sound back on;
		// any other value shows the "off" button.
		if(PlayerPrefs.GetFloat("audiovul", 1.0f) == 0)
		{
			effectson.SetActive(true);
		}
		else
		{
			effectsoff.SetActive(true);
		}
		if(PlayerPrefs.GetFloat("musicvul", 0.8f) == 0)
		{
			musicon.SetActive(true);
		}
		else
		{
			musicoff.SetActive(true);
		}
	}
	public void EffectsOff()
	{
		PlayerPrefs.SetFloat ("audiovul", 0.00f);
		effectson.SetActive(true);
		effectsoff.SetActive(false);
	}
	public void EffectsOn()
	{
		PlayerPrefs.SetFloat ("audiovul", 1.0f);
		effectson.SetActive(false);
		effectsoff.SetActive(true);
	}
	public void MusicOff()
	{
		PlayerPrefs.SetFloat("musicvul", 0.00f);
		GetComponent<AudioSource>().volume = 0.0f;
		musicon.SetActive(true);
		musicoff.SetActive(false);
	}
	public void MusicOn()
	{
		PlayerPrefs.SetFloat("musicvul", 0.8f);
		GetComponent<AudioSource>().volume = 0.8f;
		musicon.SetActive(false);
		musicoff.SetActive(true);
	}
	public void Restore()
	{
		GameObject.Find("OpenIABEventManager").GetComponent<InAppManager>().restoreButton();
	}
	public void Objectives()
	{
		AudioSource.PlayClipAtPoint (click, transform.position, PlayerPrefs.GetFloat ("audiovul",1.0f));
		windowOpen=true;
		ObjCan.SetActive(true);
		MainCan.SetActive(false);
		musicPanel.SetActive(false);
		// Clearing the listeners first keeps repeated visits from stacking handlers.
		// RemoveAllListeners leaves listeners set in the Inspector in place.
		settingsButton.onClick.RemoveAllListeners ();   
		settingsButton.onClick.AddListener (() => {
			openMusicPanel ();
		});
		settingsButton.onClick.AddListener (() => {
			musicPanel.SetActive(true);
		});
	}
	public void objectiveOk()
	{
		AudioSource.PlayClipAtPoint (click, transform.position, PlayerPrefs.GetFloat ("audiovul",1.0f));
	}
	public void moneydebug()
	{
		PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt("coin",0)+100000);
	}
	public void notifdebug()
	{
		LocalNotificationAndroid.SendNotification(2, 0, "Ice Ice Penguin", "The daily bonus is wating for you.", new Color32(13, 71, 122, 0xff), true,true,true,"");
	}
IEnumerator LoadGame()
{

        leftpanel.SetActive(false);
        rightpanel.SetActive(false);
		loadingbar.gameObject.SetActive (true);
		loadingtxt.SetActive (true);
		// The bar's x scale shows progress from 0 to 1.
		loadingbar.transform.localScale = new Vector3 (loadingProgress, loadingbar.transform.localScale.y, loadingbar.transform.localScale.z);
		AsyncOperation async = Application.LoadLevelAsync ("level1");
	
		while (!async.isDone) {
				// The displayed progress only ever moves forward.
				if(loadingProgress < async.progress)
				{
					loadingProgress = async.progress;
				}
				loadingbar.transform.localScale = new Vector3 (loadingProgress, loadingbar.transform.localScale.y, loadingbar.transform.localScale.z);
			
		yield return null;
		}

}
void OpenReward()
	{
		AudioSource.PlayClipAtPoint (bonus, transform.position, PlayerPrefs.GetFloat ("audiovul",1.0f));
		PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt("coin",0)+1000);
		RewardAmountText.text = "1000";
		RewardPanel.SetActive (true);
	}
	public void Bonus()
	{
		if (difference.TotalSeconds <= 0) {
		DateTime temp = DateTime.Now;
		// The next bonus falls due exactly one day after this one is collected.
		temp = temp.AddDays(1);

		PlayerPrefs.SetString ("bonustime", temp.ToBinary ().ToString());
			long tempBonus = Convert.ToInt64(PlayerPrefs.GetString("bonustime",DateTime.Now.ToBinary().ToString()));
			// The value just saved is read back, so the countdown in Update restarts from the new
			// time.
			NtificationManger.newDate = DateTime.FromBinary (tempBonus);
				OpenReward ();
		}
	}
	public void playButton () {
		AudioSource.PlayClipAtPoint (click, transform.position, PlayerPrefs.GetFloat ("audiovul",1.0f));
		StartCoroutine (LoadGame ());
		
	}
	public void StoreButton () {
		AudioSource.PlayClipAtPoint (click, transform.position, PlayerPrefs.GetFloat ("audiovul",1.0f));
		windowOpen=true;
		storeCan.SetActive(true);
		MainCan.SetActive(false);
		musicPanel.SetActive(false);
		settingsButton.onClick.RemoveAllListeners ();   
		settingsButton.onClick.AddListener (() => {
			openMusicPanel ();
		});
		settingsButton.onClick.AddListener (() => {
			musicPanel.SetActive(true);
		});
	}
	// Update is called once per frame
	void Update () {
		currentDate = System.DateTime.Now;
		difference = NtificationManger.newDate.Subtract(currentDate);
		if(difference.TotalSeconds <=0)
		{
			timer4bonus.text = "COLLECT";
		}
		else
		{
			// Hours, Minutes and Seconds are components, not totals, and have no zero padding, so
			// 5 h 3 min 7 s shows as "5:3:7".
			timer4bonus.text =difference.Hours.ToString()+":"+difference.Minutes.ToString()+":"+difference.Seconds.ToString();
		}
		// Escape opens the exit dialog only while no store or objectives window is flagged as
		// open.
		if (!windowOpen && Input.GetKeyDown(KeyCode.Escape)) {
			exitDialog.showDialog();
		}
	}
}
