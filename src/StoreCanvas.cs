/*
 * Runs the store screen, reading the coin balance, unlock flags and pack flag from PlayerPrefs and
 * hiding price tags for characters already owned. Four tab methods switch among the panels.
 * Real-money packs go through InAppManager, which a coroutine looks up because its object may
 * appear after Start. Coin purchases check the balance, animate the counter from the old to the
 * new balance, then write the new balance and the unlock flag or item count back to PlayerPrefs.
 * Closing, through AfterClose or the Escape key, reactivates the main canvas and clears the main
 * menu's windowOpen flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoreCanvas : MonoBehaviour {
	
	public GameObject mainCanvas;
	public GameObject fishPanel;
	public GameObject boostPanel;
	public GameObject itemPanel;
	public GameObject packagePanel;
	public Text moneyTxt;
	
	private mainMenu MmenuScript;
	
	/// <summary>
	/// Price overlays indexed by character: 0 clown, 1 ski, 2 pirate, 3 strong, 4 fly, 5 robot,
	/// matching init and the buy methods.
	/// </summary>
	public GameObject[] pricebacks;
	
	public GameObject backButton;
	
	/// <summary>
	/// Hidden once clown, ski, pirate, strong and fly are all unlocked, the same five that RobotBuy
	/// requires.
	/// </summary>
	public GameObject robotLock;
	
	public AudioClip click;
	public AudioClip buySound;
	
	/// <summary>
	/// Null until waitForManager finds the OpenIABEventManager object.
	/// </summary>
	private InAppManager inApp;
	/// <summary>
	/// Volume for the store sounds, read from PlayerPrefs key audiovul with 1 as the default;
	/// several methods read that pref directly instead.
	/// </summary>
	private float audioVul = 1;
	// Use this for initialization
	void Start () {
		DisableStarterPack();
		// Needs an object named Main Camera with a mainMenu component; AfterClose and Update use
		// it to clear windowOpen.
		MmenuScript = GameObject.Find("Main Camera").GetComponent<mainMenu>();
		
		audioVul = PlayerPrefs.GetFloat("audiovul",1);
		
		backButton.SetActive(true);
		
		init();
		
		//set inAppManager
		StartCoroutine(waitForManager());
		
		// Format #,# inserts group separators, so 12500 shows as 12,500; a balance of 0 shows as
		// an empty string.
		moneyTxt.text = PlayerPrefs.GetInt("coin",0).ToString("#,#");
	}
	
	public void DisableStarterPack()
	{
		// A pack value of 1 hides the button found by tag. FindGameObjectWithTag finds only active
		// objects, so once the button is hidden later calls get null and the check skips it.
		if(PlayerPrefs.GetInt("pack",0) == 1)
		{
			GameObject PackageButton = GameObject.FindGameObjectWithTag("PackageButton");
			if(PackageButton != null) PackageButton.SetActive(false);
		}
	}
	
	IEnumerator waitForManager()
	{
		while(!GameObject.Find("OpenIABEventManager")) yield return null;
		inApp = GameObject.Find("OpenIABEventManager").GetComponent<InAppManager>();
	}
	
	void init()
	{
		// Same five-flag test as in the character buy methods; the robot flag is not part of it.
		if(PlayerPrefs.GetInt("flyunlock",0) == 1 && PlayerPrefs.GetInt("strongunlock",0) == 1 && PlayerPrefs.GetInt("pirateunlock",0) == 1 && PlayerPrefs.GetInt("skiunlock",0) == 1 && PlayerPrefs.GetInt("clownunlock",0) == 1)
		{
			robotLock.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("clownunlock",0) == 1)
		{
			pricebacks[0].SetActive(false);
		}
		if(PlayerPrefs.GetInt("skiunlock",0) == 1)
		{
			pricebacks[1].SetActive(false);
		}
		if(PlayerPrefs.GetInt("pirateunlock",0) == 1)
		{
			pricebacks[2].SetActive(false);
		}
		if(PlayerPrefs.GetInt("strongunlock",0) == 1)
		{
			pricebacks[3].SetActive(false);
		}
		if(PlayerPrefs.GetInt("flyunlock",0) == 1)
		{
			pricebacks[4].SetActive(false);
		}
		if(PlayerPrefs.GetInt("robotunlock",0) == 1)
		{
			pricebacks[5].SetActive(false);
		}
	}
	
	//inApp
	public void BuySmallPack()
	{
		// Plays the click and passes the product id to InAppManager; this method changes no
		// PlayerPrefs value itself.
		AudioSource.PlayClipAtPoint(click,transform.position,audioVul);
		inApp.StartPurchace("small_pack");
	}
	public void BuyMediumPack()
	{
		AudioSource.PlayClipAtPoint(click,transform.position,audioVul);
		inApp.StartPurchace("medium_pack");
	}
	public void BuyLargePack()
	{
		AudioSource.PlayClipAtPoint(click,transform.position,audioVul);
		inApp.StartPurchace("large_pack");
	}
	
	//fish
	public void BuyFish5000()
	{
		AudioSource.PlayClipAtPoint(click,transform.position,audioVul);
		inApp.StartPurchace("fish_5000");
	}
	public void BuyFish20000()
	{
		AudioSource.PlayClipAtPoint(click,transform.position,audioVul);
		inApp.StartPurchace("fish_20000");
	}
	public void BuyFish100000()
	{
		AudioSource.PlayClipAtPoint(click,transform.position,audioVul);
		inApp.StartPurchace("fish_100000");
	}
	public void BuyFish500000()
	{
		AudioSource.PlayClipAtPoint(click,transform.position,audioVul);
		inApp.StartPurchace("fish_500000");
	}
	/// <summary>
	/// idol1 costs 1000 coins for 1 idol, idol5 costs 4000 for 5, idol30 costs 20000 for 30 and
	/// idol200 costs 100000 for 200. When the balance is short, the fish tab is shown instead.
	/// </summary>
	public void idol1(){
		if(PlayerPrefs.GetInt("coin",0) >= 1000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,audioVul);
			// The animation takes the old and new balances before SetInt stores the new one; for
			// example, 2500 coins count down to 1500 while the stored coin value becomes 1500 at
			// once.
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 1000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 1000);
			// The idol count adds up in PlayerPrefs key idol, starting from 0.
			PlayerPrefs.SetInt("idol",PlayerPrefs.GetInt("idol",0) + 1);
		}else{
			FishButton();
		}
	}
	public void idol5(){
		if(PlayerPrefs.GetInt("coin",0) >= 4000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,audioVul);
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 4000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 4000);
			PlayerPrefs.SetInt("idol",PlayerPrefs.GetInt("idol",0) + 5);
		}else{
			FishButton();
		}
	}
	public void idol30(){
		if(PlayerPrefs.GetInt("coin",0) >= 20000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,audioVul);
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 20000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 20000);
			PlayerPrefs.SetInt("idol",PlayerPrefs.GetInt("idol",0) + 30);
		}else{
			FishButton();
		}
	}
	public void idol200(){
		if(PlayerPrefs.GetInt("coin",0) >= 100000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,audioVul);
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 100000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 100000);
			PlayerPrefs.SetInt("idol",PlayerPrefs.GetInt("idol",0) + 200);
		}else{
			FishButton();
		}
	}
	
	//boost
	public void ClownBuy(){
		// Each character can be bought only once; a repeat call returns with no sound and no
		// charge.
		if(PlayerPrefs.GetInt("clownunlock",0) == 1) return;
		
		if(PlayerPrefs.GetInt("coin",0) >= 10000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,audioVul);
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) -10000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 10000);
			// Every character purchase except the robot sets boostbuy to 1.
			PlayerPrefs.SetInt("boostbuy",1);
			PlayerPrefs.SetInt("clownunlock",1);
			pricebacks[0].SetActive(false);
			
			// Checked again after each purchase, so the robot lock hides as soon as the last of
			// the five is bought.
			if(PlayerPrefs.GetInt("flyunlock",0) == 1 && PlayerPrefs.GetInt("strongunlock",0) == 1 && PlayerPrefs.GetInt("pirateunlock",0) == 1 && PlayerPrefs.GetInt("skiunlock",0) == 1 && PlayerPrefs.GetInt("clownunlock",0) == 1)
			{
				robotLock.SetActive(false);
			}
		}else{
			FishButton();
		}
	}
	/// <summary>
	/// Prices: ski 30000, pirate 100000, strong 90000 and fly 70000 coins; these methods read the
	/// volume straight from PlayerPrefs rather than from audioVul.
	/// </summary>
	public void SkiBuy(){
		if(PlayerPrefs.GetInt("skiunlock",0) == 1) return;
		
		if(PlayerPrefs.GetInt("coin",0) >= 30000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,PlayerPrefs.GetFloat("audiovul",1));
			
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 30000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 30000);
			PlayerPrefs.SetInt("boostbuy",1);
			PlayerPrefs.SetInt("skiunlock",1);
			pricebacks[1].SetActive(false);
			
			if(PlayerPrefs.GetInt("flyunlock",0) == 1 && PlayerPrefs.GetInt("strongunlock",0) == 1 && PlayerPrefs.GetInt("pirateunlock",0) == 1 && PlayerPrefs.GetInt("skiunlock",0) == 1 && PlayerPrefs.GetInt("clownunlock",0) == 1)
			{
				robotLock.SetActive(false);
			}
			
		}else{
			FishButton();
		}
	}
	public void PirateBuy(){
		if(PlayerPrefs.GetInt("pirateunlock",0) == 1) return;
		if(PlayerPrefs.GetInt("coin",0) >= 100000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,PlayerPrefs.GetFloat("audiovul",1));
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 100000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 100000);
			PlayerPrefs.SetInt("boostbuy",1);
			PlayerPrefs.SetInt("pirateunlock",1);
			pricebacks[2].SetActive(false);
			
			if(PlayerPrefs.GetInt("flyunlock",0) == 1 && PlayerPrefs.GetInt("strongunlock",0) == 1 && PlayerPrefs.GetInt("pirateunlock",0) == 1 && PlayerPrefs.GetInt("skiunlock",0) == 1 && PlayerPrefs.GetInt("clownunlock",0) == 1)
			{
				robotLock.SetActive(false);
			}
			
		}else{
			FishButton();
		}
	}
	public void StrongBuy(){
		if(PlayerPrefs.GetInt("strongunlock",0) == 1) return;
		if(PlayerPrefs.GetInt("coin",0) >= 90000)
		{
			
			AudioSource.PlayClipAtPoint(buySound,transform.position,PlayerPrefs.GetFloat("audiovul",1));
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 90000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 90000);
			PlayerPrefs.SetInt("boostbuy",1);
			PlayerPrefs.SetInt("strongunlock",1);
			pricebacks[3].SetActive(false);
			
			if(PlayerPrefs.GetInt("flyunlock",0) == 1 && PlayerPrefs.GetInt("strongunlock",0) == 1 && PlayerPrefs.GetInt("pirateunlock",0) == 1 && PlayerPrefs.GetInt("skiunlock",0) == 1 && PlayerPrefs.GetInt("clownunlock",0) == 1)
			{
				robotLock.SetActive(false);
			}
			
		}else{
			FishButton();
		}
	}
	public void FlyBuy(){
		if(PlayerPrefs.GetInt("flyunlock",0) == 1) return;
		if(PlayerPrefs.GetInt("coin",0) >= 70000)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,PlayerPrefs.GetFloat("audiovul",1));
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 70000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 70000);
			PlayerPrefs.SetInt("boostbuy",1);
			PlayerPrefs.SetInt("flyunlock",1);
			pricebacks[4].SetActive(false);
			
			if(PlayerPrefs.GetInt("flyunlock",0) == 1 && PlayerPrefs.GetInt("strongunlock",0) == 1 && PlayerPrefs.GetInt("pirateunlock",0) == 1 && PlayerPrefs.GetInt("skiunlock",0) == 1 && PlayerPrefs.GetInt("clownunlock",0) == 1)
			{
				robotLock.SetActive(false);
			}
			
		}else{
			FishButton();
		}
	}
	public void RobotBuy(){
		if(PlayerPrefs.GetInt("robotunlock",0) == 1) return;
		// The robot needs 1000000 coins and all five other characters. If either part fails, the
		// fish tab opens, even when there are enough coins but a character is missing.
		if(PlayerPrefs.GetInt("coin",0) >= 1000000 && PlayerPrefs.GetInt("flyunlock",0) == 1 && PlayerPrefs.GetInt("strongunlock",0) == 1 && PlayerPrefs.GetInt("pirateunlock",0) == 1 && PlayerPrefs.GetInt("skiunlock",0) == 1 && PlayerPrefs.GetInt("clownunlock",0) == 1)
		{
			AudioSource.PlayClipAtPoint(buySound,transform.position,PlayerPrefs.GetFloat("audiovul",1));
			StartCoroutine(updateCoins(PlayerPrefs.GetInt("coin",0) , PlayerPrefs.GetInt("coin",0) - 1000000));
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0) - 1000000);
			PlayerPrefs.SetInt("robotunlock",1);
			pricebacks[5].SetActive(false);
			robotLock.SetActive(false);
		}else{
			FishButton();
		}
	}

	//tab buttons
	public void BoostButton(){
		// After any tab method, exactly one of the four panels is active.
		AudioSource.PlayClipAtPoint(click,transform.position,PlayerPrefs.GetFloat("audiovul",1));
		boostPanel.SetActive(true);
		fishPanel.SetActive(false);
		itemPanel.SetActive(false);
		packagePanel.SetActive(false);
		DisableStarterPack();
	}
	
	/// <summary>
	/// Unlike the other tabs, this one does not call DisableStarterPack.
	/// </summary>
	public void PackageButton(){
		AudioSource.PlayClipAtPoint(click,transform.position,PlayerPrefs.GetFloat("audiovul",1));
		packagePanel.SetActive(true);
		boostPanel.SetActive(false);
		fishPanel.SetActive(false);
		itemPanel.SetActive(false);
	}
	
	public void FishButton(){
		AudioSource.PlayClipAtPoint(click,transform.position,PlayerPrefs.GetFloat("audiovul",1));
		boostPanel.SetActive(false);
		fishPanel.SetActive(true);
		itemPanel.SetActive(false);
		packagePanel.SetActive(false);
		DisableStarterPack();
	}
	
	public void itemButton(){
		AudioSource.PlayClipAtPoint(click,transform.position,PlayerPrefs.GetFloat("audiovul",1));
		boostPanel.SetActive(false);
		fishPanel.SetActive(false);
		itemPanel.SetActive(true);
		packagePanel.SetActive(false);
		DisableStarterPack();
	}

	//close store
	public void back(){
		// Only plays the click; the close itself happens in AfterClose.
		AudioSource.PlayClipAtPoint(click,transform.position,PlayerPrefs.GetFloat("audiovul",1));
	}
	public void AfterClose(){
		mainCanvas.SetActive(true);
		MmenuScript.windowOpen = false;
		gameObject.SetActive(false);
	}
	
	void Update () {
		//close the store with the androis back button
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape is the Android back key; it runs the same three steps as AfterClose.
			mainCanvas.SetActive(true);
			MmenuScript.windowOpen = false;
			gameObject.SetActive(false);
		}
	}
	
	//animation text 
	public IEnumerator updateCoins(float coinNow , float coinAfter){
		// The counter moves by the full distance each second, so any change takes about one
		// second; for example, a 1000-coin drop moves 1000 per second.
		float dis = Mathf.Abs(coinAfter - coinNow);
		
		// When coinAfter equals coinNow, neither loop runs and the total is set straight away.
		if(coinAfter < coinNow){
			while(coinAfter < coinNow){
				coinNow -= Time.deltaTime* dis;
				moneyTxt.text = coinNow.ToString("#,#");
				yield return null;
			}
		}else{
			while(coinAfter > coinNow){
				coinNow += Time.deltaTime* dis;
				moneyTxt.text = coinNow.ToString("#,#");
				yield return null;
			}
		}
		
		//last change: the loop's last step passes the total, so the total itself is shown
		moneyTxt.text = coinAfter.ToString("#,#");
	}
}
