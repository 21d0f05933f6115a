// Stand-in for the ad SDKs: RevMob, Chartboost, Google Mobile Ads (AdMob) and AppLovin. Nothing is
// loaded from or sent to a network: each call prints what the SDK would do, and the SDK's load and
// display events are raised on the next frame, as an SDK calls back once its ad has loaded.
using System;
using System.Collections.Generic;
using UnityEngine;

// Runs the SDKs' callbacks on the next frames. It lives on an object of its own in the scene, so
// the callbacks still pending are forgotten with the scene.
internal class AdSdkCallbacks : MonoBehaviour
{
	const string OBJECT_NAME = "AdSdkStandIn";

	List<Action> pending = new List<Action> ();

	public static void Later (Action callback)
	{
		GameObject runner = GameObject.Find (OBJECT_NAME);
		if (runner == null) {
			runner = new GameObject (OBJECT_NAME);
			runner.AddComponent<AdSdkCallbacks> ();
		}
		runner.GetComponent<AdSdkCallbacks> ().pending.Add (callback);
	}

	// What the native plug-ins do: UnitySendMessage to the GameObject named by the game.
	public static void SendTo (string objectName, string method, string value)
	{
		Later (() => {
			GameObject target = GameObject.Find (objectName);
			if (target == null)
				return;
			if (value == null)
				target.SendMessage (method, SendMessageOptions.DontRequireReceiver);
			else
				target.SendMessage (method, value, SendMessageOptions.DontRequireReceiver);
		});
	}

	void Update ()
	{
		List<Action> due = pending;
		pending = new List<Action> ();
		foreach (Action callback in due)
			callback ();
	}
}

#region RevMob

// The event methods that RevMob sends to the listener object by name.
public interface IRevMobListener
{
	void SessionIsStarted ();
	void AdDidReceive (string revMobAdType);
	void AdDisplayed (string revMobAdType);
}

// A RevMob session. Its events go to the GameObject named in Start.
public class RevMob
{
	public enum Position { Top, Bottom }

	readonly string listener;

	RevMob (string listener)
	{
		this.listener = listener;
	}

	public static RevMob Start (Dictionary<string, string> appIds, string gameObjectName)
	{
		string appId;
		appIds.TryGetValue ("Android", out appId);
		Debug.Log ("[RevMob stand-in] start session, app id " + appId);
		AdSdkCallbacks.SendTo (gameObjectName, "SessionIsStarted", null);
		return new RevMob (gameObjectName);
	}

	public RevMobBanner CreateBanner (Position position)
	{
		Debug.Log ("[RevMob stand-in] load banner at " + position);
		AdSdkCallbacks.SendTo (listener, "AdDidReceive", "Banner");
		return new RevMobBanner (listener, position);
	}

	public RevMobFullscreen CreateFullscreen ()
	{
		Debug.Log ("[RevMob stand-in] load fullscreen");
		AdSdkCallbacks.SendTo (listener, "AdDidReceive", "Fullscreen");
		return new RevMobFullscreen ();
	}

	public RevMobFullscreen CreateVideo ()
	{
		Debug.Log ("[RevMob stand-in] load video");
		AdSdkCallbacks.SendTo (listener, "VideoLoaded", null);
		return new RevMobFullscreen ();
	}

	public RevMobFullscreen CreateRewardedVideo ()
	{
		Debug.Log ("[RevMob stand-in] load rewarded video");
		AdSdkCallbacks.SendTo (listener, "RewardedVideoLoaded", null);
		return new RevMobFullscreen ();
	}

	public void ShowFullscreen ()
	{
		Debug.Log ("[RevMob stand-in] show fullscreen");
		AdSdkCallbacks.SendTo (listener, "AdDisplayed", "Fullscreen");
	}
}

public class RevMobBanner
{
	readonly string listener;
	readonly RevMob.Position position;

	internal RevMobBanner (string listener, RevMob.Position position)
	{
		this.listener = listener;
		this.position = position;
	}

	public void Show ()
	{
		Debug.Log ("[RevMob stand-in] show banner at " + position);
		AdSdkCallbacks.SendTo (listener, "AdDisplayed", "Banner");
	}

	public void Hide ()
	{
		Debug.Log ("[RevMob stand-in] hide banner");
	}

	public void Release ()
	{
		Debug.Log ("[RevMob stand-in] release banner");
	}
}

// A loaded fullscreen ad; RevMob.ShowFullscreen shows it.
public class RevMobFullscreen
{
}

#endregion

