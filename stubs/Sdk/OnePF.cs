// Stand-in for the OpenIAB billing SDK (namespace OnePF, and OpenIABEventManager) and its JSON
// class. Billing is not rebuilt: the store answers on later frames, through OpenIABEventManager's
// static events, and it answers unpaid: a purchase fails and the inventory holds nothing owned.
// Only a test's own call (the internal TestPay and TestHold) can make a purchase paid.
// JSON parsing and writing are handed to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }
    public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Purchase
    {
        public string Sku { get; internal set; }
        public override string ToString() { return "Purchase(" + Sku + ")"; }
    }

    public class SkuDetails
    {
        public string Price { get; internal set; }
        public string CurrencyCode { get; internal set; }
    }

    public class Inventory
    {
        internal readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
        internal readonly List<Purchase> purchases = new List<Purchase>();

        public SkuDetails GetSkuDetails(string sku) { return details.TryGetValue(sku, out SkuDetails d) ? d : null; }
        public List<Purchase> GetAllPurchases() { return new List<Purchase>(purchases); }
        public override string ToString() { return "Inventory(" + details.Count + " SKUs, " + purchases.Count + " owned)"; }
    }

    public static class OpenIAB
    {
        static HashSet<string> paidSkus = new HashSet<string>();
        static Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
        static List<Purchase> owned = new List<Purchase>();

        /// <summary>
        /// Nothing is kept, so store SKUs play no part here and purchases and inventory go by the
        /// game's own SKU names; OpenIAB sends the mapped store SKU to the store.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku) { Debug.Log("OpenIAB: mapSku " + sku + " -> " + storeName + ":" + storeSku); }

        /// <summary>
        /// The options are ignored and every init reports billing supported; OpenIAB raises
        /// billingNotSupportedEvent when no store can be set up.
        /// </summary>
        public static void init(Options options)
        {
            Debug.Log("OpenIAB: init");
            OpenIABEventManager.Answer(() => OpenIABEventManager.billingSupportedEvent?.Invoke());
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            Debug.Log("OpenIAB: purchaseProduct " + sku);
            OpenIABEventManager.Answer(() =>
            {
                if (!paidSkus.Remove(sku))
                {
                    OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "Purchase of " + sku + " not paid");
                    return;
                }
                Purchase purchase = new Purchase { Sku = sku };
                owned.Add(purchase);
                OpenIABEventManager.purchaseSucceededEvent?.Invoke(purchase);
            });
        }

        public static void queryInventory(string[] skus)
        {
            Debug.Log("OpenIAB: queryInventory " + string.Join(",", skus));
            OpenIABEventManager.Answer(() =>
            {
                Inventory inventory = new Inventory();
                foreach (string sku in skus)
                    if (details.TryGetValue(sku, out SkuDetails d)) inventory.details[sku] = d;
                foreach (Purchase p in owned)
                    if (Array.IndexOf(skus, p.Sku) >= 0) inventory.purchases.Add(p);
                OpenIABEventManager.queryInventorySucceededEvent?.Invoke(inventory);
            });
        }

        /// <summary>A purchase is consumed once; a second consume is refused.</summary>
        public static void consumeProduct(Purchase purchase)
        {
            Debug.Log("OpenIAB: consumeProduct " + purchase.Sku);
            OpenIABEventManager.Answer(() =>
            {
                if (owned.Remove(purchase)) OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
                else OpenIABEventManager.consumePurchaseFailedEvent?.Invoke("Purchase " + purchase.Sku + " is not owned");
            });
        }

        /// <summary>For a test only: the next purchase of the SKU is paid, at that price.</summary>
        internal static void TestPay(string sku, string price, string currencyCode)
        {
            details[sku] = new SkuDetails { Price = price, CurrencyCode = currencyCode };
            paidSkus.Add(sku);
        }

        /// <summary>For a test only: a paid purchase of the SKU is held, not yet consumed.</summary>
        internal static void TestHold(string sku, string price, string currencyCode)
        {
            details[sku] = new SkuDetails { Price = price, CurrencyCode = currencyCode };
            owned.Add(new Purchase { Sku = sku });
        }
    }

    /// <summary>The config and missions document: a JSON object.</summary>
    public class JSON
    {
        JsonObject node = new JsonObject();

        public JSON() { }
        public JSON(string text) { serialized = text; }
        JSON(JsonObject node) { this.node = node; }

        /// <summary>The object as text ("{}" when empty); setting it parses the text.</summary>
        public string serialized
        {
            get { return node.ToJsonString(); }
            set { node = JsonNode.Parse(value) as JsonObject ?? new JsonObject(); }
        }

        public JSON ToJSON(string key) { return node[key] is JsonObject o ? new JSON(o) : null; }

        public int ToInt(string key)
        {
            JsonNode v = node[key];
            if (v == null) return 0;
            if (v.GetValueKind() == JsonValueKind.String) return int.Parse(v.GetValue<string>());
            return (int)v.GetValue<double>();
        }

        public bool ToBoolean(string key)
        {
            JsonNode v = node[key];
            if (v == null) return false;
            switch (v.GetValueKind())
            {
                case JsonValueKind.True: return true;
                case JsonValueKind.Number: return v.GetValue<double>() != 0;
                case JsonValueKind.String: return v.GetValue<string>() == "true" || v.GetValue<string>() == "1";
                default: return false;
            }
        }

        public string ToString(string key)
        {
            JsonNode v = node[key];
            if (v == null) return null;
            return v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
        }

        public T[] ToArray<T>(string key)
        {
            List<T> items = new List<T>();
            if (node[key] is JsonArray array)
                foreach (JsonNode item in array)
                    items.Add(typeof(T) == typeof(JSON) ? (T)(object)new JSON(item as JsonObject ?? new JsonObject()) : item.Deserialize<T>());
            return items.ToArray();
        }

        public override string ToString() { return serialized; }
    }
}

/// <summary>Stand-in for OpenIAB's event manager: it names its object, keeps it across loads and
/// raises the store's answers on frames after the call that asked.</summary>
public class OpenIABEventManager : MonoBehaviour
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static Action<string> queryInventoryFailedEvent;
    public static Action<OnePF.Purchase> purchaseSucceededEvent;
    public static Action<int, string> purchaseFailedEvent;
    public static Action<OnePF.Purchase> consumePurchaseSucceededEvent;
    public static Action<string> consumePurchaseFailedEvent;

    static List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();

    internal static void Answer(Action answer) { answers.Add(new KeyValuePair<int, Action>(Time.frameCount, answer)); }

    void Awake()
    {
        gameObject.name = "OpenIABEventManager";
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        foreach (KeyValuePair<int, Action> answer in answers.ToArray())
            if (answer.Key < Time.frameCount)
            {
                answers.Remove(answer);
                answer.Value();
            }
    }
}
