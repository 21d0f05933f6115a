/*
 * Drives the AppLovin ads of one slot through the SDK's static calls. InitNetwork names this
 * GameObject as the listener, starts the SDK and preloads the interstitial or rewarded ad, and
 * ShowAd shows one and then requests the next. The SDK's events arrive as strings in
 * onAppLovinEventReceived, which forwards loads and banner failures to AdsManager.
 */
using UnityEngine;

// AppLovin banners, interstitials and rewarded interstitials. The SDK sends its events to this
// GameObject by name, so every AppLovin component on it hears them and keeps those of its ad type.
public class ApplovinMethods : BaseAdNetwork
{
	public override void InitNetwork ()
	{
		AdsManager.LogDebug ("AppLovin >> InitNetwork " + AdsManager.GetAdTypeName (configuration.adType));

		AppLovin.SetUnityAdListener (gameObject.name);
		AppLovin.InitializeSdk ();
		// Banners load when they are shown.
		if (configuration.adType == eAdsType.INTERSTITIAL)
			AppLovin.PreloadInterstitial ();
		else if (configuration.adType == eAdsType.VIDEO)
			AppLovin.LoadRewardedInterstitial ();
	}

	public override void ShowAd ()
	{
		AdsManager.LogDebug ("AppLovin >> ShowAd " + AdsManager.GetAdTypeName (configuration.adType));

		switch (configuration.adType) {
		case eAdsType.BANNER:
			// Any gravity other than TOP shows the banner at the bottom.
			AppLovin.ShowAd (AdsManager.bannerAdGravity == eBannerAdPosition.TOP ? AppLovin.Position.Top : AppLovin.Position.Bottom);
			break;
		case eAdsType.INTERSTITIAL:
			AppLovin.ShowInterstitial ();
			AppLovin.PreloadInterstitial ();
			break;
		case eAdsType.VIDEO:
			AppLovin.ShowRewardedInterstitial ();
			AppLovin.LoadRewardedInterstitial ();
			break;
		}
	}

	public override void HideAd ()
	{
		AdsManager.LogDebug ("AppLovin >> HideAd " + AdsManager.GetAdTypeName (configuration.adType));
		if (configuration.adType == eAdsType.BANNER)
			AppLovin.HideAd ();
	}

	public override eAdsNetwork GetAdNetworkInfo ()
	{
		return eAdsNetwork.APPLOVIN;
	}

	// AppLovin's listener message.
	void onAppLovinEventReceived (string ev)
	{
		// The suffix picks the ad type: a string ending in INTER is taken only by the interstitial
		// component, and one ending in REWARDED only by the video one.
		bool mine = (ev.EndsWith ("BANNER") && configuration.adType == eAdsType.BANNER)
			|| (ev.EndsWith ("INTER") && configuration.adType == eAdsType.INTERSTITIAL)
			|| (ev.EndsWith ("REWARDED") && configuration.adType == eAdsType.VIDEO);
		if (!mine)
			return;
		AdsManager.LogDebug ("AppLovin >> " + ev + " event received.");

		// A LOADED event for a banner matches no branch and is dropped.
		if (ev.StartsWith ("LOADED") && configuration.adType != eAdsType.BANNER) {
			AdsManager.SetInterstitialAdReady (configuration.showThisAdAt, GetAdNetworkInfo ());
		} else if (ev.StartsWith ("DISPLAYED")) {
			LogAdEvent (Constants.GA_ACTION_TYPE_AD_SERVED);
		} else if (ev.StartsWith ("FAILED")) {
			LogAdEvent (Constants.GA_ACTION_TYPE_AD_FAILED);
			if (configuration.adType == eAdsType.BANNER)
				AdsManager.SetBannerAdFailed (configuration.showThisAdAt, GetAdNetworkInfo ());
		}
	}

}
