/*
 * Links one ad slot's configuration to Chartboost. InitNetwork starts caching the slot's
 * interstitial or rewarded video, and the SDK's static cache event then marks the slot ready in
 * AdsManager. ShowAd displays the cached ad and caches the next one, and the display event logs an
 * ad-served analytics event. A banner slot is reported as failed at once. The handlers are
 * attached only while the component is enabled, so a cache finishing while it is disabled is never
 * reported.
 */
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

	/// <summary>
	/// The events are static, so a component that stayed subscribed would keep receiving every
	/// later Chartboost event.
	/// </summary>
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
			// There is no banner load event to wait for, so the failure is reported straight away.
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

	/// <summary>
	/// A banner slot matches neither branch, so ShowAd only logs.
	/// </summary>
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

	// Chartboost's events are static, so every handler keeps only those of this component's ad type.
	void DidCacheInterstitial (CBLocation location)
	{
		Cached (eAdsType.INTERSTITIAL, location);
	}

	void DidDisplayInterstitial (CBLocation location)
	{
		Displayed (eAdsType.INTERSTITIAL);
	}

	void DidCacheRewardedVideo (CBLocation location)
	{
		Cached (eAdsType.VIDEO, location);
	}

	void DidDisplayRewardedVideo (CBLocation location)
	{
		Displayed (eAdsType.VIDEO);
	}

	void Cached (eAdsType adType, CBLocation location)
	{
		// Every Chartboost component uses CBLocation.Default, so a VIDEO slot also hears an
		// interstitial being cached, and this check drops it.
		if (configuration.adType != adType)
			return;
		AdsManager.LogDebug ("Chartboost >> " + AdsManager.GetAdTypeName (adType) + " cached at " + location);
		// A rewarded video slot is also reported through SetInterstitialAdReady, keyed by the
		// slot's game state and this network.
		AdsManager.SetInterstitialAdReady (configuration.showThisAdAt, GetAdNetworkInfo ());
	}

	/// <summary>
	/// LogAdEvent puts the event under the crosspromo or the monetization category, depending on
	/// the slot's network type.
	/// </summary>
	void Displayed (eAdsType adType)
	{
		if (configuration.adType == adType)
			LogAdEvent (Constants.GA_ACTION_TYPE_AD_SERVED);
	}

	#endregion

}
