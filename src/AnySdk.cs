/*
 * Wraps the AnySDK plugin singletons for login, in-app payment and ads. Init passes the
 * credentials, loads the plugins and registers this component as listener for three message
 * methods, named as strings. Each native message arrives as a string at UserExternalCall,
 * IAPExternalCall or AdsExternalCall, which split it into a code and a log with MyAnySdk.GetCode
 * and GetLog. User and payment results go to the callbacks given to SetUserCB and SetPayCB.
 * Results also update the IsInit, IsLogin and IsPaying flags, and every step is written to
 * myAnyLog.
 */
using UnityEngine;


using System.Collections.Generic;
using Boo.Lang;
using anysdk;

[System.Serializable]
public class AnySdk : MonoBehaviour
{
	public string appKey = "YOUR_APP_KEY";
	public string appSecret = "YOUR_APP_SECRET";
	public string privateKey = "YOUR_PRIVATE_KEY";
	public string oauthLoginServer = "http://oauth.anysdk.com/api/OauthLoginDemo/Login.php";
	/// <summary>
	/// Invoked with an object array of two strings, the code and the log, for every user message,
	/// so it must be set before the first one arrives.
	/// </summary>
	public ICallable UserCallBack;
	public ICallable PayCallBack;
	public bool IsInit;
	public bool IsLogin;
	public bool IsPaying;
	public AnyLog myAnyLog;
	public bool CanShowIAD;
	public AnySdk() {
		// The log is created here so that any method, including Init, can write to it.
		myAnyLog = new AnyLog();
	}
	public virtual bool GetInit()
	{
		return IsInit;
	}
	public virtual bool GetLogin()
	{
		return IsLogin;
	}
	public virtual bool GetPay()
	{
		return IsPaying;
	}
	public virtual void  Init()
	{
		myAnyLog.Add("准备进行AnySDK初始化·····");
		// The SDK is initialized with the credentials before its plugins are loaded.
		AnySDK.getInstance().init(appKey,appSecret,privateKey,oauthLoginServer);
		AnySDK.getInstance().loadALLPlugin();
		myAnyLog.Add("准备设置AnySDK监听·····");
		// The SDK reports to methods by name, so these strings must match the method names below.
		AnySDKUser.getInstance().setListener(this,"UserExternalCall");
		AnySDKIAP.getInstance().setListener(this,"IAPExternalCall");
		AnySDKAds.getInstance().setListener(this,"AdsExternalCall");
		myAnyLog.Add("AnySDK监听设置完毕");
		
	}
	/// <summary>
	/// Unlike Init(), this overload starts nothing: it records the init result reported by a user
	/// message. IsInit decides whether Demo shows any SDK buttons.
	/// </summary>
	public virtual void  Init(bool _bool)
	{
		myAnyLog.Add("AnySDK初始化情况反馈:>>" + _bool);
		myAnyLog.Add("----------------------------------------------");
		IsInit = _bool;
	}
	public virtual void  SetUserCB(ICallable fun)
	{
		this.UserCallBack =fun;
	}
	public virtual void  SetPayCB(ICallable  fun)
	{
		this.PayCallBack =fun;
	}
	public virtual void  UserExternalCall(string msg)
	{
		myAnyLog.Add("User回调信息>>" + msg);
		string code = MyAnySdk.GetCode(msg);
		string log = MyAnySdk.GetLog(msg);
		// The callback runs before the switch, for every code, including those the switch ignores.
		UserCallBack.Call(new object[] { code, log });
		// Login codes are remapped to LoginIn ids: "2" (success) becomes 0, "5" (network error)
		// becomes 1, "4" (cancel) becomes 2 and "3" (failure) becomes 3. Codes "12" to "16" and
		// unknown codes reach only the callback.
		switch (code) {
		case "0":
			//初始化好了
			
			this.Init(true);
			break;
		case "1":
			//初始化失败
			this.Init(false);
			break;
		case "2":
			//ANYSDK_LOGIN_RESULT_SUCCESS  2	登录成功
			this.LoginIn(0);
			break;
		case "3":
			//登录失败
			this.LoginIn(3);
			break;
		case "4":
			//ANYSDK_LOGIN_RESULT_CANCEL   4	取消登录
			this.LoginIn(2);
			break;
			
		case "5":
			//ANYSDK_LOGIN_RESULT_NETWORKERROR	5	登录时网络错误
			
			this.LoginIn(1);
			break;
		case "6":
			//退出成功
			this.LoginOut(true);
			break;
		case "7":
			//退出失败
			this.LoginOut(false);
			break;
		case "8":
			this.Pingtai(true);
			//平台中心面板显示
			break;
		case "9":
			this.Pingtai(false);
			//平台中心面板消失
			break;
		case "10":
			this.Pause();
			//游戏暂停
			break;
		case "11":
			this.QuitGame();
			//退出游戏
			break;
		case "12":
			
			//异步方法返回，渠道返回值为 json 格式，开发者自行解析
			break;
		case "13":
			//厂商自定义 API
			break;
		case "14":
			//获取规剩游戏供用户进行更新
			break;
		case "15":
			//获取正版验证结果 具体看具体 SDK
			break;
		case "16":
			//退出游戏
			break;
		}
		
	}
	/// <summary>
	/// Builds the product info through AnySdkPayData from string forms of the arguments. For
	/// example, Pay(0.5f, 2) sets ID "2" and Price "0.5".
	/// </summary>
	public virtual void  Pay(float value,int ID)
	{
		myAnyLog.Add("准备进行支付>>" +"value" +value +"ID" +ID );
		
		AnySdkPayData mydata = new AnySdkPayData();
		mydata.ID=ID.ToString();
		mydata.Price=value.ToString();
		
		Pay(mydata.GetData());
	}
	public virtual void  Pay(Dictionary<string,string> mProductionInfo)
	{
		// IsPaying is cleared only when a payment message reaches IAPExternalCall.
		IsPaying=true;
		
		System.Collections.Generic.List<string> plugins = AnySDKIAP.getInstance().getPluginId();
		// Uses the first IAP plugin id, so at least one IAP plugin must be loaded.
		AnySDKIAP.getInstance().payForProduct(mProductionInfo,plugins[0]);
	}
	public virtual void  IAPExternalCall(string msg)
	{
		string code = null;
		string log = null;
		// Cleared for any payment message, whatever its code.
		IsPaying=false;
		code = MyAnySdk.GetCode(msg);
		log = MyAnySdk.GetLog(msg);
		// The code and log are parsed again from msg and equal the values held in code and log.
		PayCallBack.Call( new object[] { MyAnySdk.GetCode(msg),MyAnySdk.GetLog(msg)});
		myAnyLog.Add("支付反馈信息:>>" + msg);
		switch (code) {
		case "0":
			//ANYSDK_PAY_RESULT_SUCCESS	支付成功
			myAnyLog.Add("支付成功");
			break;
		case "1":
			//ANYSDK_PAY_RESULT_FAIL	支付失败
			myAnyLog.Add("支付失败");
			break;
		case "2":
			//ANYSDK_PAY_RESULT_CANCEL	取消支付
			myAnyLog.Add("支付取消");
			break;
		case "3":
			//ANYSDK_PAY_RESULT_TIMEOUT	支付超时
			myAnyLog.Add("支付超时");
			break;
		case "4":
			//物品信息已提供,渠道不支持AnySDK系统进行消费
			break;
		case "5":
			//获取商品信息
			break;
		}		
	}	//IAPExternalCall
	
	
	
