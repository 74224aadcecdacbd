/*
 * Sells fish-currency products through OpenIAB on the Google store and grants them only after the
 * store confirms consumption. Start maps every SKU, subscribes the handlers and initialises the
 * store. A purchase success triggers a consume, and a consume success sends a revenue event to
 * AppsFlyer and then calls AddProduct, which writes coins and pack rewards to PlayerPrefs. A
 * restore queries the inventory and consumes every held purchase, so restored items follow the
 * same consume path. _inventory, from the latest successful query, supplies the price and currency
 * used in the report.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppManager : MonoBehaviour {

	private const string SMALL_PACK = "small_pack";
	private const string MEDIUM_PACK = "medium_pack";
	private const string LARGE_PACK = "large_pack";
	private const string FISH_5000 = "fish_5000";
	private const string FISH_20000 = "fish_20000";
	private const string FISH_100000 = "fish_100000";
	private const string FISH_500000 = "fish_500000";
	
	OnePF.Inventory _inventory;	
	bool restoring;
	string Small_Pack_price;		
	public string googlePublicKey;
	/// <summary>
	/// Fish granted per SKU. The keys are also the SKU list a restore asks for, and AddProduct and
	/// the consume handler index this table directly, so every SKU they receive must be a key.
	/// </summary>
	static Dictionary<string, int> quantityOfFishBySku = new Dictionary<string, int>
	{
		{ SMALL_PACK, 10000 }, 
		{ MEDIUM_PACK, 20000 },
		{ LARGE_PACK, 50000 },
		{ FISH_5000, 5000 },
		{ FISH_20000, 20000 },
		{ FISH_100000, 100000 },
		{ FISH_500000, 500000 },
	};

	void Start ()
    {
		// Keeps this object, and with it the subscribed handlers, alive across scene loads so
		// store callbacks arriving after a scene change still land here.
		DontDestroyOnLoad (this.gameObject);
		// App SKU and store SKU use the same name for the Google store.
		OnePF.OpenIAB.mapSku(SMALL_PACK, OnePF.OpenIAB_Android.STORE_GOOGLE, SMALL_PACK);
		OnePF.OpenIAB.mapSku(MEDIUM_PACK, OnePF.OpenIAB_Android.STORE_GOOGLE, MEDIUM_PACK);
		OnePF.OpenIAB.mapSku(LARGE_PACK, OnePF.OpenIAB_Android.STORE_GOOGLE, LARGE_PACK);
		
		OnePF.OpenIAB.mapSku(FISH_5000, OnePF.OpenIAB_Android.STORE_GOOGLE, FISH_5000);
		OnePF.OpenIAB.mapSku(FISH_20000, OnePF.OpenIAB_Android.STORE_GOOGLE, FISH_20000);
		OnePF.OpenIAB.mapSku(FISH_100000, OnePF.OpenIAB_Android.STORE_GOOGLE, FISH_100000);
		OnePF.OpenIAB.mapSku(FISH_500000, OnePF.OpenIAB_Android.STORE_GOOGLE, FISH_500000);
		
		// Attach the event manager to the same game object as OpenIAB.
		gameObject.AddComponent<OpenIABEventManager>();
		// Subscribe to events that you are interested in.
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		// With checkInventory off, _inventory is filled only by the explicit queryInventory calls
		// in this class; the inspector's googlePublicKey is handed over as the Google store key.
		var options = new OnePF.Options {
			checkInventoryTimeoutMs = 20000,
			discoveryTimeoutMs = 10000,
			checkInventory = false,
			verifyMode = OnePF.OptionsVerifyMode.VERIFY_ONLY_KNOWN,
			storeKeys = new Dictionary<string, string> {
				{ OnePF.OpenIAB_Android.STORE_GOOGLE, googlePublicKey },	
			},
			storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT
		};
		
		OnePF.OpenIAB.init(options);
	}
	/// <summary>
	/// The inventory query stores the product's details in _inventory, which the consume handler
	/// later reads for price and currency; restoring stays false, so this query consumes nothing.
	/// </summary>
	public void StartPurchace(string product){
		OnePF.OpenIAB.purchaseProduct (product,string.Empty);
		OnePF.OpenIAB.queryInventory (new string[]{ product});
	}
	/// <summary>
	/// Asks the store for the inventory; each purchase it still holds is consumed, and the consume
	/// handler grants it.
	/// </summary>
	public void restoreButton ()
    {
		restoring = true;
		OnePF.OpenIAB.queryInventory (new List<string> (quantityOfFishBySku.Keys).ToArray ());
	}
	/// <summary>
	/// Adds the SKU's fish to "coin" (FISH_20000 with 1000 saved gives 21000). Pack SKUs also set
	/// the pack flags, add 5, 10 or 40 idols and unlock extras, with pirateunlock for LARGE_PACK
	/// only. Fish-only SKUs match no case.
	/// </summary>
	void AddProduct(string sku)
    {
		Debug.Log("recive product: " + sku);
		StoreCanvas sc = FindObjectOfType<StoreCanvas>();
		// The animation reads the old total, so it must start before the new total is written on
		// the next line. With the store closed (a restore from the menu) only the saved values change.
		if(sc) sc.StartCoroutine (sc.updateCoins (PlayerPrefs.GetInt ("coin", 0), PlayerPrefs.GetInt ("coin", 0) + quantityOfFishBySku [sku]));
		PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + quantityOfFishBySku[sku]);
		switch (sku)
        {
			case SMALL_PACK:
				    PlayerPrefs.SetInt("pack", 1);
				    PlayerPrefs.SetInt("idol", PlayerPrefs.GetInt("idol", 0) + 5);
				    PlayerPrefs.SetInt("boostbuy", 1);
				    PlayerPrefs.SetInt("clownunlock", 1);
				    // Store UI calls are skipped when no StoreCanvas exists.
				    if(sc) sc.FishButton();
				    if(sc) sc.DisableStarterPack();
				break;
			case MEDIUM_PACK:
				    PlayerPrefs.SetInt("pack", 1);
				    PlayerPrefs.SetInt("idol", PlayerPrefs.GetInt("idol", 0) + 10);
				    PlayerPrefs.SetInt("boostbuy", 1);
				    PlayerPrefs.SetInt("clownunlock", 1);
				    if(sc) sc.FishButton();
				    if(sc) sc.DisableStarterPack();
				break;
			case LARGE_PACK:
				    PlayerPrefs.SetInt("pack", 1);
				    PlayerPrefs.SetInt("idol", PlayerPrefs.GetInt("idol", 0) + 40);
				    PlayerPrefs.SetInt("boostbuy", 1);
				    PlayerPrefs.SetInt("clownunlock", 1);
				    PlayerPrefs.SetInt("pirateunlock", 1);

				    if(sc) sc.FishButton();
				    if(sc) sc.DisableStarterPack();
				break;

		}

	}

	
	// Update is called once per frame
	void Update ()
    {
	}

	#region Billing Event Handlers
	
	
	void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");
	}
	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	void queryInventorySucceededEvent(OnePF.Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		// A null inventory is ignored and leaves restoring set for the next successful query.
		if(inventory != null){
			_inventory = inventory;
			if(restoring){
				// Cleared before consuming so later queries from StartPurchace do not consume
				// again.
				restoring = false;
				foreach(OnePF.Purchase purchase in inventory.GetAllPurchases())
					OnePF.OpenIAB.consumeProduct(purchase);
			}
		}
	}
	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
	}
	void purchaseSucceededEvent(OnePF.Purchase purchase) {
		Debug.Log("purchaseSucceededEvent: " + purchase);
		// Consuming right away lets the same product be bought again; coins are granted only when
		// the consume succeeds.
		OnePF.OpenIAB.consumeProduct(purchase);
	}
	void purchaseFailedEvent(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}
	void consumePurchaseSucceededEvent(OnePF.Purchase purchase){
		
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		Dictionary<string,string> afParams= new Dictionary<string, string>();
		
		// Needs _inventory to hold this SKU's details from an earlier query, either from
		// StartPurchace or from a restore.
		afParams.Add("af_currency" , _inventory.GetSkuDetails(purchase.Sku).CurrencyCode);
		afParams.Add("af_revenue" , _inventory.GetSkuDetails(purchase.Sku).Price);
		afParams.Add("af_quantity" , quantityOfFishBySku[purchase.Sku].ToString());	
		AppsFlyer.trackRichEvent("af_purchase",afParams);
		// The analytics event is sent before the reward is written.
		AddProduct(purchase.Sku);
	}
	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
	
	
	#endregion
}
