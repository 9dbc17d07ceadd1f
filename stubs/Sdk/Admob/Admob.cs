// Stand-in for the ad plugin's banner and interstitial components (bases of IAD and IADFull): shows nothing, records and logs show/hide requests.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
	/// <summary>Every showBanner / hideBanner request, in order ("showBanner id=... margins=x,y rules=...").</summary>
	public static List<string> Requests = new List<string>();
	/// <summary>The ad unit id the banner is shown with.</summary>
	public string PublisherID;
	float marginX, marginY;
	int[] rules = new int[0];

	public virtual void GetIADID() { }

	public virtual IEnumerator SetIADID() { yield break; }

	public virtual void setMargins(float x, float y) { marginX = x; marginY = y; }

	public virtual void OnGUI() { }

	public virtual void setRules() { }

	public void setRules(int[] rules) { this.rules = rules ?? new int[0]; }

	public void showBanner() => Record("showBanner");

	public void hideBanner() => Record("hideBanner");

	void Record(string what)
	{
		string line = what + " id=" + PublisherID + " margins=" + marginX + "," + marginY + " rules=" + string.Join(",", rules);
		Requests.Add(line);
		Debug.Log("Admob: " + line);
	}
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	/// <summary>Every showInterstitial request, in order ("showInterstitial id=...").</summary>
	public static List<string> Requests = new List<string>();
	/// <summary>The ad unit id the interstitial is shown with.</summary>
	public string PublisherID;

	public virtual void GetIADID() { }

	public virtual IEnumerator SetIADID() { yield break; }

	public void showInterstitial()
	{
		string line = "showInterstitial id=" + PublisherID;
		Requests.Add(line);
		Debug.Log("Admob: " + line);
	}
}