	public virtual void  coLogin()
	{
		myAnyLog.Add("准备登陆");
		
		// Passes the literal "1" and the user id the SDK currently reports. The result comes back
		// as a code between "2" and "5" in UserExternalCall.
		AnySDKUser.getInstance().login("1",AnySDKUser.getInstance().getUserID());
	}
	public virtual void  LoginIn(int id)
	{
		myAnyLog.Add("登陆情况反馈>>" + id);
		// Only id 0 sets IsLogin. An id outside 0 to 3 logs only the first line.
		switch (id) {
		case 0:
			myAnyLog.Add("登陆成功！");
			IsLogin=true;
			break;
		case 1:
			myAnyLog.Add("登陆失败无网络");
			IsLogin=false;
			break;
		case 2:
			myAnyLog.Add("登陆取消");
			IsLogin=false;
			break;
		case 3:
			myAnyLog.Add("登陆失败");
			IsLogin=false;
			break;
		}		
	}
	public virtual void  AdsInstance()
	{
		AnySDKAds ad = AnySDKAds.getInstance();
		// AdsInstance, AdsShow and AdsHide all act only on the full-screen ad type, and do nothing
		// when the platform doesn't support it.
		bool isAdTypeSupported = ad.isAdTypeSupported(AdsType.AD_TYPE_FULLSCREEN);
		if(isAdTypeSupported)
		{
			myAnyLog.Add("该平台包含此类型广告");
			ad.preloadAds(AdsType.AD_TYPE_FULLSCREEN,1);  
		}
		else
			myAnyLog.Add("该平台不包含此类型广告");
	}
	
