using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the ads of each game state. It sits beside AdsPlacementConfiguration on the ad manager
/// object, disabled, until AttachConfigurationData has filled the lists and enables it.
/// </summary>
public class AdsManager : MonoBehaviour
{
	// Tag added before debug statments added to track this class.
	private const string AD_TAG = "AdsManager >> ";

	public static eBannerAdPosition bannerAdGravity = eBannerAdPosition.BOTTOM;

	public List<BaseAdNetwork> androidBannerAds = new List<BaseAdNetwork> ();
	public List<BaseAdNetwork> androidInterstitialAds = new List<BaseAdNetwork> ();
	// Only Chartboost banners land here. The build is the Android one, which shows its banners from
	// androidBannerAds.
	public List<BaseAdNetwork> iOSBannerAds = new List<BaseAdNetwork> ();

	static AdsManager instance;

	// Interstitials and videos that have loaded and not been shown since.
	List<BaseAdNetwork> readyAds = new List<BaseAdNetwork> ();
	// Banners that failed; the next one by priority takes over their state.
	List<BaseAdNetwork> failedBanners = new List<BaseAdNetwork> ();
	// States whose banner is on screen, so a replacing banner is shown at once.
	List<eGameStates> bannerShownAt = new List<eGameStates> ();

	void OnEnable ()
	{
		instance = this;

		List<BaseAdNetwork> networks = new List<BaseAdNetwork> (androidBannerAds);
		networks.AddRange (androidInterstitialAds);
		foreach (BaseAdNetwork ad in networks)
			LogDebug ("Attached " + Label (ad) + ", priority " + ad.configuration.adPriority);

		if (IsAdsFree ()) {
			LogDebug ("Ads-free bought, no network started.");
			return;
		}
		foreach (BaseAdNetwork ad in networks)
			ad.InitNetwork ();
	}

	/// <summary>
	/// Shows the banner of this state and, going up from priority 0, the first interstitial or video
	/// of this state that is ready. A shown interstitial is not ready again until it reloads.
	/// </summary>
	public static void ShowGameStateAd (eGameStates state)
	{
		if (IsAdsFree ()) {
			LogDebug ("Ads-free bought, no ad at " + GetGameStateName (state));
			return;
		}
		if (instance == null || !instance.enabled) {
			LogDebug ("No ad configuration yet, no ad at " + GetGameStateName (state));
			return;
		}

		BaseAdNetwork banner = instance.CurrentBanner (state);
		if (banner != null) {
			if (!instance.bannerShownAt.Contains (state))
				instance.bannerShownAt.Add (state);
			Show (banner);
		}

		BaseAdNetwork fullscreen = Lowest (instance.androidInterstitialAds, state, instance.readyAds.Contains);
		if (fullscreen != null) {
			instance.readyAds.Remove (fullscreen);
			Show (fullscreen);
		} else {
			LogDebug ("No interstitial or video ready at " + GetGameStateName (state));
		}
	}

	public static void SetInterstitialAdReady (eGameStates state, eAdsNetwork network)
	{
		if (instance == null)
			return;
		foreach (BaseAdNetwork ad in instance.androidInterstitialAds) {
			if (ad.configuration.showThisAdAt == state && ad.GetAdNetworkInfo () == network
				&& !instance.readyAds.Contains (ad)) {
				instance.readyAds.Add (ad);
				LogDebug ("Ready " + Label (ad));
			}
		}
	}

	/// <summary>
	/// The failed banner is skipped from now on. If it was the state's banner, the next one by
	/// priority is loaded, and shown if the state's banner was on screen.
	/// </summary>
	public static void SetBannerAdFailed (eGameStates state, eAdsNetwork network)
	{
		if (instance == null)
			return;
		BaseAdNetwork current = instance.CurrentBanner (state);
		foreach (BaseAdNetwork ad in instance.androidBannerAds) {
			if (ad.configuration.showThisAdAt == state && ad.GetAdNetworkInfo () == network
				&& !instance.failedBanners.Contains (ad)) {
				instance.failedBanners.Add (ad);
				LogDebug ("Failed " + Label (ad));
			}
		}
		if (current == null || !instance.failedBanners.Contains (current))
			return;

		BaseAdNetwork next = instance.CurrentBanner (state);
		if (next == null) {
			LogDebug ("No banner left at " + GetGameStateName (state));
			return;
		}
		LogDebug ("Banner at " + GetGameStateName (state) + " moves to " + GetAdNetworkName (next.GetAdNetworkInfo ()));
		next.InitNetwork ();
		if (instance.bannerShownAt.Contains (state))
			Show (next);
	}

	public static void LogDebug (string text)
	{
		Debug.Log ("[Ads] " + text);
	}

	public static string GetGameStateName (eGameStates state)
	{
		switch (state) {
		case eGameStates.MAINMENU:
			return "MainMenu";
		case eGameStates.GAMEOVER:
			return "GameOver";
		}
		return state.ToString ();
	}

	public static string GetAdNetworkName (eAdsNetwork network)
	{
		switch (network) {
		case eAdsNetwork.ADMOB:
			return "AdMob";
		case eAdsNetwork.CHARTBOOST:
			return "Chartboost";
		case eAdsNetwork.REVMOB:
			return "RevMob";
		case eAdsNetwork.APPLOVIN:
			return "AppLovin";
		}
		return network.ToString ();
	}

	public static string GetAdTypeName (eAdsType adType)
	{
		switch (adType) {
		case eAdsType.BANNER:
			return "Banner";
		case eAdsType.INTERSTITIAL:
			return "Interstitial";
		case eAdsType.VIDEO:
			return "Video";
		}
		return adType.ToString ();
	}

	// The state's banner: the one of lowest priority that has not failed.
	BaseAdNetwork CurrentBanner (eGameStates state)
	{
		return Lowest (androidBannerAds, state, ad => !failedBanners.Contains (ad));
	}

	// The state's network of lowest priority among those that can serve.
	static BaseAdNetwork Lowest (List<BaseAdNetwork> ads, eGameStates state, System.Predicate<BaseAdNetwork> canServe)
	{
		BaseAdNetwork lowest = null;
		foreach (BaseAdNetwork ad in ads) {
			if (ad.configuration.showThisAdAt == state && canServe (ad)
				&& (lowest == null || ad.configuration.adPriority < lowest.configuration.adPriority))
				lowest = ad;
		}
		return lowest;
	}

	static void Show (BaseAdNetwork ad)
	{
		LogDebug ("Show " + Label (ad));
		ad.LogAdEvent (Constants.GA_ACTION_TYPE_AD_SHOWCALL);
		ad.ShowAd ();
	}

	// "MainMenu AdMob Banner": the label of the analytics events.
	public static string Label (BaseAdNetwork ad)
	{
		return GetGameStateName (ad.configuration.showThisAdAt) + " " + GetAdNetworkName (ad.GetAdNetworkInfo ())
			+ " " + GetAdTypeName (ad.configuration.adType);
	}

	static bool IsAdsFree ()
	{
		return PlayerPrefs.GetString (InAppPurchases.ADS_FREE) == "true";
	}
}
