// Stand-in for the iOS native plugin's in-app purchase manager: it records what it is asked and answers unpaid unless a test sets AnswerPaid.
using System.Collections.Generic;

public class IOSStoreKitResponse
{
	public string productIdentifier;
	public string receipt;
	public string error;
}

public class IOSStoreKitVerificationResponse
{
	public int status;
	public string originalJSON;
}

public class IOSInAppPurchaseManager : EventDispatcher
{
	public static IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();

	/// <summary>Test switch: false (the default) answers every purchase and restore as failed.</summary>
	public static bool AnswerPaid;
	/// <summary>The ids a test marked as bought before; a paid restore answers product_bought for each.</summary>
	public static List<string> Purchased = new List<string>();
	/// <summary>Every request in order: "loadStore", "buyProduct ID", "restorePurchases".</summary>
	public static List<string> Requests = new List<string>();
	/// <summary>The products set up for the app in the store: the ids that Shop.cs sells.</summary>
	public static List<string> StoreProducts = new List<string>
	{
		"com.mineto.lielonggaoshou.1", "com.mineto.lielonggaoshou.2", "com.mineto.lielonggaoshou.3_1",
		"com.mineto.lielonggaoshou.4_1", "com.mineto.lielonggaoshou.5",
		"com.mineto.lielonggaoshou.removeatiad", "com.mineto.lielonggaoshou.doublegold",
	};

	/// <summary>The product ids the store returned to loadStore.</summary>
	public List<string> products = new List<string>();

	public void loadStore()
	{
		Requests.Add("loadStore");
		products = new List<string>(StoreProducts);
		dispatchEvent(products.Count > 0 ? "store_kit_initialized" : "store_kit_init_failed");
	}

	public void buyProduct(string productId)
	{
		Requests.Add("buyProduct " + productId);
		var response = new IOSStoreKitResponse { productIdentifier = productId, receipt = "", error = "" };
		if (AnswerPaid)
		{
			response.receipt = "receipt " + Requests.Count + " " + productId;
			dispatchEvent("product_bought", response);
		}
		else
		{
			response.error = "Payment cancelled";
			dispatchEvent("transaction_failed", response);
		}
	}

	public void restorePurchases()
	{
		Requests.Add("restorePurchases");
		if (!AnswerPaid)
		{
			dispatchEvent("restore_transaction_failed", new IOSStoreKitResponse { productIdentifier = "", receipt = "", error = "Restore cancelled" });
			return;
		}
		foreach (var id in Purchased.ToArray())
			dispatchEvent("product_bought", new IOSStoreKitResponse { productIdentifier = id, receipt = "restored " + id, error = "" });
	}
}
