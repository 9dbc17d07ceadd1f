// Stand-in for the iAd plugin's banner controller and banners: requests are recorded and logged; no ad ever loads, so nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public class iAdBannerController : EventDispatcher
{
	public static iAdBannerController instance = new iAdBannerController();
	/// <summary>Every request in order, e.g. "CreateAdBanner LowerCenter -> 1", "Show 1".</summary>
	public static List<string> Requests = new List<string>();
	int lastId;

	// No ad service answers here, so "interstitial_ad_did_load" and "interstitial_ad_action_did_finish" are never dispatched.
	public void StartInterstitialAd() => Ask("StartInterstitialAd");
	public void LoadInterstitialAd() => Ask("LoadInterstitialAd");
	public void ShowInterstitialAd() => Ask("ShowInterstitialAd");

	public iAdBanner CreateAdBanner(int x, int y) => Create(x + " " + y);
	public iAdBanner CreateAdBanner(TextAnchor anchor) => Create(anchor.ToString());

	public void DestroyBanner(int id) => Ask("DestroyBanner " + id);

	iAdBanner Create(string where)
	{
		var banner = new iAdBanner(++lastId);
		Ask("CreateAdBanner " + where + " -> " + banner.id);
		return banner;
	}

	internal static void Ask(string request)
	{
		Requests.Add(request);
		Debug.Log("[iAd] " + request);
	}
}

public class iAdBanner
{
	public readonly int id;
	/// <summary>Whether the banner appears once it loads.</summary>
	public bool ShowOnLoad = true;
	public bool IsLoaded => false;
	public bool IsOnScreen => false;

	public iAdBanner(int id) { this.id = id; }

	public void Show() => iAdBannerController.Ask("Show " + id);
	public void Hide() => iAdBannerController.Ask("Hide " + id);
}
