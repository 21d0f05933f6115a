/*
 * Connects the RevMob SDK to the ad manager's BaseAdNetwork contract. InitNetwork, ShowAd and
 * HideAd switch on configuration.adType to create, show or release banner and fullscreen objects.
 * The RevMob callbacks report readiness, failures, displays and clicks back to AdsManager and
 * UniversalAnalytics. Starting the SDK is delayed: OnEnable schedules InitializeSDKHere 1.5
 * seconds later, and that method stores the session in a static field. Until then the banner and
 * interstitial branches of InitNetwork create nothing. The video branches and several handlers
 * call the session without a check, so they depend on it already existing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Every Ad network has different kind of metods. So, you can manage the specific method in a Derived class.
// As an example, we have created these derived classes for ad network.
public class RevMobMethods : BaseAdNetwork, IRevMobListener
{
	// Tag added before debug statments added to track this class.
	private const string AD_TAG = "RevMob >> ";

	// Ad Network Name defined in eAdsNetwork enum.
	public const eAdsNetwork adNetwork = eAdsNetwork.REVMOB;

	/// <summary>
	/// Serializable so Unity can store its two string fields as part of whatever object holds one.
	/// </summary>
	[System.Serializable]
	public class RevMobKeys
	{
		public string bannerID;
		public string interstiaialID;
	}

	/// <summary>
	/// The new modifier hides BaseAdNetwork's appIds, so code that reads appIds through a
	/// BaseAdNetwork reference sees the base member, not this table. RevMob.Start receives this
	/// dictionary, keyed by platform name.
	/// </summary>
	public new Dictionary<string, string> appIds = new Dictionary<string, string>{
		{ "Android" , "YOUR_REVMOB_ANDROID_APP_ID" },
		{ "IOS"     , ""}
	};

	/// <summary>
	/// These SDK objects are static, so every instance of this class shares them, and the latest
	/// assignment from any instance replaces the earlier one.
	/// </summary>
	static RevMob revmob;
	static RevMobFullscreen interstitialAd;
	static RevMobFullscreen video;
	static RevMobFullscreen rewardedVideo;
	static RevMobBanner bannerView;
	
	private string androidID;
	private string iOSID;
	private string WP8ID;
	
	void Start ()
	{
		
	}
	
	void OnEnable ()
	{
		// Invoke finds the method by its string name, so renaming InitializeSDKHere makes the
		// delayed start stop happening without a compile error. Each enable schedules another
		// start.
		Invoke("InitializeSDKHere", 1.5f);
	}
	
	void InitializeSDKHere ()
	{
		// The GameObject's current name is passed to the SDK together with the id table.
		revmob = RevMob.Start(appIds, gameObject.name);
	}

	void Awake ()
	{
		
	}
	
	/// <summary>
	/// Inits the network like SDK initialization if any.
	/// </summary>
	public override void InitNetwork ()
	{
		// Only BANNER, INTERSTITIAL and VIDEO are handled; any other ad type makes this method do
		// nothing.
		switch (configuration.adType) {
			
		case eAdsType.BANNER:
			AdsManager.LogDebug ("RevMob >> InitNetwork " + "Banner");
			// Banner placement comes from the global AdsManager.bannerAdGravity. A value other
			// than BOTTOM or TOP creates no banner and leaves bannerView as it was.
			if (AdsManager.bannerAdGravity == eBannerAdPosition.BOTTOM) {
				if (revmob != null)
					bannerView = revmob.CreateBanner (RevMob.Position.Bottom);
			} else if (AdsManager.bannerAdGravity == eBannerAdPosition.TOP) {
				if (revmob != null)
					bannerView = revmob.CreateBanner (RevMob.Position.Top);
			}
			break;
			
		case eAdsType.INTERSTITIAL:
			AdsManager.LogDebug ("RevMob >> InitNetwork " + "Interstitial");
			if (revmob != null)
				interstitialAd = revmob.CreateFullscreen ();
			break;
			
		case eAdsType.VIDEO:
			AdsManager.LogDebug ("RevMob >> InitNetwork " + "Video");
			// The return values are not kept; the video and rewardedVideo fields are not assigned
			// here.
			revmob.CreateVideo ();
			revmob.CreateRewardedVideo ();
			break;
		}
	}
	
	public override void ShowAd ()
	{
		switch (configuration.adType) {
			
		case eAdsType.BANNER:
			AdsManager.LogDebug ("RevMob >> ShowAd " + "Banner");
			if (bannerView != null)
				bannerView.Show ();
			break;
			
		case eAdsType.INTERSTITIAL:
			AdsManager.LogDebug ("RevMob >> ShowAd " + "Interstitial");
			// Right after showing, a new fullscreen is created so the next ShowAd has one
			// prepared. The VIDEO case below runs the same two steps.
			revmob.ShowFullscreen ();
			interstitialAd = revmob.CreateFullscreen ();
			break;
			
		case eAdsType.VIDEO:
			AdsManager.LogDebug ("RevMob >> ShowAd " + "Video");
			revmob.ShowFullscreen ();
			interstitialAd = revmob.CreateFullscreen ();
			break;
		}
	}
	
	public override void HideAd ()
	{
		switch (configuration.adType) {
			
		case eAdsType.BANNER:
			AdsManager.LogDebug ("RevMob >> HideAd " + "Banner");
			// Hide, then Release, then null: ShowAd checks for null, so it does nothing until
			// InitNetwork or SessionIsStarted creates a new banner. This step needs a banner
			// created earlier.
			bannerView.Hide ();
			bannerView.Release ();
			bannerView = null;
			break;
			
		case eAdsType.INTERSTITIAL:
			AdsManager.LogDebug ("RevMob >> HideAd " + "Interstitial");
			break;
			
		case eAdsType.VIDEO:
			AdsManager.LogDebug ("RevMob >> HideAd " + "Video");
			break;
		}
	}

	public override eAdsNetwork GetAdNetworkInfo ()
	{
		// Returns the same value as the adNetwork constant.
		return eAdsNetwork.REVMOB;
	}
	#region RevMob Events Methods
	
	/// <summary>
	/// Notifies that the Session is started and SDK is ready to show ads.
	/// </summary>
	public void SessionIsStarted ()
	{
		AdsManager.LogDebug ("RevMob >> Session event received.");

		// Repeats InitNetwork's creation steps once the session is up. It also marks interstitial
		// and video ready for configuration.showThisAdAt. The banner case is not marked ready
		// here; AdDidReceive handles that.
		switch (configuration.adType) {
						
		case eAdsType.BANNER:
			AdsManager.LogDebug ("RevMob >> InitNetwork " + "Banner");
			if (AdsManager.bannerAdGravity == eBannerAdPosition.BOTTOM) {
				if (revmob != null)
					bannerView = revmob.CreateBanner (RevMob.Position.Bottom);
			} else if (AdsManager.bannerAdGravity == eBannerAdPosition.TOP) {
				if (revmob != null)
					bannerView = revmob.CreateBanner (RevMob.Position.Top);
			}
			break;
						
		case eAdsType.INTERSTITIAL:
			AdsManager.LogDebug ("RevMob >> InitNetwork " + "Interstitial");
			interstitialAd = revmob.CreateFullscreen ();
			AdsManager.SetInterstitialAdReady (configuration.showThisAdAt, GetAdNetworkInfo ());
			break;
						
		case eAdsType.VIDEO:
			AdsManager.LogDebug ("RevMob >> InitNetwork " + "Video");
			revmob.CreateVideo ();
			revmob.CreateRewardedVideo ();
			AdsManager.SetInterstitialAdReady (configuration.showThisAdAt, GetAdNetworkInfo ());
			break;
		}
	}

	public void SessionNotStarted (string revMobAdType)
	{
		AdsManager.LogDebug ("RevMob >> Interstitial Failed to load: " + revMobAdType);

		// The category depends on whether this network is configured as cross-promotion. The label
		// joins the game-state, network and ad-type names with single spaces, and the value is
		// always 0.
		if (configuration.adNetworkType == eAdsNetworkType.CROSSPROMO)
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_CROSSPROMO,
			                             Constants.GA_ACTION_TYPE_AD_FAILED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
		else
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_MONETIZATION,
			                             Constants.GA_ACTION_TYPE_AD_FAILED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
	}

	public void AdDidReceive (string revMobAdType)
	{
		// Shows any existing banner, whatever revMobAdType names. It then marks an interstitial
		// ready for configuration.showThisAdAt in every case.
		if (bannerView != null)
			bannerView.Show ();
		AdsManager.LogDebug ("RevMob >> InterstitialAdLoaded event received.");

		AdsManager.SetInterstitialAdReady(configuration.showThisAdAt, GetAdNetworkInfo());
	}

	public void AdDidFail (string revMobAdType)
	{
		AdsManager.LogDebug ("RevMob >> InterstitialAdClosed event received.");

		// Prepares a new fullscreen. It then reports a banner failure to AdsManager and logs a
		// failed event, whatever revMobAdType names.
		interstitialAd = revmob.CreateFullscreen ();

		AdsManager.LogDebug ("RevMob >> Banner Failed to load: " + revMobAdType);

		AdsManager.SetBannerAdFailed (configuration.showThisAdAt, GetAdNetworkInfo ());

		if (configuration.adNetworkType == eAdsNetworkType.CROSSPROMO)
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_CROSSPROMO,
			                             Constants.GA_ACTION_TYPE_AD_FAILED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
		else
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_MONETIZATION,
			                             Constants.GA_ACTION_TYPE_AD_FAILED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
	}

	public void AdDisplayed (string revMobAdType)
	{
		AdsManager.LogDebug ("RevMob >> InterstitialAdOpened event received.");

		// Same label format as the failure events, but logged under the served action.
		if (configuration.adNetworkType == eAdsNetworkType.CROSSPROMO)
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_CROSSPROMO,
			                             Constants.GA_ACTION_TYPE_AD_SERVED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
		else
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_MONETIZATION,
			                             Constants.GA_ACTION_TYPE_AD_SERVED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
	}

	public void UserClickedInTheAd (string revMobAdType)
	{
		Debug.Log ("Ad clicked.");
	}

	public void UserClosedTheAd (string revMobAdType)
	{
		AdsManager.LogDebug ("RevMob >> InterstitialAdClosed event received.");
		
		// A closed fullscreen is replaced right away so the next ShowAd has one prepared.
		interstitialAd = revmob.CreateFullscreen ();
		
		AdsManager.LogDebug ("RevMob >> InterstitialAdClosing event received.");
	}

	public void InstallDidFail (string message)
	{
		AdsManager.LogDebug ("RevMob >> InterstitialAdLeftApplication event received.");

		// Records the event under the clicked action, with the same category choice and label
		// format as the other analytics calls.
		if (configuration.adNetworkType == eAdsNetworkType.CROSSPROMO)
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_CROSSPROMO,
			                             Constants.GA_ACTION_TYPE_AD_CLICKED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
		else
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_MONETIZATION,
			                             Constants.GA_ACTION_TYPE_AD_CLICKED,
			                             AdsManager.GetGameStateName (configuration.showThisAdAt) 
			      + " " + AdsManager.GetAdNetworkName (GetAdNetworkInfo ())
			      + " " + AdsManager.GetAdTypeName (configuration.adType), 0);
		}
	}

	/// <summary>
	/// The video and rewarded-video callbacks from here on only write debug logs and change no
	/// state.
	/// </summary>
	public void RewardedVideoLoaded ()
	{
		AdsManager.LogDebug ("RevMob >> RewardedVideoLoaded event received.");
	}

	public void RewardedVideoNotCompletelyLoaded ()
	{
		AdsManager.LogDebug ("RevMob >> RewardedVideoNotCompletelyLoaded event received.");
	}

	public void RewardedVideoStarted ()
	{
		AdsManager.LogDebug ("RevMob >> RewardedVideoStarted event received.");
	}

	public void RewardedVideoFinished ()
	{
		AdsManager.LogDebug ("RevMob >> RewardedVideoFinished event received.");
	}

	public void RewardedVideoCompleted ()
	{
		AdsManager.LogDebug ("RevMob >> RewardedVideoCompleted event received.");
	}

	public void RewardedPreRollDisplayed ()
	{
		AdsManager.LogDebug ("RevMob >> RewardedPreRollDisplayed event received.");
	}

	public void VideoLoaded ()
	{
		AdsManager.LogDebug ("RevMob >> VideoLoaded event received.");
	}

	public void VideoNotCompletelyLoaded ()
	{
		AdsManager.LogDebug ("RevMob >> VideoNotCompletelyLoaded event received.");
	}

	public void VideoStarted ()
	{
		AdsManager.LogDebug ("RevMob >> VideoStarted event received.");
	}

	public void VideoFinished ()
	{
		AdsManager.LogDebug ("RevMob >> VideoFinished event received.");
	}

	public void InstallDidReceive (string message)
	{
		AdsManager.LogDebug ("RevMob >> Install received event received.");
	}
	#endregion
}
