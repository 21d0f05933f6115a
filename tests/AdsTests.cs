/*
 * Checks how the game fetches, caches and uses its ad mediation configuration. Serve writes rows
 * into a data file and starts a local ParseServer over it, so Boot fetches from a real URL. Attach
 * skips the network and hands a response straight to AdsPlacementConfiguration. Attached flattens
 * the ad lists into one string, and Shown reads the "[Ads] Show" lines from the captured output,
 * so assertions compare text in list order or in show order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>
	/// ParseServer is started with these keys; the last test sends a wrong REST key to see it
	/// refused.
	/// </summary>
	const string AppId = "YOUR_PARSE_APP_ID", RestKey = "YOUR_PARSE_REST_API_KEY";
	readonly string dataFile = Path.GetTempFileName();
	ParseServer server;

	/// <summary>
	/// Each slot takes a comma list of network codes, key fills every AdMob key (a blank one never
	/// loads) and build sets buildId. The triple dollar keeps JSON braces literal while {{{...}}}
	/// interpolates.
	/// </summary>
	static string Row(string b1, string b2, string i1, string i2, string key = "k", string build = Player.BundleId) =>
		$$$"""{"buildId":"{{{build}}}","adNetwork":{"banner":{"slot1":"{{{b1}}}","slot2":"{{{b2}}}"},"interstitial":{"slot1":"{{{i1}}}","slot2":"{{{i2}}}"}},"adMobBannerKey":"{{{key}}}","adMobInterstitialKey":"{{{key}}}","revMobKey":"r","adMobInterstitialRewarded":"{{{key}}}"}""";

	static string Results(string row) => "{\"results\":[" + row + "]}";

	/// <summary>
	/// Returns the base URL built from the port the server reports after starting.
	/// </summary>
	string Serve(params string[] rows)
	{
		File.WriteAllText(dataFile, "{\"AdMediation\":[" + string.Join(",", rows) + "]}");
		server = new ParseServer(dataFile, AppId, RestKey);
		server.Start(0);
		return "http://127.0.0.1:" + server.Port + "/";
	}

	static AdsManager Ads => GameObject.Find("AdsManager").GetComponent<AdsManager>();

	/// <summary>
	/// Lists are read as android banners, android interstitials, then iOS banners, each entry
	/// giving state, network, type, priority and network type.
	/// </summary>
	static string Attached(AdsManager m) => string.Join("; ", m.androidBannerAds.Concat(m.androidInterstitialAds).Concat(m.iOSBannerAds)
		.Select(a => $"{a.configuration.showThisAdAt} {a.GetAdNetworkInfo()} {a.configuration.adType} {a.configuration.adPriority} {a.configuration.adNetworkType}"));

	AdsManager Attach(string row)
	{
		Boot();
		// The Boot fetch fails with no ad server, and then this response is fed in as if it had
		// arrived.
		GameObject.Find("AdsManager").GetComponent<AdsPlacementConfiguration>().AdServerResponse(true, Results(row));
		return Ads;
	}

	/// <summary>
	/// Substring(11) cuts "[Ads] Show "; an empty kind matches every show line, since every string
	/// ends with "".
	/// </summary>
	string[] Shown(string kind) => log.ToString().Split('\n').Select(l => l.Trim())
		.Where(l => l.StartsWith("[Ads] Show ") && l.EndsWith(kind)).Select(l => l.Substring(11)).ToArray();

	public override void Dispose()
	{
		// server stays null unless Serve ran.
		server?.Stop();
		File.Delete(dataFile);
		base.Dispose();
	}

	[Fact]
	public void ConfigurationIsFetchedAttachedAndCachedForADay()
	{
		string url = Serve(Row("am", "al", "am,cb", "cb"));
		Boot(url);
		string attached = Attached(Ads);
		Assert.True(Ads.enabled);
		// Banner slot1 "am" becomes MAINMENU ADMOB and slot2 "al" becomes GAMEOVER APPLOVIN.
		// Interstitial "am,cb" gives AdMob priority 0 and Chartboost priority 1, so a code's place
		// in the list is its priority.
		Assert.Equal("MAINMENU ADMOB BANNER 0 MONETIZATION; GAMEOVER APPLOVIN BANNER 0 MONETIZATION; MAINMENU ADMOB INTERSTITIAL 0 MONETIZATION; "
			+ "MAINMENU CHARTBOOST INTERSTITIAL 1 MONETIZATION; GAMEOVER CHARTBOOST INTERSTITIAL 0 MONETIZATION", attached);
		Assert.Contains("\"slot1\":\"am,cb\"", PlayerPrefs.GetString("AdServerResponse"));
		// The second launch must reuse the saved response: still one request and the same ads.
		Boot(url);
		Assert.Equal(1, server.RequestCount);
		Assert.True(Ads.enabled);
		Assert.Equal(attached, Attached(Ads));
	}

	[Fact]
	public void LevelSelectionShowsTheMainMenuAdThenTheGameOverAd()
	{
		Boot(Serve(Row("am", "am", "am,cb", "cb,al")));
		Play("tap PlayButtonClicked", "tap OnFairyOneClick Fairy-1", "wait 3");
		Assert.Equal(new[] { "MainMenu AdMob Banner", "MainMenu AdMob Interstitial" }, Shown(""));
		Play("tap OnDressUpButtonClick", "tap Apply_Bracelet 1", "tap Apply_Dress 1", "tap Apply_Shoes 1", "tap nextButtonCallBack", "wait 3");
		Assert.Equal("LevelSelection", Top);
		Assert.Equal(new[] { "MainMenu AdMob Banner", "MainMenu AdMob Interstitial", "GameOver AdMob Banner", "GameOver Chartboost Interstitial" }, Shown(""));
		Assert.Equal(new[] { "Interstitial Default" }, Chartboost.shown);
	}

	[Fact]
	public void ResponseAttachesEachCodeBySlotAndPosition()
	{
		// unknown "xx" still takes priority 0; cp in a banner slot is a cross-promo interstitial
		AdsManager ads = Attach(Row("xx,cb", "cp", "am,rm", "al"));
		Assert.Empty(ads.androidBannerAds);
		// In "xx,cb", Chartboost keeps priority 1 and lands in iOSBannerAds, which Attached reads
		// last, while androidBannerAds stays empty.
		Assert.Equal("GAMEOVER CHARTBOOST INTERSTITIAL 0 CROSSPROMO; MAINMENU ADMOB INTERSTITIAL 0 MONETIZATION; MAINMENU REVMOB INTERSTITIAL 1 MONETIZATION; "
			+ "GAMEOVER APPLOVIN INTERSTITIAL 0 MONETIZATION; MAINMENU CHARTBOOST BANNER 1 MONETIZATION", Attached(ads));
	}

	[Theory]
	[InlineData(23, 0, eAdsNetwork.CHARTBOOST)]
	[InlineData(25, 1, eAdsNetwork.APPLOVIN)]
	public void ConfigurationIsRefetchedOnlyAfterADay(int hoursAgo, int requests, eAdsNetwork attached)
	{
		string url = Serve(Row("al", "al", "al", "al"));
		PlayerPrefs.SetString("AdServerResponse", Results(Row("al", "al", "cb", "cb")));
		// The fetch time is saved as DateTime.ToBinary text. At 23 hours the cached Chartboost row
		// is kept; at 25 hours a new request brings AppLovin.
		PlayerPrefs.SetString("adslTime", DateTime.Now.AddHours(-hoursAgo).ToBinary().ToString());
		Boot(url);
		Assert.Equal(requests, server.RequestCount);
		Assert.Equal(attached, Ads.androidInterstitialAds[0].GetAdNetworkInfo());
		DateTime saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("adslTime")));
		// Only a refetch rewrites adslTime to now and replaces the cached response.
		Assert.Equal(requests == 1, saved > DateTime.Now.AddMinutes(-5));
		Assert.Equal(requests == 0, PlayerPrefs.GetString("AdServerResponse").Contains("\"cb\""));
	}

	[Fact]
	public void UnreachableServerLeavesAdsOffAndTheGameGoesOn()
	{
		Boot(NoAdServer);
		// The failed fetch leaves ads disabled and nothing cached, and play goes on with a log
		// line in place of each ad.
		Assert.Contains("WWW Error!", log.ToString());
		Assert.False(Ads.enabled);
		Assert.Equal("", Attached(Ads));
		Assert.False(PlayerPrefs.HasKey("AdServerResponse"));
		Play("tap PlayButtonClicked", "tap OnFairyOneClick Fairy-1", "wait 3");
		Assert.Equal("LevelSelection", Top);
		Assert.Contains("No ad configuration yet, no ad at MainMenu", log.ToString());
		Assert.Empty(Shown(""));
	}

	[Fact]
	public void FullscreenAdIsTheReadyOneOfHighestPriority()
	{
		// a blank AdMob key never loads, so AdMob (priority 0) is never ready
		Attach(Row("al", "al", "am,cb,al", "cb", ""));
		// Chartboost shows, a frame makes it ready again, and it shows again. With no frame after
		// that, AppLovin (priority 2) comes next, and then nothing is left.
		Host.Frame();
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		Host.Frame();
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		Assert.Equal(new[] { "MainMenu Chartboost Interstitial", "MainMenu Chartboost Interstitial", "MainMenu AppLovin Interstitial" }, Shown("Interstitial"));
		Assert.EndsWith("No interstitial or video ready at MainMenu", log.ToString().Trim());
	}

	[Fact]
	public void FailedBannerHandsItsStateToTheNextByPriority()
	{
		Attach(Row("am,al", "am,al", "cb", "cb", ""));
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		// The blank key makes the AdMob banner fail; after this frame AppLovin, next by priority,
		// takes MainMenu and later GameOver too.
		Host.Frame();
		Assert.Equal(new[] { "MainMenu AdMob Banner", "MainMenu AppLovin Banner" }, Shown("Banner"));
		AdsManager.ShowGameStateAd(eGameStates.GAMEOVER);
		Assert.Equal("GameOver AppLovin Banner", Shown("Banner").Last());
	}

	[Fact]
	public void ServerAnswersOnlyTheRightKeysWithTheRowsOfWhere()
	{
		// where filters on buildId, so the row of the other build must not come back.
		string url = Serve(Row("am", "am", "am", "am"), Row("rm", "rm", "rm", "rm", build: "com.other.game"))
			+ "classes/AdMediation?where={\"buildId\":\"" + Player.BundleId + "\"}";
		// A wrong REST key must give an error and no rows.
		var refused = new WWW(url, null, new Dictionary<string, string> { { "X-Parse-Application-Id", AppId }, { "X-Parse-REST-API-Key", "wrong" } });
		Assert.NotNull(refused.error);
		Assert.DoesNotContain("adNetwork", refused.text);
		var answer = new WWW(url, null, new Dictionary<string, string> { { "X-Parse-Application-Id", AppId }, { "X-Parse-REST-API-Key", RestKey } });
		Assert.Null(answer.error);
		Assert.Contains(Player.BundleId, answer.text);
		Assert.DoesNotContain("com.other.game", answer.text);
	}
}
