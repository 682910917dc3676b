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
		Engine.Later(() => {
			Engine.Write("Billing: " + products.Count + " prices, nothing owned");
			GoogleBillingManager.InventoryQueried(new List<GoogleBillingPurchase>(), products);
		});
	}

	public static void purchaseProduct(string sku)
	{
		Engine.Write("Billing: purchase of " + sku + " started");
		Engine.Later(() => {
			Engine.Write("Billing: purchase of " + sku + " failed: payment declined");
			GoogleBillingManager.PurchaseFailed("payment declined");
		});
	}

	public static void consumeProduct(string sku) { Engine.Write("Billing: " + sku + " is not owned; nothing consumed"); }
}

// Raises the store's answers, each on the frame after its request.
public static class GoogleBillingManager
{
	public static event Action<List<GoogleBillingPurchase>, List<GoogleBillingProduct>> queryInventorySucceededEvent;
	public static event Action<GoogleBillingPurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void InventoryQueried(List<GoogleBillingPurchase> purchases, List<GoogleBillingProduct> products) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, products); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }

	internal static void Reset()
	{
		queryInventorySucceededEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
	}
}
