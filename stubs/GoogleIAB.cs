// Stand-in for the Google Play in-app billing plugin (GoogleIAB, GoogleIABManager), not the store.
// It answers unpaid: nothing is owned, a consume of what isn't owned fails, a purchase fails. Only a
// test's own call may set paysForPurchases; then a purchase succeeds and the product is owned until
// consumed. Answers come a frame later from the GoogleIABManager object, as the store's callbacks would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase {
	public string productId, purchaseToken;
}

public class GoogleSkuInfo {
	public string productId, title, description, price;
}

public static class GoogleIAB {
	/// <summary>False: the store refuses every purchase. Only a test's own call sets it.</summary>
	public static bool paysForPurchases;

	public static void enableLogging(bool enable) { }
	public static void init(string publicKey) { }
	public static void queryInventory(string[] skus) { GoogleIABManager.Answer("query", skus); }
	public static void purchaseProduct(string sku) { GoogleIABManager.Answer("purchase", sku); }
	public static void consumeProduct(string sku) { GoogleIABManager.Answer("consume", sku); }
}

public class GoogleIABManager : MonoBehaviour {
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent, consumePurchaseFailedEvent;
	static GoogleIABManager instance;
	static Queue<Action> answers = new Queue<Action>();
	static HashSet<string> owned = new HashSet<string>();

	internal static void Answer(string call, params string[] skus) {
		if (instance == null) {
			var o = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(o);
			instance = o.AddComponent<GoogleIABManager>();
		}
		answers.Enqueue(() => {
			var sku = skus[0];
			if (call == "query") {
				if (queryInventorySucceededEvent != null)
					queryInventorySucceededEvent(new List<GooglePurchase>(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
			} else if (call == "consume") {
				if (owned.Remove(sku)) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(new GooglePurchase { productId = sku }); }
				else if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(sku + " is not owned");
			} else if (GoogleIAB.paysForPurchases) {
				owned.Add(sku);
				if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku, purchaseToken = Guid.NewGuid().ToString() });
			} else {
				Debug.Log("Google Play refuses to sell " + sku);
				if (purchaseFailedEvent != null) purchaseFailedEvent("purchase of " + sku + " refused");
			}
		});
	}

	void Update() {
		while (answers.Count > 0) answers.Dequeue()();
	}

	internal static void Reset() {
		queryInventorySucceededEvent = null;
		purchaseSucceededEvent = consumePurchaseSucceededEvent = null;
		purchaseFailedEvent = consumePurchaseFailedEvent = null;
		instance = null;
		answers.Clear();
		owned.Clear();
		GoogleIAB.paysForPurchases = false;
	}
}
