/*
 * Fetches an ad-mediation configuration for this app from a Parse REST endpoint, caches it in
 * PlayerPrefs for a day, and turns it into ad-network components on this GameObject. Start raises
 * UpdateAdsConfiguration, and the next Update calls GetAdMediation, which either replays the
 * cached response or starts the WWW request through CallForConf and AdMediationRequest. Every
 * outcome lands in AdServerResponse. On success it reads the per-network keys and the adNetwork
 * JSON from the results, builds an AdsConfiguration and hands it to AttachConfigurationData. That
 * method destroys the previous network components, calls SetAdNetwork once per configured
 * game-state slot and then enables AdsManager.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Linq;
using System;

using System.Text;
using System.Security.Cryptography;

/// <summary>
/// With ExecuteInEditMode, Start and Update also run in the editor outside play mode, so the
/// fetch-and-attach cycle can run there too.
/// </summary>
[ExecuteInEditMode]
public class AdsPlacementConfiguration : MonoBehaviour
{
	/// <summary>
	/// Sent by CallForConf as the Parse application and REST key headers.
	/// </summary>
	private const string PARSE_APP_ID = "YOUR_PARSE_APP_ID";
	private const string PARSEREST_API_KEY = "YOUR_PARSE_REST_API_KEY";
	private const string PARSE_APP_ID_iOS = "YOUR_PARSE_APP_ID_IOS";
	private const string PARSEREST_API_KEY_iOS = "YOUR_PARSE_REST_API_KEY_IOS";
	private const string APP_ID_KEY = "X-Parse-Application-Id";
	private const string REST_API_ID_KEY = "X-Parse-REST-API-Key";
	private const string CONTENT_TYPE_KEY = "Content-Type";
	private const string CONTENT_TYPE_JSON = "application/json";
	/// <summary>
	/// BASE_URL only seeds serverURL; CallForConf reads serverURL and appends CLASSES and the
	/// filter to it.
	/// </summary>
	private const string BASE_URL = "https://parseapi.back4app.com/";
	private const string CLASSES = "classes/AdMediation";



	/// <summary>
	/// Receives the network components that SetAdNetwork creates, in its ad lists.
	/// </summary>
	public AdsManager adsManager;
	// Parse server the configuration is fetched from; the player points it at the local stand-in.
	public string serverURL = BASE_URL;

	/// <summary>
	/// For the banner and interstitial lists, index 0 maps to the configuration's slot1 and index 1
	/// to slot2. The rewarded list maps only index 0 to slot1. AttachConfigurationData gives later
	/// entries no network.
	/// </summary>
	public List<eGameStates> bannerSlots = new List<eGameStates> ();
	public List<eGameStates> interstitialSlots = new List<eGameStates> ();
	public List<eGameStates> rewardedvideoSlots = new List<eGameStates> ();
	public List<eGameStates> nativeadSlots = new List<eGameStates> ();

	public static bool isdebugEnabled = false;

	/// <summary>
	/// Ad unit keys copied from the server results by AdServerResponse and read by SetAdNetwork, so
	/// they must be filled before it runs.
	/// </summary>
	string admobBannerid; 
	string admobInterstitialid;
	string admobInterstitialRewardedid;
	string admobRevmobid;
	
	/// <summary>
	/// One-shot request flag: Update clears it and reloads the configuration, so setting it again
	/// triggers another reload on the next frame.
	/// </summary>
	public bool UpdateAdsConfiguration = false;
	
	/// <summary>
	/// Scratch values for GetAdMediation's age check of the cached response.
	/// </summary>
	DateTime currentDate = System.DateTime.Now;
	DateTime oldDate;

	void Start ()
	{
		UpdateAdsConfiguration = true;
		
	}
	void CallForConf ()
	{
		string URL = serverURL + CLASSES; 
		// Filters AdMediation rows by buildId equal to the bundle identifier, e.g.
		// com.example.game gives classes/AdMediation?where={"buildId":"com.example.game"}.
		string filterURL = "?where={\"buildId\":\"" + Application.bundleIdentifier +"\"}"; 
		URL += filterURL; //append the filter url to the main one 
		
		//build the header 
		Dictionary<string, string> headers = new Dictionary<string, string> (); 
		
		headers.Add (APP_ID_KEY, PARSE_APP_ID); 
		
		headers.Add (REST_API_ID_KEY, PARSEREST_API_KEY); 
		
		headers.Add (CONTENT_TYPE_KEY, CONTENT_TYPE_JSON); 
		
		// WWW with null post data issues a GET carrying these headers; the coroutine waits for it
		// and routes the result.
		WWW api_call = new WWW (URL, null, headers); 

		StartCoroutine (AdMediationRequest (api_call)); 
	}
	void GetAdMediation ()
	{
		// The first call ever stamps adslTime with the current time. The age is then zero, so a
		// request goes out only because no response is cached yet.
		if (!PlayerPrefs.HasKey ("adslTime")) {
			PlayerPrefs.SetString("adslTime",System.DateTime.Now.ToBinary().ToString());
		}
		
		currentDate = System.DateTime.Now;
		// adslTime holds DateTime.ToBinary written as a long in text, so it round-trips through
		// long.Parse and FromBinary.
		oldDate = DateTime.FromBinary (long.Parse (PlayerPrefs.GetString ("adslTime")));
		TimeSpan difference = currentDate.Subtract (oldDate);
		Debug.Log (difference.Ticks);

		// Days counts whole days, so a response stamped 23 hours ago is reused, while one 25 hours
		// old (Days = 1) triggers a new request. The stamp is reset before that request, so if it
		// fails, later launches that day replay the response cached earlier.
		if (difference.Days > 0) {
			PlayerPrefs.SetString("adslTime",System.DateTime.Now.ToBinary().ToString());
			CallForConf ();
		} else if (PlayerPrefs.HasKey ("AdServerResponse")) {
			AdServerResponse (true, PlayerPrefs.GetString ("AdServerResponse"));
		} else {

			CallForConf ();
		}
	}
	IEnumerator AdMediationRequest (WWW www)
	{
		// Yields until the download finishes; a null error means success. Only successful bodies
		// are cached, after AdServerResponse has already used them.
		yield return www;
		
		if (www.error == null) {
			Debug.Log ("WWW Ok!: " + www.text);
			AdServerResponse (true, www.text); 
			PlayerPrefs.SetString("AdServerResponse",www.text);
		} else {
			Debug.Log ("WWW Error!: " + www.error);
			AdServerResponse (false, www.error); 
		}    
	}
	// To Remove old AdNetwork configuration from AdManager GameObject
	public void RemoveOldConfiguration ()
	{
		// Destroy takes effect at the end of the frame, so the old components still exist while
		// SetAdNetwork adds new ones. Clearing the manager's lists below drops them from those
		// lists at once.
		RevMobMethods[] revMobMethods =  gameObject.GetComponents<RevMobMethods> ();
		foreach (RevMobMethods revMobMethod in revMobMethods) {
			Destroy (revMobMethod);	
		}
		
		ChartboostMethods[] chartboostMethods =  gameObject.GetComponents<ChartboostMethods> ();			
		foreach (ChartboostMethods chartboostMethod in chartboostMethods) {
			Destroy (chartboostMethod);	
		}
		
		AdmobMethods[] admobMethods =  gameObject.GetComponents<AdmobMethods> ();
		foreach (AdmobMethods admobMethod in admobMethods) {
			Destroy (admobMethod);	
		}
		
		ApplovinMethods[] applovinMethods =  gameObject.GetComponents<ApplovinMethods> ();	
		
		foreach (ApplovinMethods applovinMethod in applovinMethods) {
			Destroy (applovinMethod);	
		}
		
		GetComponent<AdsManager> ().androidBannerAds.Clear ();
		GetComponent<AdsManager> ().androidInterstitialAds.Clear ();
	}
	void Update ()
	{		
		if (UpdateAdsConfiguration) {
			
			// Clearing the flag before the work makes each raise of the flag produce exactly one
			// reload.
			UpdateAdsConfiguration = false;
			GetAdMediation ();
		}
	}


	
	// Sets the Ad Network for this game state  
	public void SetAdNetwork (string slot, eGameStates val, eAdsType adType)
	{
		// slot is a comma-separated list of network codes in priority order. Each recognised code
		// adds a new component, and codes match exactly, so "am, rm" leaves " rm" unmatched.
		// Example: "am,rm" for BANNER adds an AdmobMethods with adPriority 0 and a RevMobMethods
		// with adPriority 1 to androidBannerAds.
		string[] networks = slot.Split (',');
		int i = 0;
		foreach (string network in networks) {
			
			if (network == "am") {
				// To add Admob
				AdmobMethods admobAds = gameObject.AddComponent<AdmobMethods> ();
				admobAds.configuration = new AdNetworkInfo ();
				admobAds.configuration.showThisAdAt = val;
				admobAds.configuration.adNetworkType = eAdsNetworkType.MONETIZATION;
				admobAds.configuration.adPriority = i;
				
				// Any adType other than BANNER or INTERSTITIAL is treated as VIDEO and goes to the
				// interstitial list with the rewarded key.
				if (adType == eAdsType.BANNER) {
					admobAds.configuration.adType = eAdsType.BANNER;
					admobAds.androidID = admobBannerid;
					adsManager.androidBannerAds.Add (admobAds);
				} else if (adType == eAdsType.INTERSTITIAL) {
					admobAds.configuration.adType = eAdsType.INTERSTITIAL;
					admobAds.androidID = admobInterstitialid;
					adsManager.androidInterstitialAds.Add (admobAds);								
				}
				else{
					admobAds.configuration.adType = eAdsType.VIDEO;
					admobAds.androidID =admobInterstitialRewardedid;
					adsManager.androidInterstitialAds.Add (admobAds);
				}
				
				
			}
			if (network == "cb") {
				// To add Chartboost
				ChartboostMethods chartboostAds = gameObject.AddComponent<ChartboostMethods> ();
				chartboostAds.configuration = new AdNetworkInfo ();
				chartboostAds.configuration.showThisAdAt = val;
				chartboostAds.configuration.adNetworkType = eAdsNetworkType.MONETIZATION;
				chartboostAds.configuration.adPriority = i;
				
				if (adType == eAdsType.BANNER) {
					chartboostAds.configuration.adType = eAdsType.BANNER;
					adsManager.iOSBannerAds.Add (chartboostAds);
				} else if (adType == eAdsType.INTERSTITIAL) {
					chartboostAds.configuration.adType = eAdsType.INTERSTITIAL;
					adsManager.androidInterstitialAds.Add (chartboostAds);								
				}
				else{
					chartboostAds.configuration.adType = eAdsType.VIDEO;
					adsManager.androidInterstitialAds.Add (chartboostAds);
				}

			} 
			// cp also adds a ChartboostMethods, but it is always a cross-promotion interstitial,
			// whatever adType was passed.
			if (network == "cp") {
				// To add Chartboost
				ChartboostMethods chartboostAds = gameObject.AddComponent<ChartboostMethods> ();
				chartboostAds.configuration = new AdNetworkInfo ();
				chartboostAds.configuration.showThisAdAt = val;
				chartboostAds.configuration.adNetworkType = eAdsNetworkType.CROSSPROMO;
				chartboostAds.configuration.adPriority = i;
				chartboostAds.configuration.adType = eAdsType.INTERSTITIAL;
				adsManager.androidInterstitialAds.Add (chartboostAds);
				
			} 
			if (network == "rm") {
				// To add Revmob
				RevMobMethods revmobAds = gameObject.AddComponent<RevMobMethods> ();
				revmobAds.configuration = new AdNetworkInfo ();
				revmobAds.configuration.showThisAdAt = val;
				// The RevMob id is stored in appIds under "Android" instead of per ad type, so
				// every RevMob component created here gets the same id.
				revmobAds.appIds ["Android"] = admobRevmobid;
				revmobAds.configuration.adNetworkType = eAdsNetworkType.MONETIZATION;
				revmobAds.configuration.adPriority = i;
				
				if (adType == eAdsType.BANNER) {
					revmobAds.configuration.adType = eAdsType.BANNER;
					adsManager.androidBannerAds.Add (revmobAds);
				} else if (adType == eAdsType.INTERSTITIAL) {
					revmobAds.configuration.adType = eAdsType.INTERSTITIAL;
					adsManager.androidInterstitialAds.Add (revmobAds);								
				}else{
					revmobAds.configuration.adType = eAdsType.VIDEO;
					adsManager.androidInterstitialAds.Add (revmobAds);
				}
				
				
			} 
			if (network == "al") {
				// To add Applovin
				ApplovinMethods  applovinAds =  gameObject.AddComponent<ApplovinMethods> ();
				applovinAds.configuration = new AdNetworkInfo ();
				applovinAds.configuration.showThisAdAt = val;
				applovinAds.configuration.adNetworkType = eAdsNetworkType.MONETIZATION;
				applovinAds.configuration.adPriority = i;
				
				if (adType == eAdsType.BANNER) {
					applovinAds.configuration.adType = eAdsType.BANNER;
					adsManager.androidBannerAds.Add (applovinAds);
				} else if (adType == eAdsType.INTERSTITIAL) {
					applovinAds.configuration.adType = eAdsType.INTERSTITIAL;
					adsManager.androidInterstitialAds.Add (applovinAds);								
				}
				else{
					applovinAds.configuration.adType = eAdsType.VIDEO;
					adsManager.androidInterstitialAds.Add (applovinAds);
				}
				
				
			}
			
			// i advances for every entry, matched or not, so "xx,am" gives the AdmobMethods
			// adPriority 1.
			i++;
		}
		
	}// end SetAdNetwork

	// Called from AdServerResponse after we receive proper response from Ad webserver	
	public void AttachConfigurationData (AdsConfiguration conf)
	{
		// remove old AdNetwork configuration
		RemoveOldConfiguration ();
		// banner slots
		for (int banners = 0; banners < bannerSlots.Count; banners ++) {
			eGameStates val = bannerSlots [banners];
			
			if (banners == 0)
				SetAdNetwork (conf.banner.slot1, val, eAdsType.BANNER);				
			else if (banners == 1)
				SetAdNetwork (conf.banner.slot2, val, eAdsType.BANNER);
				
			
		}
		// interstitial slots
		for (int inter = 0; inter < interstitialSlots.Count; inter ++) {
			eGameStates val = interstitialSlots [inter];
			
			if (inter == 0)
				SetAdNetwork (conf.interstitial.slot1, val, eAdsType.INTERSTITIAL);				
			else if (inter == 1)
				SetAdNetwork (conf.interstitial.slot2, val, eAdsType.INTERSTITIAL);
			
			
		}
		// rewardedvideo slots
		for (int rewarded = 0; rewarded < rewardedvideoSlots.Count; rewarded ++) {
			eGameStates val = rewardedvideoSlots [rewarded];
			
			if (rewarded == 0)
				SetAdNetwork (conf.rewardedvideo.slot1, val, eAdsType.VIDEO);				 
			
		}
		// nativead slots
		for (int nativeAds = 0; nativeAds < nativeadSlots.Count; nativeAds ++) {
			eGameStates val = nativeadSlots [nativeAds];
		}		
		
		
		// AdsManager is enabled only after all network components and list entries are in place.
		GetComponent<AdsManager> ().enabled = true;
		
	}
	

	// Called after the response from the webservice or with the cached response
	public void AdServerResponse (bool status, string response)
	{
		// A failed fetch (status false) does nothing here, so this class does not enable
		// AdsManager on that path.
		if (status) {
			JSONObject jsonROOT = new JSONObject (response);

			// results is an array in ROOT Object
			int resultsArrayIndex = jsonROOT.keys.IndexOf ("results");
			// Without a results key nothing further happens.
			if (resultsArrayIndex >= 0) {
				// results Array
				JSONObject jsonResultsArray = jsonROOT.list [resultsArrayIndex];
				// An empty results array means no row matched this build id. AdsManager is enabled
				// without attaching any networks.
				if (jsonResultsArray.list.Count > 0) {
					foreach(JSONObject element in jsonResultsArray.list)
					{            
						// Each element overwrites the same fields, so with several results the
						// last one wins. response is reused to hold that element's adNetwork value
						// printed as JSON, and that value is what gets deserialized below.
						resultsArrayIndex = element.keys.IndexOf ("adNetwork");
						response =  element.list[resultsArrayIndex].Print(false);	
						resultsArrayIndex = element.keys.IndexOf ("adMobBannerKey");
						// Print returns the JSON form, so string values come back quoted;
						// stripping the quotes leaves the bare key.
						admobBannerid =  element.list[resultsArrayIndex].Print(false).Replace("\"",string.Empty);
						resultsArrayIndex = element.keys.IndexOf ("adMobInterstitialKey");
						admobInterstitialid =  element.list[resultsArrayIndex].Print(false).Replace("\"",string.Empty);
						resultsArrayIndex = element.keys.IndexOf ("revMobKey");
						admobRevmobid =  element.list[resultsArrayIndex].Print(false).Replace("\"",string.Empty);

						resultsArrayIndex = element.keys.IndexOf ("adMobInterstitialRewarded");
						admobInterstitialRewardedid =  element.list[resultsArrayIndex].Print(false).Replace("\"",string.Empty);
					}
					jsonROOT.Clear();

					// Example: adNetwork
					// {"banner":{"slot1":"am,rm"},"interstitial":{"slot1":"cb"}} yields a Banner
					// with slot1 "am,rm" and slot2 null, an Interstitial with slot1 "cb", and null
					// rewardedvideo and nativead.
					Dictionary<string, object> json = ANMiniJSON.Json.Deserialize (response) as Dictionary<string, object>;
					
					AdsConfiguration a = new AdsConfiguration ();
					
					if (json.ContainsKey ("banner")) {						
						Dictionary<string, object> ban = json ["banner"] as Dictionary<string, object>;
						
						a.banner = new Banner ();
						
						if (ban.ContainsKey ("slot1")) {
							a.banner.slot1 = ban ["slot1"].ToString ();
						}
						if (ban.ContainsKey ("slot2")) {
							a.banner.slot2 = ban ["slot2"].ToString ();
						}
					}
					
					if (json.ContainsKey ("interstitial")) {
						
						Dictionary<string, object> inter = json ["interstitial"] as Dictionary<string, object>;
						
						a.interstitial = new Interstitial ();
						
						if (inter.ContainsKey ("slot1")) {
							a.interstitial.slot1 = inter ["slot1"].ToString ();
						}
						if (inter.ContainsKey ("slot2")) {
							a.interstitial.slot2 = inter ["slot2"].ToString ();
						}
					}
					if (json.ContainsKey ("rewardedvideo")) {					
						Dictionary<string, object> rewarded = json ["rewardedvideo"] as Dictionary<string, object>;					
						a.rewardedvideo = new Rewardedvideo ();					
						if (rewarded.ContainsKey ("slot1")) {
							a.rewardedvideo.slot1 = rewarded ["slot1"].ToString ();
						}
					}
					if (json.ContainsKey ("nativead")) {
						
						Dictionary<string, object> native = json ["nativead"] as Dictionary<string, object>;
						
						a.nativead = new Nativead ();
						
						if (native.ContainsKey ("slot1")) {
							a.nativead.slot1 = native ["slot1"].ToString ();
						}
						if (native.ContainsKey ("slot2")) {
							a.nativead.slot2 = native ["slot2"].ToString ();
						}
					}					

					AttachConfigurationData (a);
				} else {
					GetComponent<AdsManager> ().enabled = true;
				
				}
			}
		}
	
		
	}
	
}

/// <summary>
/// Returns every value of enum type T as a typed sequence.
/// </summary>
public static class EnumUtil
{
	public static IEnumerable<T> GetValues<T> ()
	{
		return Enum.GetValues (typeof(T)).Cast<T> ();
	}
}

/// <summary>
/// Each slot string holds comma-separated network codes in the form SetAdNetwork splits. A key
/// missing from the JSON leaves its property null.
/// </summary>
public class Banner
{
	public string slot1 { get; set; }
	public string slot2 { get; set; }
}

public class Interstitial
{
	public string slot1 { get; set; }
	public string slot2 { get; set; }
}

public class Rewardedvideo
{
	public string slot1 { get; set; }
}

public class Nativead
{
	public string slot1 { get; set; }
	public string slot2 { get; set; }
}

/// <summary>
/// Each section stays null when the adNetwork JSON lacks its key.
/// </summary>
public class AdsConfiguration
{
	public Banner banner { get; set; }
	public Interstitial interstitial { get; set; }
	public Rewardedvideo rewardedvideo { get; set; }
	public Nativead nativead { get; set; }
}
