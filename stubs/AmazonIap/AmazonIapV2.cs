// Stand-in for Amazon's in-app purchasing plug-in (com.amazon.device.iap.cpt): an unpaid store. Every purchase
// fails, nothing is owned, and product data answers with a price for each sku asked; answers reach the
// listeners on a later frame, as the SDK answers asynchronously.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace com.amazon.device.iap.cpt
{
	/// <summary>
	/// No store is contacted: responses are built locally, and request ids come from one counter on
	/// the lazily made instance, so the first request gets "request-1".
	/// </summary>
	public delegate void PurchaseResponseDelegate(PurchaseResponse response);
	public delegate void GetProductDataResponseDelegate(GetProductDataResponse response);
	public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse response);

	public class SkuInput { public string Sku; }
	public class SkusInput { public List<string> Skus; }
	public class ResetInput { public bool Reset; }
	public class NotifyFulfillmentInput
	{
		public string ReceiptId;
		public string FulfillmentResult;
	}
	public class RequestOutput { public string RequestId; }

	public class PurchaseReceipt
	{
		public string Sku;
		public string ReceiptId;
	}
	public class ProductData { public string Price; }

	public class PurchaseResponse
	{
		public string Status;
		public PurchaseReceipt PurchaseReceipt;
	}

	public class GetProductDataResponse
	{
		public string RequestId;
		public string Status;
		public Dictionary<string, ProductData> ProductDataMap;
		public List<string> UnavailableSkus;
	}

	public class GetPurchaseUpdatesResponse { public List<PurchaseReceipt> Receipts; }

	public interface IAmazonIapV2
	{
		void AddPurchaseResponseListener(PurchaseResponseDelegate listener);
		void AddGetProductDataResponseListener(GetProductDataResponseDelegate listener);
		void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate listener);
		RequestOutput Purchase(SkuInput input);
		RequestOutput GetProductData(SkusInput input);
		RequestOutput GetPurchaseUpdates(ResetInput input);
		void NotifyFulfillment(NotifyFulfillmentInput input);
	}

	public class AmazonIapV2Impl : IAmazonIapV2
	{
		static AmazonIapV2Impl instance;
		public static IAmazonIapV2 Instance { get { return instance ?? (instance = new AmazonIapV2Impl()); } }

		readonly List<PurchaseResponseDelegate> purchaseListeners = new List<PurchaseResponseDelegate>();
		readonly List<GetProductDataResponseDelegate> productListeners = new List<GetProductDataResponseDelegate>();
		readonly List<GetPurchaseUpdatesResponseDelegate> updateListeners = new List<GetPurchaseUpdatesResponseDelegate>();
		int requests;

		public void AddPurchaseResponseListener(PurchaseResponseDelegate listener) { purchaseListeners.Add(listener); }
		public void AddGetProductDataResponseListener(GetProductDataResponseDelegate listener) { productListeners.Add(listener); }
		public void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate listener) { updateListeners.Add(listener); }

		RequestOutput NextRequest() { return new RequestOutput { RequestId = "request-" + (++requests) }; }

		public RequestOutput Purchase(SkuInput input)
		{
			Engine.Write("Amazon IAP: purchase of " + input.Sku + " started");
			// Status is FAILED and PurchaseReceipt is null for any sku, where Amazon reports the
			// outcome of a real purchase.
			PurchaseResponse response = new PurchaseResponse { Status = "FAILED" };
			Engine.Later(() => {
				Engine.Write("Amazon IAP: purchase of " + input.Sku + " failed");
				foreach (PurchaseResponseDelegate listener in purchaseListeners.ToArray()) listener(response);
			});
			return NextRequest();
		}

		public RequestOutput GetProductData(SkusInput input)
		{
			RequestOutput output = NextRequest();
			GetProductDataResponse response = new GetProductDataResponse { RequestId = output.RequestId, Status = "SUCCESSFUL", ProductDataMap = new Dictionary<string, ProductData>(), UnavailableSkus = new List<string>() };
			// Prices are made up from each sku's position: index 0 gives "$0.99" and index 2 gives
			// "$2.99". No sku is ever unavailable, and a repeated sku keeps the price of its later
			// index.
			for (int i = 0; i < input.Skus.Count; i++)
				response.ProductDataMap[input.Skus[i]] = new ProductData { Price = "$" + (i + 0.99m).ToString("0.00", CultureInfo.InvariantCulture) };
			Engine.Later(() => {
				Engine.Write("Amazon IAP: " + response.ProductDataMap.Count + " prices");
				foreach (GetProductDataResponseDelegate listener in productListeners.ToArray()) listener(response);
			});
			return output;
		}

		public RequestOutput GetPurchaseUpdates(ResetInput input)
		{
			GetPurchaseUpdatesResponse response = new GetPurchaseUpdatesResponse { Receipts = new List<PurchaseReceipt>() };
			Engine.Later(() => {
				Engine.Write("Amazon IAP: nothing owned");
				foreach (GetPurchaseUpdatesResponseDelegate listener in updateListeners.ToArray()) listener(response);
			});
			return NextRequest();
		}

		public void NotifyFulfillment(NotifyFulfillmentInput input) { Engine.Write("Amazon IAP: receipt " + input.ReceiptId + " " + input.FulfillmentResult); }

		internal static void Reset()
		{
			instance = null;
		}
	}
}
