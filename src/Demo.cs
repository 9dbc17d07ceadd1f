/*
 * An on-screen test panel for AnySdk. Start initializes the SDK and registers two empty callbacks
 * wrapped in StringPairCallable. OnGUI draws a quit button. It then shows a login button until
 * login succeeds, and logout and three payment buttons after. It always draws the log. The SDK
 * instance is fetched through MyAnySdk.GetAnySdk on each use.
 */
using UnityEngine;


using Boo.Lang;
using anysdk;

[System.Serializable]
public class Demo : MonoBehaviour
{
	/// <summary>
	/// Despite the field names, both set a minimum of 100 pixels.
	/// </summary>
	public GUILayoutOption w50 = GUILayout.MinWidth(100);
	public GUILayoutOption h50 = GUILayout.MinHeight(100);
	public virtual void  Start()
	{
		GetMyAnySdk().Init();
		// Init alone doesn't set these, so both must be registered before the SDK's first user or
		// payment message.
		GetMyAnySdk().SetUserCB(new StringPairCallable(UserCB));
		GetMyAnySdk().SetPayCB(new StringPairCallable(PayCB));
		
	}
	public virtual AnySdk GetMyAnySdk()
	{
		return MyAnySdk.GetAnySdk();
	}
	public virtual void  UserCB(string code,string msg)
	{
	}
	public virtual void  PayCB(string code,string msg)
	{
	}
	public virtual void OnGUI()
	{
		if (GUILayout.Button("退出", w50, h50)) {
			Application.Quit();
		}
		GetMyAnySdk().GetLogin();
		// Buttons show only after init code "0" sets IsInit, and switch once login code "2" sets
		// IsLogin.
		if (GetMyAnySdk().GetInit()) {
			if (!GetMyAnySdk().GetLogin()) {
				if (GUILayout.Button("登陆", w50, h50)) {
					coLogin();
				}
			} else {
				if (GUILayout.Button("登出", w50, h50)) {
					coLoginOut();
				}
				if (GUILayout.Button("支付0.1元", w50, h50)) {
				//测试
					coPay(0.1f,1);
				}
				if (GUILayout.Button("支付0.5元", w50, h50)) {
				//测试
					coPay(0.5f,2);
				}
				if (GUILayout.Button("支付1元", w50, h50)) {
				//测试
					coPay(1,3);
				}
			}
		}
		GetMyAnySdk().myAnyLog.GUIShow();
	}
	public virtual bool GetButton(string _name)
	{
		return GUILayout.Button(_name, w50, h50);
	}
	virtual public void  coPay(float value,int id)
	{
		GetMyAnySdk().Pay(value,id);
	}
	virtual public void  coLoginOut()
	{
		GetMyAnySdk().coLoginOut();
	}
	virtual public void  coLogin()
	{
		GetMyAnySdk().coLogin();
	}
	
	
	public virtual void  Main()
	{
	}

	/// <summary>
	/// Adapts an Action of two strings to ICallable. Call casts the first two arguments to string,
	/// matching the code and log array that AnySdk passes. Fewer than two arguments throws an
	/// IndexOutOfRangeException, and a non-string argument throws an InvalidCastException.
	/// </summary>
	class StringPairCallable : ICallable
	{
		System.Action<string, string> target;
		public StringPairCallable(System.Action<string, string> _target)
		{
			target = _target;
		}
		public object Call(object[] args)
		{
			target((string)args[0], (string)args[1]);
			return null;
		}
	}
}
