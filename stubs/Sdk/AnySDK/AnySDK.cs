// Stand-in for the AnySDK aggregation SDK (namespace anysdk): the user (sign-in), IAP (billing) and ads plugins, answering through a listener method by name with "code=X&msg=Y".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SdkStandIns;

namespace anysdk
{
	public enum AdsType { AD_TYPE_BANNER, AD_TYPE_FULLSCREEN }

	/// <summary>A parameter of callFuncWithParam.</summary>
	public class AnySDKParam
	{
	}

	/// <summary>The listener a plugin answers to: GameObject.SendMessage(method, "code=X&amp;msg=Y"), one frame later.</summary>
	internal class AnySDKListener
	{
		MonoBehaviour target;
		string method;

		internal void Set(MonoBehaviour target, string method) { this.target = target; this.method = method; }

		/// <summary>Answers next frame to whichever listener is set by then; with none set the answer is lost, as on the device.</summary>
		internal void AnswerNextFrame(string code, string msg)
		{
			NextFrame.Run(() =>
			{
				if (target) target.gameObject.SendMessage(method, "code=" + code + "&msg=" + msg);
				else Debug.Log("AnySDK: no listener for answer code=" + code);
			});
		}

		internal static void Record(List<string> list, string request)
		{
			list.Add(request);
			Debug.Log("AnySDK: " + request);
		}
	}

	public class AnySDK
	{
		static AnySDK instance;
		/// <summary>Every init / loadALLPlugin request, in order.</summary>
		public static List<string> Requests = new List<string>();
		internal static bool PluginsLoaded;

		public static AnySDK getInstance() => instance ??= new AnySDK();

		/// <summary>Init result goes to the user listener: code 0 (init succeeded).</summary>
		public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer)
		{
			AnySDKListener.Record(Requests, "init appKey=" + appKey + " oauthLoginServer=" + oauthLoginServer);
			AnySDKUser.getInstance().listener.AnswerNextFrame("0", "init success");
		}

		public void loadALLPlugin()
		{
			AnySDKListener.Record(Requests, "loadALLPlugin");
			PluginsLoaded = true;
		}
	}

	public class AnySDKUser
	{
		static AnySDKUser instance;
		/// <summary>Every login / callFuncWithParam request, in order.</summary>
		public static List<string> Requests = new List<string>();
		internal readonly AnySDKListener listener = new AnySDKListener();
		string userId = "";

		public static AnySDKUser getInstance() => instance ??= new AnySDKUser();

		public void setListener(MonoBehaviour target, string method) => listener.Set(target, method);

		/// <summary>The signed-in user's id; empty until a login has succeeded.</summary>
		public string getUserID() => userId;

		/// <summary>Signs in (code 2, login succeeded) once the plugins are loaded; without them nothing answers.</summary>
		public void login(string serverId, string userId)
		{
			AnySDKListener.Record(Requests, "login serverId=" + serverId + " userId=" + userId);
			if (!AnySDK.PluginsLoaded) { Debug.Log("AnySDK: no user plugin loaded"); return; }
			NextFrame.Run(() => this.userId = "1");
			listener.AnswerNextFrame("2", "login success");
		}

		public bool isFunctionSupported(string functionName) => AnySDK.PluginsLoaded && functionName == "logout";

		/// <summary>"logout" signs out and answers code 6 (logout succeeded); other functions are only recorded.</summary>
		public void callFuncWithParam(string functionName, List<AnySDKParam> param)
		{
			AnySDKListener.Record(Requests, "callFuncWithParam " + functionName);
			if (!isFunctionSupported(functionName)) return;
			NextFrame.Run(() => userId = "");
			listener.AnswerNextFrame("6", "logout success");
		}
	}

	public class AnySDKIAP
	{
		static AnySDKIAP instance;
		/// <summary>Test switch: when true, payments answer code 0 (paid); otherwise code 1 (pay failed).</summary>
		public static bool AnswerPaid;
		/// <summary>Every payForProduct request, in order ("payForProduct plugin=... key=value ...").</summary>
		public static List<string> Requests = new List<string>();
		internal readonly AnySDKListener listener = new AnySDKListener();
		const string PluginId = "iap";

		public static AnySDKIAP getInstance() => instance ??= new AnySDKIAP();

		public void setListener(MonoBehaviour target, string method) => listener.Set(target, method);

		/// <summary>The loaded payment plugins: one after loadALLPlugin, none before.</summary>
		public List<string> getPluginId() => AnySDK.PluginsLoaded ? new List<string> { PluginId } : new List<string>();

		public void payForProduct(Dictionary<string, string> info, string pluginId)
		{
			AnySDKListener.Record(Requests, "payForProduct plugin=" + pluginId + " " +
				string.Join(" ", (info ?? new Dictionary<string, string>()).Select(kv => kv.Key + "=" + kv.Value)));
			if (AnswerPaid && pluginId == PluginId) listener.AnswerNextFrame("0", "pay success");
			else listener.AnswerNextFrame("1", "pay fail");
		}
	}

	public class AnySDKAds
	{
		static AnySDKAds instance;
		/// <summary>Every preloadAds / showAds / hideAds request, in order. Nothing is shown.</summary>
		public static List<string> Requests = new List<string>();
		readonly AnySDKListener listener = new AnySDKListener();

		public static AnySDKAds getInstance() => instance ??= new AnySDKAds();

		public void setListener(MonoBehaviour target, string method) => listener.Set(target, method);

		public bool isAdTypeSupported(AdsType type) => AnySDK.PluginsLoaded;

		/// <summary>Answers code 0 (ad received).</summary>
		public void preloadAds(AdsType type, int index)
		{
			AnySDKListener.Record(Requests, "preloadAds " + type + " " + index);
			listener.AnswerNextFrame("0", "ads received");
		}

		/// <summary>Answers code 1 (ad shown).</summary>
		public void showAds(AdsType type, int index)
		{
			AnySDKListener.Record(Requests, "showAds " + type + " " + index);
			listener.AnswerNextFrame("1", "ads shown");
		}

		/// <summary>Answers code 2 (ad dismissed).</summary>
		public void hideAds(AdsType type, int index)
		{
			AnySDKListener.Record(Requests, "hideAds " + type + " " + index);
			listener.AnswerNextFrame("2", "ads dismissed");
		}
	}
}
