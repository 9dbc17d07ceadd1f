/*
 * Wraps the YiJiePayC base as a lazily created singleton component. Each request is first added to
 * an in-memory text log and then forwarded to the matching base method. PayResult logs a result
 * string and passes it to the callback stored by SetPayCB. The coPayTest and coMusicEnabled
 * methods log an on message for a code of 1 and an off message for any other code.
 */
using System;
using UnityEngine;

[Serializable()]
public class YiJiePay : YiJiePayC
{

	/// <summary>
	/// NonSerialized keeps this cache out of serialization; GetYiJiePay fills it on first use.
	/// </summary>
	[NonSerialized()]
	public static YiJiePay yijepay;

	public string UserID;
	public Boo.Lang.ICallable PayCB;

	[Serializable()]
	public class log
	{
		public string str;

		public void addstr (string _log)
		{
			// When str is null the text starts with the line break, for example "\n\rA".
			str += "\n\r" + _log;
		}

		public void Show ()
		{
			GUILayout.Label (str);

		}
	}

	public log Log;

	public YiJiePay ()
	{
		Log = new log ();
	}

	public static GameObject Ini ()
	{
		GameObject obj = null;


		// Builds the host object named YiJiePay and attaches this component to it.
		obj = GTool.addChildNull ("YiJiePay", null);
		obj.AddComponent (typeof(YiJiePay));

		return obj;



	}

	
	public override void SetPayCB (Boo.Lang.ICallable fun)
	{
		PayCB = fun;
	}

	public static YiJiePay GetYiJiePay ()
	{
		// Unity's overloaded null check also treats a destroyed component as null, so a new host
		// is built in that case.
		if (yijepay == null)
		{
			yijepay = (YiJiePay)Ini ().GetComponent (typeof(YiJiePay));
		}

		return yijepay;
	}



	/// <summary>
	/// The new modifier hides the base method, so calls made through a YiJiePayC reference skip
	/// this logging.
	/// </summary>
	public new void Pay (int pay)
	{
		Pay (pay.ToString ());


	}
	
	
	public new void Pay (string payid)
	{
		Debug.Log ("uye");
		Log.addstr ("------------准备支付=" + payid);
		base.Pay (payid);
	}

	public new void MoreGame ()
	{
		Log.addstr ("------------更多游戏=");
		base.MoreGame ();
		
	}

	public new void OnExit ()
	{
		Log.addstr ("------------准备退出=");
		base.OnExit ();
		
		
	}
	
	public new void PayTest ()
	{
		Log.addstr ("------------准备支付=");
		base.PayTest ();
		
	}
	
	public new void coPayTest (int ret)
	{ 
		if (ret == 1)
		{
			Log.addstr ("------------测试支付开=");
		} else
		{
			Log.addstr ("------------测试支付关=");
		}
	}

	
	
	public new string GetUseID ()
	{
		// Reads the id from the base again on each call and caches it in UserID.
		UserID = base.getUserID ().ToString ();
		return UserID;
	}
	

	public new void MusicEnabled ()
	{
		Log.addstr ("------------准备音效=");
		base.MusicEnabled ();
		
	}
	
	public new void coMusicEnabled (int ret)
	{
		if (ret == 1)
		{
			Log.addstr ("------------音效开=");
		} else
		{
			Log.addstr ("------------音效关=");
		}
	}
	
	public override void PayResult (string result)
	{
		Log.addstr ("------------PayResult=" + result);
	
		// With no callback set, the result is only logged with the NoRCB marker.
		if (PayCB != null)
		{
			PayCB.Call (new System.Object[]{result});
		}
		else
		{
			Log.addstr ("-------NoRCB");
		}

	}
	
	

}