	public virtual void  AdsShow()
	{
		AnySDKAds ad = AnySDKAds.getInstance();
		bool isAdTypeSupported = ad.isAdTypeSupported(AdsType.AD_TYPE_FULLSCREEN);
	
		if(isAdTypeSupported)
			ad.showAds(AdsType.AD_TYPE_FULLSCREEN,1);  
		
	}
	public virtual void  AdsHide()
	{
		AnySDKAds ad = AnySDKAds.getInstance();
		bool isAdTypeSupported = ad.isAdTypeSupported(AdsType.AD_TYPE_FULLSCREEN);
	
		if(isAdTypeSupported)		
			ad.hideAds(AdsType.AD_TYPE_FULLSCREEN,1);
	}
	
	/// <summary>
	/// Read when an ad reports being shown (code "1"): if false, the ad is hidden straight away.
	/// </summary>
	public virtual void  SetCanShowIAD(bool _bool)
	{
		CanShowIAD = _bool;
	}
	public virtual bool GetCanShowIAD()
	{
		return CanShowIAD;
	}
	public virtual void  AdsExternalCall(string msg)
	{
		string code = MyAnySdk.GetCode(msg);
		string log = MyAnySdk.GetLog(msg);
		myAnyLog.Add("广告反馈信息:Code=" + code +">>Msg:" + msg);
		switch (code) {
		case "0":
			myAnyLog.Add("广告接受成功回调");
			break;
		case "1":
			myAnyLog.Add("广告展示回调");
			if(!GetCanShowIAD()){
				AdsHide();
			}
			break;
		case "2":
			myAnyLog.Add("广告消失回调");
			break;
		case "3":
			myAnyLog.Add("积分设置成功回调");
			break;
		case "4":
			myAnyLog.Add("积分设置失败回调");
			break;
		case "5":
			myAnyLog.Add("网络错误回调");
			break;
		case "6":
			myAnyLog.Add("未知错误回调");
			break;
		case "7":
			myAnyLog.Add("积分改变回调");
			break;
		}		
	}	
	public virtual void coLoginOut()
	{
		// When logout is not supported, nothing is called and no "6" or "7" message can follow.
		if(AnySDKUser.getInstance().isFunctionSupported("logout")) {
			AnySDKUser.getInstance().callFuncWithParam("logout",(System.Collections.Generic.List<AnySDKParam>)null);
		}
	}
	public  virtual void LoginOut(bool _bool)
	{
		// Only logs the result; IsLogin is left unchanged.
		myAnyLog.Add("登出！" + _bool);
	}
	public virtual void  Pingtai(bool _bool)
	{
		// Pingtai, Pause and QuitGame only log here. Being virtual, they let a subclass react to
		// user codes "8" to "11".
		myAnyLog.Add("平台状态:>>" + _bool);
	}
	public  virtual void Pause()
	{
		myAnyLog.Add("游戏暂停:>>");
	}
	public  virtual void QuitGame()
	{
		myAnyLog.Add("游戏退出:>>");
	}
	public virtual void  Main()
	{
	}
}
