// Stand-in for the social share SDK component (namespace cn.sharesdk.unity3d): records what it is asked to share and shares nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { WeChatTimeline }

	public enum ResponseState { Success, Fail, Cancel }

	public class ShareSDK : MonoBehaviour
	{
		/// <summary>A copy of the content of every ShowShareMenu request, in order.</summary>
		public static List<Hashtable> Shown = new List<Hashtable>();

		public void ShowShareMenu(Hashtable content)
		{
			var copy = content == null ? new Hashtable() : new Hashtable(content);
			Shown.Add(copy);
			Debug.Log("ShareSDK: share menu " + string.Join(", ", copy.Keys.Cast<object>().Select(k => k + "=" + copy[k]).OrderBy(s => s)));
		}
	}
}
