/*
 * Drives one AdMob ad for one slot. InitNetwork builds and loads a banner view or an interstitial
 * of the configured type, ShowAd shows it, and the load handlers report back to AdsManager. A
 * loaded interstitial or video becomes ready through SetInterstitialAdReady, and a failed banner
 * hands its state to the next banner through SetBannerAdFailed. Showing an interstitial calls
 * InitNetwork again, so new load events follow each show.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

// AdMob banners, interstitials and rewarded interstitials. androidID is the ad unit id that
// AdsPlacementConfiguration gives for the slot's ad type.
public class AdmobMethods : BaseAdNetwork
{
	public string androidID;

	BannerView bannerView;
	InterstitialAd interstitial;

	public override void InitNetwork ()
	{
		AdsManager.LogDebug ("AdMob >> InitNetwork " + AdsManager.GetAdTypeName (configuration.adType));

		if (configuration.adType == eAdsType.BANNER) {
			// Destroying the previous view first keeps one banner per component when InitNetwork
			// runs again.
			if (bannerView != null)
				bannerView.Destroy ();
			// Any gravity other than TOP puts the banner at the bottom.
			AdPosition position = AdsManager.bannerAdGravity == eBannerAdPosition.TOP ? AdPosition.Top : AdPosition.Bottom;
			bannerView = new BannerView (androidID, position);
			bannerView.OnAdLoaded += HandleAdLoaded;
			bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
			bannerView.LoadAd ();
		} else {
			// Interstitials and videos are both interstitial units; the video one is rewarded.
			interstitial = new InterstitialAd (androidID);
			interstitial.OnAdLoaded += HandleAdLoaded;
			interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
			interstitial.OnAdOpening += HandleAdOpening;
			interstitial.LoadAd ();
		}
	}

	public override void ShowAd ()
	{
		AdsManager.LogDebug ("AdMob >> ShowAd " + AdsManager.GetAdTypeName (configuration.adType));

		if (configuration.adType == eAdsType.BANNER) {
			if (bannerView != null)
				bannerView.Show ();
		} else if (interstitial != null) {
			interstitial.Show ();
			// An interstitial shows once, so the next one is loaded at once.
			InitNetwork ();
		}
	}

	public override void HideAd ()
	{
		AdsManager.LogDebug ("AdMob >> HideAd " + AdsManager.GetAdTypeName (configuration.adType));
		if (configuration.adType == eAdsType.BANNER && bannerView != null)
			bannerView.Hide ();
	}

	public override eAdsNetwork GetAdNetworkInfo ()
	{
		return eAdsNetwork.ADMOB;
	}

	#region AdMob Events Methods

	void HandleAdLoaded (object sender, EventArgs args)
	{
		AdsManager.LogDebug ("AdMob >> " + AdsManager.GetAdTypeName (configuration.adType) + " loaded.");
		// Only interstitial and video loads are reported, because banners are shown on demand and
		// have no ready list.
		if (configuration.adType != eAdsType.BANNER)
			AdsManager.SetInterstitialAdReady (configuration.showThisAdAt, GetAdNetworkInfo ());
	}

	void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		AdsManager.LogDebug ("AdMob >> " + AdsManager.GetAdTypeName (configuration.adType) + " failed to load: " + args.Message);
		LogAdEvent (Constants.GA_ACTION_TYPE_AD_FAILED);
		// A failed interstitial is only logged, so it stays out of the ready list until something
		// calls InitNetwork again.
		if (configuration.adType == eAdsType.BANNER)
			AdsManager.SetBannerAdFailed (configuration.showThisAdAt, GetAdNetworkInfo ());
	}

	void HandleAdOpening (object sender, EventArgs args)
	{
		AdsManager.LogDebug ("AdMob >> " + AdsManager.GetAdTypeName (configuration.adType) + " opened.");
		LogAdEvent (Constants.GA_ACTION_TYPE_AD_SERVED);
	}

	#endregion

}
