// Stand-in for the YiJie payment SDK's Android bridge (base of YiJiePay): records requests; a payment answers next frame through PayResult with JSON {"result":"0|1|2"} (0 paid, 1 failed, 2 cancelled).
using System.Collections.Generic;
using UnityEngine;
using SdkStandIns;

public class YiJiePayC : MonoBehaviour
{
	/// <summary>Test switch: when true, Pay answers {"result":"0"} (paid); otherwise {"result":"1"} (failed).</summary>
	public static bool AnswerPaid;
	/// <summary>Every request to the bridge, in order ("Pay 3", "MoreGame", ...).</summary>
	public static List<string> Requests = new List<string>();
	Boo.Lang.ICallable payCallback;

	public virtual void SetPayCB(Boo.Lang.ICallable fun) { payCallback = fun; }

	/// <summary>The native side's answer to Pay (sent by name to this object).</summary>
	public virtual void PayResult(string result)
	{
		if (payCallback != null) payCallback.Call(new object[] { result });
	}

	public void Pay(string payId)
	{
		Record("Pay " + payId);
		string json = "{\"result\":\"" + (AnswerPaid ? "0" : "1") + "\"}";
		NextFrame.Run(() => { if (this) gameObject.SendMessage("PayResult", json); });
	}

	public void MoreGame() => Record("MoreGame");

	public void OnExit() => Record("OnExit");

	public void PayTest() => Record("PayTest");

	public void MusicEnabled() => Record("MusicEnabled");

	/// <summary>The device's user id; the stand-in has one fixed user.</summary>
	public string getUserID() => "0";

	static void Record(string request)
	{
		Requests.Add(request);
		Debug.Log("YiJie: " + request);
	}
}
