/*
 * Test panel for iAd. OnGUI draws rows of buttons that start, load and show an interstitial ad and
 * create, hide, show or destroy a banner through iAdBannerController. Open subscribes two
 * interstitial events that set and clear IsInterstisialsAdReady, and OnDestroy removes the same
 * handlers. Start, Load and Show forward to IDAManage.
 */
using UnityEngine;

public class Panel_IAD : Panel
{

    private iAdBanner banner1;
    private iAdBanner banner2;

    private bool IsInterstisialsAdReady;

    public GUILayoutOption w100;
    public GUILayoutOption h50;

    /// <summary>
    /// Built once and shared by every button, giving each a minimum width of 100 and a minimum
    /// height of 50 pixels.
    /// </summary>
    public Panel_IAD()
    {
        w100 = GUILayout.MinWidth(100);
        h50 = GUILayout.MinHeight(50);
    }

	public override void Open()
	{
		iAdBannerController.instance.addEventListener("interstitial_ad_did_load", OnInterstisialsLoaded );
		iAdBannerController.instance.addEventListener( "interstitial_ad_action_did_finish", OnInterstisialsFinish );
	}

    public virtual void Start()
    {
        IDAManage.Start();
    }

    public virtual void Load()
    {
        IDAManage.Load();
    }

    public override void Show()
    {
        IDAManage.Show();
    }

    /// <summary>
    /// Unity calls OnGUI for each GUI event, and a button's action runs in the event where it
    /// reports a click; the three rows hold interstitial, banner-creation and banner-control
    /// buttons.
    /// </summary>
    public virtual  void OnGUI()
	{
		GUILayout.BeginHorizontal();

		if( GUILayout.Button( "Start Interstitial Ad", w100,h50) )
			iAdBannerController.instance.StartInterstitialAd();

		if( GUILayout.Button( "Load Interstitial Ad", w100, h50 ) )
			iAdBannerController.instance.LoadInterstitialAd();

		if( GUILayout.Button( "Show Interstitial Ad", w100, h50 ) )
			iAdBannerController.instance.ShowInterstitialAd();

		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();

		// Each create button overwrites banner1, so only the newest banner can be reached by Hide,
		// Show and Destroy.
		if( GUILayout.Button("Banner Custom Pos", w100, h50) )
			banner1 = iAdBannerController.instance.CreateAdBanner( 300, 100 );

		if( GUILayout.Button("Banner Top Left", w100, h50) )
			banner1 = iAdBannerController.instance.CreateAdBanner( TextAnchor.UpperLeft );

		if( GUILayout.Button("Banner Top Center", w100, h50) )
			banner1 = iAdBannerController.instance.CreateAdBanner( TextAnchor.UpperCenter );

		if( GUILayout.Button("Banner Top Right", w100, h50) )
			banner1 = iAdBannerController.instance.CreateAdBanner( TextAnchor.UpperRight );

		if( GUILayout.Button("Banner Bottom Left", w100, h50) )
			banner1 = iAdBannerController.instance.CreateAdBanner( TextAnchor.LowerLeft );

		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();

		// Hide, Show and Destroy act on banner1 and do nothing while no banner is created.
		if( GUILayout.Button( "Hide", w100, h50 ) && banner1 != null )
			banner1.Hide();

		if( GUILayout.Button( "Show", w100, h50 ) && banner1 != null )
			banner1.Show();

		if( GUILayout.Button( "Destroy", w100, h50 ) && banner1 != null )
		{
			iAdBannerController.instance.DestroyBanner( banner1.id );
			banner1 = null;
		}

        if( GUILayout.Button( "Close", w100, h50 ) )
            Close();


		GUILayout.EndHorizontal();

	}

	public virtual void OnDestroy()
	{
		iAdBannerController.instance.removeEventListener("interstitial_ad_did_load", OnInterstisialsLoaded);
		iAdBannerController.instance.removeEventListener("interstitial_ad_action_did_finish", OnInterstisialsFinish);
	}

	private void OnInterstisialsLoaded()
	{
		// Set when the load event fires and cleared when the ad action finishes.
		IsInterstisialsAdReady = true;
	}

	private void OnInterstisialsFinish()
	{
		IsInterstisialsAdReady = false;
	}
}
