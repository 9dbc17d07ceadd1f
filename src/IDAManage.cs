/// <summary>
/// The iAd interstitial: Start prepares it, Load fetches an ad, Show puts it on screen.
/// </summary>
public static class IDAManage
{
	public static void Start() {
		iAdBannerController.instance.StartInterstitialAd();
	}

	public static void Load() {
		iAdBannerController.instance.LoadInterstitialAd();
	}

	public static void Show() {
		iAdBannerController.instance.ShowInterstitialAd();
	}
}
