using UnityEngine;

/// <summary>
/// The game's wrapper of AdMob: the fallback interstitial and the top banner.
/// Globals.isAdmobCached is true while an interstitial is loaded and not yet shown.
/// </summary>
public class TPAdmobManager {
	
	private static readonly string interstitialUnitId = "YOUR_ADMOB_INTERSTITIAL_ID";
	private static readonly string bannerUnitId = "YOUR_ADMOB_BANNER_ID";
	
	public static void Init() {
		AdMob.init("YOUR_ADMOB_APP_ID");
	}
	
	/// <summary>
	/// Without force, nothing is requested while an interstitial is loaded.
	/// </summary>
	public static void RequestInterstitial(bool force) {
		if(force || !Globals.isAdmobCached)
			AdMob.requestInterstitial(interstitialUnitId, interstitialLoaded);
	}
	
	public static void ShowInterstitial() {
		AdMob.showInterstitial();
		Globals.isAdmobCached = false;
	}
	
	/// <summary>
	/// A smart banner spans the screen's width.
	/// </summary>
	public static void ShowTopBanner(bool smartBanner) {
		AdMob.showBanner(bannerUnitId, smartBanner);
	}
	
	public static void HideBanner() {
		AdMob.hideBanner();
	}
	
	static void interstitialLoaded() {
		Globals.isAdmobCached = true;
	}
}
