/*
 * Runs the in-level UI for one run. Start saves the current coin total and fills the three
 * start-of-run objective labels. finishFunc starts a coroutine that updates objective progress,
 * waits one second, then fills the finish canvas with coins gained, distance and best distance.
 * The pause, resume, retry and home buttons play a click sound, set Time.timeScale and either swap
 * canvases or load a scene. PlayerPrefs holds the state shared with the rest of the game, and
 * coins on screen are always the saved total minus the value read at Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class gameLogic : MonoBehaviour {

	public GameManager managerScript;
	/// <summary>
	/// Coin total saved when the level starts. For example, a saved total of 1,250 now against
	/// 1,200 at start shows 50 earned.
	/// </summary>
	public int startcoin;
	public bool failed;

	public bool sharkReady2Dive;


	public Text cointxt;
	public Text cointxtFaild;
	public Text metertxtFaild;
	public Text BestmetertxtFaild;
	public GameObject gameCan;
	public GameObject finishCan;
	public GameObject pauseCan;

	//----------objsssss------------

	public Text[] objtxts;
	public GameObject objButton;

	public Text[] objStarttxts;
	public Animator objStartAnim;

	public Text[] outofTxts;

	public Image greatJobBack;

	public Sprite newBestBack;

	/// <summary>
	/// Volume for every click sound, read once in Start with a default of 1.
	/// </summary>
	private float audioVul;
	public AudioClip click;


	public GameObject loadingCan;
	public Image loadingbar;
	private float loadingProgress;

	
	void  Start ()
	{
		managerScript = GameObject.Find ("_GM").GetComponent<GameManager>();

		startcoin = 	PlayerPrefs.GetInt ("coin", 0);

		audioVul = PlayerPrefs.GetFloat ("audiovul", 1f);

		// The saved objective numbers default to 1, 2 and 3 and index Objective.allObjectives. A
		// label whose objective text is empty is hidden.
		objStarttxts [0].text = (Objective.allObjectives [(PlayerPrefs.GetInt ("objnum1", 1))]).ToString ();
		if (objStarttxts [0].text == string.Empty) {
			objStarttxts [0].gameObject.SetActive (false);
		}
		
		objStarttxts [1].text = (Objective.allObjectives [(PlayerPrefs.GetInt ("objnum2", 2))]).ToString ();
		if (objStarttxts [1].text == string.Empty) {
			objStarttxts [1].gameObject.SetActive (false);
		}
		
		objStarttxts [2].text = (Objective.allObjectives [(PlayerPrefs.GetInt ("objnum3", 3))]).ToString ();
		if (objStarttxts [2].text == string.Empty) {
			objStarttxts [2].gameObject.SetActive (false);
		}
		
		// When all three labels are hidden, the start animator is disabled.
		if (!objStarttxts [0].IsActive () && !objStarttxts [1].IsActive () && !objStarttxts [2].IsActive ()) {
			objStartAnim.enabled = false;
		}
	}
	
	public void playRewarded(){
		AdsManager.ShowRewardedVideo ();
	}


	/// <summary>
	/// Writes each objective's progress as "count/quantity", where best is the rounded distance of
	/// this run. If all three objective texts are empty, the objective button is hidden and no
	/// counter is touched. Types other than the three checked leave their outofTxts entry as it
	/// was.
	/// </summary>
	private void ObjOutOfConfig(int best){

		int[] objIndexes = {
			PlayerPrefs.GetInt ("objnum1",1),
			PlayerPrefs.GetInt ("objnum2",2),
			PlayerPrefs.GetInt ("objnum3",3)
		};
		
		objtxts [0].text = (Objective.allObjectives [objIndexes [0]]).ToString ();
		objtxts [1].text = (Objective.allObjectives [objIndexes [1]]).ToString ();
		objtxts [2].text = (Objective.allObjectives [objIndexes [2]]).ToString ();
		
		if (objtxts[0].text == string.Empty  &&  objtxts[1].text == string.Empty  &&  objtxts[2].text == string.Empty ) {
			objButton.SetActive (false);
			return;
		}

		bool meterAdded = false;
		for (int i = 0; i < 3; i++) {
			print (Objective.allObjectives [objIndexes [i]]._Type + " " + objIndexes [i]);
			if (Objective.allObjectives [objIndexes [i]]._Type == Objective.Type.RUN_TOTAL) {

				if (Objective.allObjectives [objIndexes [i]]._Costume == Objective.Costume.ANY && !meterAdded) {
					// objmeter keeps adding up across runs. Run-total objectives with no costume
					// add this run's distance to it, once however many of them are active.
					PlayerPrefs.SetInt("objmeter",(PlayerPrefs.GetInt("objmeter",0)+best ));
					meterAdded = true;
				}
					
					outofTxts [i].text = (PlayerPrefs.GetInt ("objmeter",0)).ToString () + "/" + Objective.allObjectives [objIndexes [i]].Quantity;
			
			}
			if (Objective.allObjectives [objIndexes [i]]._Type == Objective.Type.FISH_TOTAL) {

				print ("fish in total"+Objective.allObjectives [objIndexes [i]].Quantity);

					outofTxts[i].text = (PlayerPrefs.GetInt("objfishcount",0)).ToString() +"/"+Objective.allObjectives [objIndexes [i]].Quantity;

			}
			if (Objective.allObjectives [objIndexes [i]]._Type == Objective.Type.REVIVER) {

				outofTxts[i].text = (PlayerPrefs.GetInt("objrevivercount",0)).ToString() +"/"+Objective.allObjectives [objIndexes [i]].Quantity;
				
			}
		}



	}
	
	/// <summary>
	/// Objective counters and sharkReady2Dive change at once, while the score panel is filled only
	/// after the one-second wait.
	/// </summary>
	IEnumerator doneFunc(float meter){


		sharkReady2Dive = true;


		// Rounds to the nearest metre, so 152.6 becomes 153. That value feeds both the objective
		// total and the best-run check.
		int meterInt = (Mathf.RoundToInt (meter));


		ObjOutOfConfig (meterInt);

		yield return new WaitForSeconds (1f);

		// The "#,#" format prints 1234 as "1,234", with a culture-dependent separator, and prints
		// zero as empty text.
		cointxtFaild.text = (PlayerPrefs.GetInt ("coin", 0) - startcoin).ToString ("#,#");
		metertxtFaild.text = (meterInt).ToString ("#,#")+"m";

		// Only a strictly longer run replaces bestrun and swaps in the new-best background. A tie
		// keeps the old sprite.
		if (meterInt > PlayerPrefs.GetInt ("bestrun", 0)) {
					PlayerPrefs.SetInt ("bestrun",meterInt);
					greatJobBack.sprite = newBestBack;
		}

		BestmetertxtFaild.text = (PlayerPrefs.GetInt ("bestrun", 0)).ToString ("#,#")+"m";



		

		gameCan.SetActive (false);
		finishCan.SetActive (true);
		
		// Objective completion is checked only after the finish canvas is shown.
		if (managerScript.objScript.checkObjectives ()) {
			managerScript.objScript.startObjComplete ();
		}
	}


	public void finishFunc(float meter){
		StartCoroutine (doneFunc (meter));
	}
	
	
	public void shareButton(){
		
		EasyShare.shareOnFacebook (this, "hi", "http://google.com", true);
		
	}

	//-------------------buttons-------------------
	
	public void RetryButton(){
		AudioSource.PlayClipAtPoint(click, transform.position, audioVul);

		//reset timescale
		Time.timeScale = 1f;

		StartCoroutine (LoadGame ());
	
	}


	IEnumerator LoadGame(){

		yield return new WaitForEndOfFrame();

		// Freezes the player's body before loading. Setting failed next stops Escape from pausing
		// while the scene loads.
		Rigidbody2D player = GameManager.instance.playerScript.GetComponent<Rigidbody2D>();
			
		player.velocity = new Vector2(0f,0f);
		player.gravityScale = 0f;
		player.AddForce(Vector3.right * 0f);
		//stop

		managerScript.logicScript.failed = true;
		finishCan.SetActive (false);
		pauseCan.SetActive (false);
		loadingbar.gameObject.SetActive(true);
		loadingCan.SetActive(true);

		loadingbar.transform.localScale = new Vector3(loadingProgress,loadingbar.transform.localScale.y,loadingbar.transform.localScale.z);

		AsyncOperation async = Application.LoadLevelAsync("level1");
		while (!async.isDone) {
			
			// The bar never shrinks, because progress keeps the highest value seen and the bar's x
			// scale is set from it each frame.
			if(loadingProgress < async.progress){
				loadingProgress = async.progress;
			}
			
			loadingbar.transform.localScale = new Vector3(loadingProgress,loadingbar.transform.localScale.y,loadingbar.transform.localScale.z);
			
			yield return null;
		}

	}

	public void HomeButton(){
		AudioSource.PlayClipAtPoint(click, transform.position, audioVul);

		//reset timescale
		Time.timeScale = 1f;

		Application.LoadLevel ("main");

	}

 
	void OnApplicationPause(bool isPaused) {

		// Backgrounding the app pauses only when neither the finish canvas nor the continue panel
		// is showing.
		if(isPaused && !finishCan.activeSelf && !playerMovement.instance.continuePanel.activeSelf){
			PauseButton();
		}
	}
	
	public void PauseButton(){
		AudioSource.PlayClipAtPoint(click, transform.position, audioVul);

		// A timeScale of 0 freezes time-scaled play. RetryButton, HomeButton and resumeButton each
		// set it back to 1.
		Time.timeScale = 0f;
		gameCan.SetActive (false);
		pauseCan.SetActive (true);

	}
	
	public void resumeButton(){
		AudioSource.PlayClipAtPoint(click, transform.position, audioVul);

		//reset timescale
		Time.timeScale = 1f;
		gameCan.SetActive (true);
		pauseCan.SetActive (false);

	}
	
	void Update(){
		// Refreshed every frame from PlayerPrefs, so coins saved elsewhere appear at once.
		cointxt.text = (PlayerPrefs.GetInt ("coin", 0) - startcoin).ToString ("#,#");

		// GetKeyDown is true only on the frame the key goes down, so a held key pauses once.
		if (Input.GetKeyDown (KeyCode.Escape) && !failed) {
			PauseButton();
		}
		
	}
}
