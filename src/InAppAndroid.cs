/*
 * Sells gem packs, a gem doubler and ad removal through the billing plugin's events, and caches
 * the store's price strings for the UI. OnEnable subscribes three handlers and OnDisable removes
 * them. Start initialises billing and queries the inventory. The answer restores owned items and
 * fills the prices, which stay empty until it arrives. Each purchase sets purchasing and refreshes
 * the reset and options panels before the request. PurchaseResponse or PurchaseFailed clears the
 * flag and refreshes them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppAndroid : InApp {

	#region declarations

	public const string googlePlayKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	private string smallGemPrice = string.Empty;
	private string medGemPrice = string.Empty;
	private string largeGemPrice = string.Empty;
	private string hugeGemPrice = string.Empty;
	private string doubleGemPrice = string.Empty;
	#endregion

	#region unity methods
	void OnEnable()
	{
		// The handlers are added and removed as a pair, so re-enabling the object does not
		// subscribe them twice.
		GoogleBillingManager.queryInventorySucceededEvent += InventoryResponse;
		GoogleBillingManager.purchaseSucceededEvent += PurchaseResponse;
		GoogleBillingManager.purchaseFailedEvent += PurchaseFailed;
	}

	void OnDisable()
	{
		GoogleBillingManager.queryInventorySucceededEvent -= InventoryResponse;
		GoogleBillingManager.purchaseSucceededEvent -= PurchaseResponse;
		GoogleBillingManager.purchaseFailedEvent -= PurchaseFailed;
	}

	// Use this for initialization
	void Start () 
	{
		GoogleBilling.init(googlePlayKey);
		SetGemPackagePrice();
	}
	#endregion

	#region public methods

	public void SetGemPackagePrice()
	{
		// The ad removal ID is queried as well, so an owned removal comes back in the purchases
		// list. No price is stored for it.
		string[] skus = new string[] { gemsSmallID, gemsMedID, gemsLargeID, gemsHugeID, gemsDoubleID, turnOffAdsID };
		GoogleBilling.queryInventory(skus);
	}

	public string GetGemPackagePrice(GemPackage gems)
	{
		string returnValue = string.Empty;
		// A package outside these four cases returns the empty string.
		switch (gems)
		{
		case GemPackage.GemsSmall:
			returnValue = smallGemPrice;
			break;
		case GemPackage.GemsMed:
			returnValue = medGemPrice;
			break;
		case GemPackage.GemsLarge:
			returnValue = largeGemPrice;
			break;
		case GemPackage.GemsHuge:
			returnValue = hugeGemPrice;
			break;
		}
		return returnValue;
	}

	public string GetGemDoublerPrice()
	{
		return doubleGemPrice;
	}

	// Owned items come back with the prices: the Golden Crown and the doubler are restored here.
	void InventoryResponse(List<GoogleBillingPurchase> purchases, List<GoogleBillingProduct> products)
	{
		// Both owned items are re-applied on every inventory answer, not just the first one.
		for (int i = 0; i < purchases.Count; i++)
		{
			if (purchases[i].productId == turnOffAdsID)
				GetGameManager().RemoveAds();
			if (purchases[i].productId == gemsDoubleID)
				GetGameManager().DoubleGems();
		}

		for (int i = 0; i < products.Count; i++)
		{
			if (products[i].productId == gemsSmallID)
				smallGemPrice = products[i].price;
			if (products[i].productId == gemsMedID)
				medGemPrice = products[i].price;
			if (products[i].productId == gemsLargeID)
				largeGemPrice = products[i].price;
			if (products[i].productId == gemsHugeID)
				hugeGemPrice = products[i].price;
			if (products[i].productId == gemsDoubleID)
				doubleGemPrice = products[i].price;
		}
		// The gem cost labels refresh only after all the prices above have been stored.
		GetUIManager().resetUI.UpdateGemCost();
	}

	public void PurchaseGems(GemPackage gems)
	{
		// purchasing stays true until PurchaseResponse or PurchaseFailed clears it.
		purchasing = true;
		UpdatePanels();
		string purchasedID = string.Empty;
		switch (gems)
		{
		case GemPackage.GemsSmall:
			purchasedID = gemsSmallID;
			break;
		case GemPackage.GemsMed:
			purchasedID = gemsMedID;
			break;
		case GemPackage.GemsLarge:
			purchasedID = gemsLargeID;
			break;
		case GemPackage.GemsHuge:
			purchasedID = gemsHugeID;
			break;
		}
		GoogleBilling.purchaseProduct(purchasedID);
	}

	public void PurchaseRemoveAds()
	{
		purchasing = true;
		UpdatePanels();
		GoogleBilling.purchaseProduct(turnOffAdsID);
	}

	public void PurchaseGemDoubler()
	{
		purchasing = true;
		UpdatePanels();
		GoogleBilling.purchaseProduct(gemsDoubleID);
	}

	// Gem packs are consumed so they can be bought again; the Golden Crown and the doubler stay owned.
	void PurchaseResponse(GoogleBillingPurchase purchase)
	{
		// Each pack adds a fixed amount to the current count: 6, 15, 40 or 125 gems.
		if (purchase.productId == gemsSmallID)
			GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 6);
		if (purchase.productId == gemsMedID)
			GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 15);
		if (purchase.productId == gemsLargeID)
			GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 40);
		if (purchase.productId == gemsHugeID)
			GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 125);
		if (purchase.productId == gemsDoubleID)
			GetGameManager().DoubleGems();
		if (purchase.productId == turnOffAdsID)
			GetGameManager().RemoveAds();

		// Every product ID other than the doubler and ad removal is consumed, including one that
		// matched none of the checks above.
		if (purchase.productId != gemsDoubleID && purchase.productId != turnOffAdsID)
			GoogleBilling.consumeProduct(purchase.productId);

		purchasing = false;
		UpdatePanels();
	}

	void PurchaseFailed(string error)
	{
		purchasing = false;
		UpdatePanels();
	}

	void UpdatePanels()
	{
		GetUIManager().resetUI.UpdatePanel();
		GetUIManager().optionsUI.UpdatePanel();
	}
	#endregion
}
