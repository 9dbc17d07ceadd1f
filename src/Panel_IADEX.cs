/*
 * Shows an iAd banner and starts an interstitial ad on Open. Banners live in a static dictionary
 * keyed by level and object name, so reopening a panel with the same key reuses its banner. A
 * loaded interstitial adds 100 gold, and a finished one runs Close, which hides the banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_IADEX : Panel
{
    /// <summary>
    /// Shared by all instances and created lazily by GetregisterdBanners; code reads it through
    /// that method, so the dictionary exists before any lookup.
    /// </summary>
    [NonSerialized]
    private static Dictionary<string, iAdBanner> _registerdBanners;

    public TextAnchor anchor =TextAnchor.LowerCenter;
    public GUILayoutOption w100;
    public GUILayoutOption h50;

    public Panel_IADEX()
    {
        w100 = GUILayout.MinWidth(100);
        h50 = GUILayout.MinHeight(50);
    }

	public override void Open()
	{
		// Listeners added by an earlier Open are taken off first, so a reopen keeps one of each.
		iAdBannerController.instance.StartInterstitialAd();


        iAdBannerController.instance.removeEventListener("interstitial_ad_did_load", OnInterstisialsLoaded);
        iAdBannerController.instance.removeEventListener("interstitial_ad_action_did_finish", OnInterstisialsFinish);
        iAdBannerController.instance.addEventListener("interstitial_ad_did_load", OnInterstisialsLoaded);
        iAdBannerController.instance.addEventListener("interstitial_ad_action_did_finish", OnInterstisialsFinish);
		
        ShowBanner();
	}

    public virtual void OnInterstisialsLoaded()
    {
        GAMEDATA.AddGold(100);
    }

    public virtual void OnInterstisialsFinish()
    {
        Close();
    }

    public override void Close()
    {
        HideBanner();
    }

    public virtual void ShowBanner()
    {
        iAdBanner banner = null;

        // Keys come from GetsceneBannerId: level "Main" with object "Ad" gives "Main_Ad". A
        // missing key creates a banner at anchor and registers it.
        if (GetregisterdBanners().ContainsKey(GetsceneBannerId()))
        {
            banner = GetregisterdBanners()[GetsceneBannerId()];
        }
        else
        {
            banner = iAdBannerController.instance.CreateAdBanner(anchor);
            GetregisterdBanners().Add(GetsceneBannerId(), banner);
        }

        // Only a loaded, hidden banner is shown; an unloaded one is told to appear once it loads.
        if (banner.IsLoaded && !banner.IsOnScreen)
        {
            banner.Show();
        }
        else if (!banner.IsLoaded)
        {
            banner.ShowOnLoad = true;
        }
    }

    /// <summary>
    /// Mirrors ShowBanner: a loaded banner is hidden only when on screen, an unloaded one has
    /// ShowOnLoad cleared so it stays hidden, and an unregistered key does nothing.
    /// </summary>
    public virtual void HideBanner()
    {
        if (GetregisterdBanners().ContainsKey(GetsceneBannerId()))
        {
            var banner =  GetregisterdBanners()[GetsceneBannerId()];

            if (banner.IsLoaded)
            {
                if (banner.IsOnScreen)
                {
                    banner.Hide();
                }
            }
            else
            {
                banner.ShowOnLoad = false;
            }
        }
    }

    public static Dictionary<string, iAdBanner> GetregisterdBanners()
    {
        if(_registerdBanners==null)
        {
            _registerdBanners = new Dictionary<string, iAdBanner>();
        }

        return _registerdBanners;
    }

    public virtual string GetsceneBannerId()
    {
        return Application.loadedLevelName + "_" + gameObject.name;
    }



}
