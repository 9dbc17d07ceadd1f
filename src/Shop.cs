/*
 * Static in-app purchase front end over IOSInAppPurchaseManager. init registers listeners once but
 * asks the store to load on every call. A completed purchase is mapped from product id to an index
 * from 0 to 6 and passed to BuyCB. Every outcome (purchase, failure, restore failure,
 * verification, store ready) then calls COAnyCB. COAnyCB fires AnyCB once and clears it, so
 * callers set AnyCB before each request as a one-shot notice.
 */
using UnityEngine;
using System;
public class Shop
{
	private static bool IsInited = false;
	/// <summary>
	/// The order Gold_1 to Gold_7 sets the indexes 0 to 6 that onProductBought reports.
	/// </summary>
	public static string Gold_1 = "com.mineto.lielonggaoshou.1";
	public static string Gold_2 = "com.mineto.lielonggaoshou.2";
	public static string Gold_3 = "com.mineto.lielonggaoshou.3_1";
	public static string Gold_4 = "com.mineto.lielonggaoshou.4_1";
	public static string Gold_5 = "com.mineto.lielonggaoshou.5";
	public static string Gold_6 = "com.mineto.lielonggaoshou.removeatiad";
	public static string Gold_7 = "com.mineto.lielonggaoshou.doublegold";
	public static GUILog log=new GUILog();
	public static void init ()
	{
		log.AddLog("Shop准备初始化");
		if (!IsInited) {
			log.AddLog("IsInited == false Shop准备初始化");
			IOSInAppPurchaseManager.instance.addEventListener ("product_bought", onProductBought);
			IOSInAppPurchaseManager.instance.addEventListener ("transaction_failed", onTransactionFailed);
			IOSInAppPurchaseManager.instance.addEventListener ("restore_transaction_failed", onRestoreTransactionFailed);
			IOSInAppPurchaseManager.instance.addEventListener ("verification_response", onVerificationResponce);
			IOSInAppPurchaseManager.instance.addEventListener ("store_kit_initialized", OnStoreKitInited);
			IsInited = true;
		}


		
		// Runs outside the guard, so repeated init calls reload the store.
		IOSInAppPurchaseManager.instance.loadStore (); 
	}
	
	
	public static void buyItem (string productId)
	{
		IOSInAppPurchaseManager.instance.buyProduct (productId);
	}
	
	
	public static void RestorePurshases(){
		IOSInAppPurchaseManager.instance.restorePurchases ();
	}
	
	
	public static Action<int> BuyCB;
	public static Action AnyCB;
	
	private static void onProductBought (CEvent e)
	{
		IOSStoreKitResponse response = e.data as IOSStoreKitResponse;
		Debug.Log("STORE KIT GOT BUY: " + response.productIdentifier);
		Debug.Log("RECIPT: " + response.receipt);
		
		
		// An unmatched product id keeps index 0, so BuyCB receives the same index as for Gold_1.
		int index=0;
		string productId = response.productIdentifier;
		if (productId == Gold_1) {
			index = 0;
		} else if (productId == Gold_2) {
			index = 1;
		} else if (productId == Gold_3) {
			index = 2;
		} else if (productId == Gold_4) {
			index = 3;
		} else if (productId == Gold_5) {
			index = 4;
		} else if (productId == Gold_6) {
			index = 5;
		} else if (productId == Gold_7) {
			index = 6;
		}
		
			if(BuyCB!=null){
			BuyCB(index);
		}
		
		COAnyCB();
	}
	
	public static void COAnyCB(){
		if(AnyCB!=null){
			AnyCB();
		}
		// Cleared after the call, so a later store event does not run the same callback again.
		AnyCB=null;
	}
	
	private static void onRestoreTransactionFailed ()
	{
		IOSNativePopUpManager.showMessage("Fail", "Restore Failed");
		COAnyCB();
	}
	
//	Fired when user triyed to buy a product end receved an error
	private static void onTransactionFailed (CEvent e)
	{
		IOSStoreKitResponse response = e.data as IOSStoreKitResponse;
		
		// Shows the store's error text to the user before releasing AnyCB.
		IOSNativePopUpManager.showMessage("Fail", response.error);
		COAnyCB();
	}
	
	
	private static void onVerificationResponce (CEvent e)
	{
		IOSStoreKitVerificationResponse response = e.data as IOSStoreKitVerificationResponse;
		IOSNativePopUpManager.showMessage("Verification", "Transaction verification status: " + response.status.ToString());
		Debug.Log("ORIGINAL JSON ON: " + response.originalJSON);
		
		
		COAnyCB();
	}
	
	//------------------------------------------   Sotre Kit API
	public static int ItemNum=0;
	public static int GetItemNum(){
		return  ItemNum;
	}
	
	private static void OnStoreKitInited()
	{
		// The listener is removed after the first ready event, so this handler runs once.
		IOSInAppPurchaseManager.instance.removeEventListener("store_kit_initialized", OnStoreKitInited);
		
		// ItemNum becomes the number of products the store returned.
		ItemNum=IOSInAppPurchaseManager.instance.products.Count;
			COAnyCB();
	}
}