#region Chartboost

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		// What was shown, e.g. "MoreApps Default", oldest first.
		public static readonly List<string> shown = new List<string> ();

		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;

		public static void showMoreApps (CBLocation location)
		{
			Show ("MoreApps", location);
		}

		public static void cacheInterstitial (CBLocation location)
		{
			Debug.Log ("[Chartboost stand-in] cache interstitial at " + location);
			AdSdkCallbacks.Later (() => Raise (didCacheInterstitial, location));
		}

		public static void showInterstitial (CBLocation location)
		{
			Show ("Interstitial", location);
			AdSdkCallbacks.Later (() => Raise (didDisplayInterstitial, location));
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			Debug.Log ("[Chartboost stand-in] cache rewarded video at " + location);
			AdSdkCallbacks.Later (() => Raise (didCacheRewardedVideo, location));
		}

		public static void showRewardedVideo (CBLocation location)
		{
			Show ("RewardedVideo", location);
			AdSdkCallbacks.Later (() => Raise (didDisplayRewardedVideo, location));
		}

		static void Show (string what, CBLocation location)
		{
			Debug.Log ("[Chartboost stand-in] show " + what + " at " + location);
			shown.Add (what + " " + location);
		}

		static void Raise (Action<CBLocation> handlers, CBLocation location)
		{
			if (handlers != null)
				handlers (location);
		}
	}
}

#endregion

#region Google Mobile Ads (AdMob)

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	// A banner of one ad unit. A blank ad unit id fails to load, as AdMob refuses the request.
	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;
		bool destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView (string adUnitId, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd ()
		{
			Debug.Log ("[AdMob stand-in] load banner " + adUnitId);
			AdSdkCallbacks.Later (() => {
				if (destroyed)
					return;
				if (string.IsNullOrEmpty (adUnitId)) {
					if (OnAdFailedToLoad != null)
						OnAdFailedToLoad (this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
				} else if (OnAdLoaded != null) {
					OnAdLoaded (this, EventArgs.Empty);
				}
			});
		}

		public void Show ()
		{
			Debug.Log ("[AdMob stand-in] show banner " + adUnitId + " at " + position);
		}

		public void Hide ()
		{
			Debug.Log ("[AdMob stand-in] hide banner " + adUnitId);
		}

		public void Destroy ()
		{
			Debug.Log ("[AdMob stand-in] destroy banner " + adUnitId);
			destroyed = true;
		}
	}

	// A fullscreen ad of one ad unit, shown once. A blank ad unit id fails to load.
	public class InterstitialAd
	{
		readonly string adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd ()
		{
			Debug.Log ("[AdMob stand-in] load interstitial " + adUnitId);
			AdSdkCallbacks.Later (() => {
				if (string.IsNullOrEmpty (adUnitId)) {
					if (OnAdFailedToLoad != null)
						OnAdFailedToLoad (this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
				} else if (OnAdLoaded != null) {
					OnAdLoaded (this, EventArgs.Empty);
				}
			});
		}

		public void Show ()
		{
			Debug.Log ("[AdMob stand-in] show interstitial " + adUnitId);
			AdSdkCallbacks.Later (() => {
				if (OnAdOpening != null)
					OnAdOpening (this, EventArgs.Empty);
			});
		}
	}
}

#endregion

#region AppLovin

// AppLovin sends its events as strings ("LOADEDINTER", "DISPLAYEDINTER", "LOADEDREWARDED",
// "DISPLAYEDREWARDED", "DISPLAYEDBANNER") to onAppLovinEventReceived on the listener object. This
// stand-in always loads; it never sends the SDK's load failures.
public static class AppLovin
{
	public enum Position { Top, Bottom }

	static string listener;

	public static void SetUnityAdListener (string gameObjectName)
	{
		listener = gameObjectName;
	}

	public static void InitializeSdk ()
	{
		Debug.Log ("[AppLovin stand-in] initialize sdk");
	}

	public static void PreloadInterstitial ()
	{
		Debug.Log ("[AppLovin stand-in] load interstitial");
		Send ("LOADEDINTER");
	}

	public static void ShowInterstitial ()
	{
		Debug.Log ("[AppLovin stand-in] show interstitial");
		Send ("DISPLAYEDINTER");
	}

	public static void LoadRewardedInterstitial ()
	{
		Debug.Log ("[AppLovin stand-in] load rewarded interstitial");
		Send ("LOADEDREWARDED");
	}

	public static void ShowRewardedInterstitial ()
	{
		Debug.Log ("[AppLovin stand-in] show rewarded interstitial");
		Send ("DISPLAYEDREWARDED");
	}

	public static void ShowAd (Position position)
	{
		Debug.Log ("[AppLovin stand-in] show banner at " + position);
		Send ("DISPLAYEDBANNER");
	}

	public static void HideAd ()
	{
		Debug.Log ("[AppLovin stand-in] hide banner");
	}

	static void Send (string ev)
	{
		if (listener != null)
			AdSdkCallbacks.SendTo (listener, "onAppLovinEventReceived", ev);
	}
}

#endregion
