/*
 * Connects the game to the Amazon in-app purchase service. Start registers the listeners, asks for
 * prices of all six SKUs and requests the full receipt history. Replies arrive asynchronously:
 * ProductResponse caches the price strings, PurchaseUpdate reapplies owned unlocks, and
 * PurchaseResponse grants gems or unlocks and reports fulfillment. The purchase methods raise the
 * purchasing flag and refresh the panels before sending a request, and PurchaseResponse lowers it
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using com.amazon.device.iap.cpt;

public class InAppAmazon : GameMaster {

	#region declarations
	
	public const string turnOffAdsID = "com.dravatro.moregoldnow.goldencrown";
	public const string gemsSmallID = "com.dravatro.moregoldnow.smallgems";
	public const string gemsMedID = "com.dravatro.moregoldnow.mediumgems";
	public const string gemsLargeID = "com.dravatro.moregoldnow.largegems";
	public const string gemsHugeID = "com.dravatro.moregoldnow.hugegems";
	public const string gemsDoubleID = "com.dravatro.moregoldnow.doublegems";

	private string smallGemPrice = string.Empty;
	private string medGemPrice = string.Empty;
	private string largeGemPrice = string.Empty;
	private string hugeGemPrice = string.Empty;
	private string doubleGemPrice = string.Empty;
	private IAmazonIapV2 iapService;
	/// <summary>
	/// Set true when a purchase request is sent and false once its response arrives, with the
	/// panels refreshed at both points.
	/// </summary>
	public bool purchasing = false;
	#endregion
	
	#region unity methods
	// Use this for initialization
	void Start () 
	{
		iapService = AmazonIapV2Impl.Instance;
		iapService.AddPurchaseResponseListener(PurchaseResponse);
		iapService.AddGetProductDataResponseListener(ProductResponse);
		SetGemPackagePrice();

		// Reset = true asks the store to replay every past receipt from the start, so
		// PurchaseUpdate can reapply ad removal and gem doubling on each launch.
		ResetInput resetinput = new ResetInput();
		resetinput.Reset = true;
		RequestOutput resetrequestoutput = iapService.GetPurchaseUpdates(resetinput);
		iapService.AddGetPurchaseUpdatesResponseListener(PurchaseUpdate);	
	}

	private void PurchaseUpdate(GetPurchaseUpdatesResponse args)
	{
		// Only the two one-time unlocks are acted on; gem pack receipts are skipped because their
		// gems were already added in PurchaseResponse.
		for(int i = 0; i < args.Receipts.Count; i++)
		{
			if (args.Receipts[i].Sku == turnOffAdsID)
				GetGameManager ().RemoveAds ();
			if (args.Receipts[i].Sku == gemsDoubleID)
				GetGameManager().DoubleGems();
		}
	}
	#endregion
	
	#region public methods
	
	/// <summary>
	/// The reply comes later in ProductResponse, which fills the price fields from it.
	/// </summary>
	public void SetGemPackagePrice()
	{
		string singlePrice = string.Empty;
		
		SkusInput si = new SkusInput();
		List<string> list = new List<string>();
		list.Add(gemsSmallID); list.Add(gemsMedID); list.Add(gemsLargeID);
		list.Add(gemsHugeID); list.Add(gemsDoubleID);
		list.Add(turnOffAdsID);
		si.Skus = list;
		RequestOutput ro = iapService.GetProductData(si);		

	}
	
	/// <summary>
	/// Price strings stay empty until ProductResponse has run, and any package outside the four
	/// cases also yields an empty string.
	/// </summary>
	public string GetGemPackagePrice(GemPackage gems)
	{		
		string returnValue = string.Empty;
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

	void ProductResponse(GetProductDataResponse args)
	{
		
		//RequestId - The request ID for this call. The same request ID is provided on the corresponding product data response.
		string requestId = args.RequestId;
		//ProductDataMap - Data about each requested in-app item, as well as those that the requesting app indicates are already owned. 
		//Contains a HashMap of Strings(SKU) keys and ProductData values for each requested item sku.
		Dictionary<string, ProductData> productDataMap = args.ProductDataMap;
		//UnavailableSkus - A collection of SKUs that are not available from the App/Game Store.
		List<string> unavailableSkus = args.UnavailableSkus;
		
		string status = args.Status;		
		smallGemPrice = productDataMap[gemsSmallID].Price;
		medGemPrice = productDataMap[gemsMedID].Price;
		largeGemPrice = productDataMap[gemsLargeID].Price;
		hugeGemPrice = productDataMap[gemsHugeID].Price;
		doubleGemPrice = productDataMap [gemsDoubleID].Price;
		// Lets the reset screen show the gem costs now that prices are known.
		GetUIManager ().resetUI.UpdateGemCost ();
	}
	
	public void PurchaseGems(GemPackage gems)
	{		
		SkuInput i = new SkuInput();
		purchasing = true;
		UpdatePanels ();
		string purchasedID = string.Empty;
		// A package outside the four cases leaves the SKU empty.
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
		i.Sku = purchasedID;
		RequestOutput requestOutput = iapService.Purchase(i);

	}
	
	public void PurchaseRemoveAds()
	{
		purchasing = true;
		UpdatePanels ();
		SkuInput i = new SkuInput();		
		i.Sku = turnOffAdsID;
		RequestOutput requestOutput = iapService.Purchase(i);
	}
	
	public void PurchaseGemDoubler()
	{
		purchasing = true;
		UpdatePanels ();
		SkuInput i = new SkuInput();
		i.Sku = gemsDoubleID;
		RequestOutput requestOutput = iapService.Purchase(i);
	}
	
	void PurchaseResponse(PurchaseResponse args)
	{	
		// Gem packs add a fixed count: small 6, medium 15, large 40, huge 125, so 10 gems plus a
		// large pack gives 50. Fulfillment is then reported so the store records the receipt as
		// handled.
		if (args.Status == "SUCCESSFUL")
		{
			if (args.PurchaseReceipt.Sku == gemsSmallID)
				GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 6);
			if (args.PurchaseReceipt.Sku == gemsMedID)
				GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 15);
			if (args.PurchaseReceipt.Sku == gemsLargeID)
				GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 40);
			if (args.PurchaseReceipt.Sku == gemsHugeID)
				GetGameManager().SetGemCount(GetGameManager().GetGemCount() + 125);
			if (args.PurchaseReceipt.Sku == gemsDoubleID)
				GetGameManager().DoubleGems ();
			if(args.PurchaseReceipt.Sku == turnOffAdsID)
				GetGameManager().RemoveAds();

			NotifyFulfillmentInput input = new NotifyFulfillmentInput();
			input.ReceiptId = args.PurchaseReceipt.ReceiptId;
			input.FulfillmentResult = "FULFILLED";
			iapService.NotifyFulfillment(input);

		}
		else if(args.Status == "ALREADY_PURCHASED")
		{
			if (args.PurchaseReceipt.Sku == gemsDoubleID)
				GetGameManager().DoubleGems ();
			if(args.PurchaseReceipt.Sku == turnOffAdsID)
				GetGameManager().RemoveAds();

			NotifyFulfillmentInput input = new NotifyFulfillmentInput();
			input.ReceiptId = args.PurchaseReceipt.ReceiptId;
			input.FulfillmentResult = "FULFILLED";
			iapService.NotifyFulfillment(input);
		}
		// Runs for every status, including failures, so the purchasing flag is cleared after any
		// response.
		purchasing = false;
		UpdatePanels ();
	}

	void UpdatePanels()
	{
		GetUIManager ().resetUI.UpdatePanel ();
		GetUIManager ().optionsUI.UpdatePanel ();
	}
	#endregion
}
