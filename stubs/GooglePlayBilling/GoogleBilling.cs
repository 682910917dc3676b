// Stand-in for the Google Play billing plug-in: an unpaid store. Every purchase fails, nothing is owned, and an
// inventory query answers with a price for each sku asked; answers come through GoogleBillingManager's events
// on a later frame, as the store answers asynchronously.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GoogleBillingProduct
{
	public string productId;
	public string price;
}

public class GoogleBillingPurchase
{
	public string productId;
}

public static class GoogleBilling
{
	public static void init(string publicKey) { Engine.Write("Billing: connected to Google Play"); }

	public static void queryInventory(string[] skus)
	{
		List<GoogleBillingProduct> products = new List<GoogleBillingProduct>();
		for (int i = 0; i < skus.Length; i++)
			products.Add(new GoogleBillingProduct { productId = skus[i], price = "$" + (i + 0.99m).ToString("0.00", CultureInfo.InvariantCulture) });
		GoogleBillingManager.Later(() => {
			Engine.Write("Billing: " + products.Count + " prices, nothing owned");
			GoogleBillingManager.InventoryQueried(new List<GoogleBillingPurchase>(), products);
		});
	}

	public static void purchaseProduct(string sku)
	{
		Engine.Write("Billing: purchase of " + sku + " started");
		GoogleBillingManager.Later(() => {
			Engine.Write("Billing: purchase of " + sku + " failed: payment declined");
			GoogleBillingManager.PurchaseFailed("payment declined");
		});
	}

	public static void consumeProduct(string sku) { Engine.Write("Billing: " + sku + " is not owned; nothing consumed"); }
}

// Raises the store's answers. Its hidden object answers what was asked before its last LateUpdate, so every
// answer arrives on a frame after the request.
public class GoogleBillingManager : MonoBehaviour
{
	public static event Action<List<GoogleBillingPurchase>, List<GoogleBillingProduct>> queryInventorySucceededEvent;
	public static event Action<GoogleBillingPurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	static GoogleBillingManager instance;
	readonly List<Action> asked = new List<Action>();
	readonly List<Action> due = new List<Action>();

	internal static void Later(Action answer)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("GoogleBillingManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GoogleBillingManager>();
		}
		instance.asked.Add(answer);
	}

	void Update()
	{
		List<Action> answers = new List<Action>(due);
		due.Clear();
		foreach (Action answer in answers) answer();
	}

	void LateUpdate()
	{
		due.AddRange(asked);
		asked.Clear();
	}

	internal static void InventoryQueried(List<GoogleBillingPurchase> purchases, List<GoogleBillingProduct> products) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, products); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }

	internal static void Reset()
	{
		instance = null;
		queryInventorySucceededEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
	}
}
