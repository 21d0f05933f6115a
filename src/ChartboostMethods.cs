using UnityEngine;
using ChartboostSDK;

// Chartboost interstitials and rewarded videos, for monetization and for cross-promotion.
// Chartboost has no banners.
public class ChartboostMethods : BaseAdNetwork
{
	void OnEnable ()
	{
		Chartboost.didCacheInterstitial += DidCacheInterstitial;
		Chartboost.didDisplayInterstitial += DidDisplayInterstitial;
		Chartboost.didCacheRewardedVideo += DidCacheRewardedVideo;
		Chartboost.didDisplayRewardedVideo += DidDisplayRewardedVideo;
	}

	void OnDisable ()
	{
		Chartboost.didCacheInterstitial -= DidCacheInterstitial;
		Chartboost.didDisplayInterstitial -= DidDisplayInterstitial;
		Chartboost.didCacheRewardedVideo -= DidCacheRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= DidDisplayRewardedVideo;
	}

	public override void InitNetwork ()
	{
		AdsManager.LogDebug ("Chartboost >> InitNetwork " + AdsManager.GetAdTypeName (configuration.adType));

		switch (configuration.adType) {
		case eAdsType.BANNER:
			AdsManager.SetBannerAdFailed (configuration.showThisAdAt, GetAdNetworkInfo ());
			break;
		case eAdsType.INTERSTITIAL:
			Chartboost.cacheInterstitial (CBLocation.Default);
			break;
		case eAdsType.VIDEO:
			Chartboost.cacheRewardedVideo (CBLocation.Default);
			break;
		}
	}

	public override void ShowAd ()
	{
		AdsManager.LogDebug ("Chartboost >> ShowAd " + AdsManager.GetAdTypeName (configuration.adType));

		// A cached ad shows once, so the next one is cached right after.
		if (configuration.adType == eAdsType.INTERSTITIAL) {
			Chartboost.showInterstitial (CBLocation.Default);
			Chartboost.cacheInterstitial (CBLocation.Default);
		} else if (configuration.adType == eAdsType.VIDEO) {
			Chartboost.showRewardedVideo (CBLocation.Default);
			Chartboost.cacheRewardedVideo (CBLocation.Default);
		}
	}

	public override void HideAd ()
	{
		// Fullscreen ads are closed by the player.
		AdsManager.LogDebug ("Chartboost >> HideAd " + AdsManager.GetAdTypeName (configuration.adType));
	}

	public override eAdsNetwork GetAdNetworkInfo ()
	{
		return eAdsNetwork.CHARTBOOST;
	}

	#region Chartboost Events Methods

	// Chartboost's events are static, so every handler first checks that it is meant for this
	// component's ad type (and that the component still exists).
	void DidCacheInterstitial (CBLocation location)
	{
		if (this == null || configuration.adType != eAdsType.INTERSTITIAL)
			return;
		AdsManager.LogDebug ("Chartboost >> Interstitial cached at " + location);
		AdsManager.SetInterstitialAdReady (configuration.showThisAdAt, GetAdNetworkInfo ());
	}

	void DidDisplayInterstitial (CBLocation location)
	{
		if (this != null && configuration.adType == eAdsType.INTERSTITIAL)
			LogAdEvent (Constants.GA_ACTION_TYPE_AD_SERVED);
	}

	void DidCacheRewardedVideo (CBLocation location)
	{
		if (this == null || configuration.adType != eAdsType.VIDEO)
			return;
		AdsManager.LogDebug ("Chartboost >> Rewarded video cached at " + location);
		AdsManager.SetInterstitialAdReady (configuration.showThisAdAt, GetAdNetworkInfo ());
	}

	void DidDisplayRewardedVideo (CBLocation location)
	{
		if (this != null && configuration.adType == eAdsType.VIDEO)
			LogAdEvent (Constants.GA_ACTION_TYPE_AD_SERVED);
	}

	#endregion

}
