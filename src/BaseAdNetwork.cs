using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the ad network components on the ad manager object. AdsManager calls InitNetwork when it
/// is enabled and ShowAd when the network's slot comes up; the network reports back through
/// AdsManager.SetInterstitialAdReady and AdsManager.SetBannerAdFailed.
/// </summary>
public abstract class BaseAdNetwork : MonoBehaviour
{
	public AdNetworkInfo configuration;

	// App ids by platform ("Android", "IOS") for networks whose SDK needs them.
	public Dictionary<string, string> appIds = new Dictionary<string, string> ();

	public abstract void InitNetwork ();

	public abstract void ShowAd ();

	public abstract void HideAd ();

	public abstract eAdsNetwork GetAdNetworkInfo ();

	// Analytics event of this network's ad, labelled "MainMenu AdMob Banner".
	public void LogAdEvent (string action)
	{
		string category = configuration.adNetworkType == eAdsNetworkType.CROSSPROMO
			? Constants.GA_CATEGORY_TYPE_CROSSPROMO : Constants.GA_CATEGORY_TYPE_MONETIZATION;
		UniversalAnalytics.LogEvent (category, action, AdsManager.Label (this), 0);
	}
}
