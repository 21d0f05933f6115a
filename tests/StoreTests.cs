/*
 * Checks purchases made from the store popup against the billing set up by GameTest, which fails
 * with UNPAID_REASON unless a product is marked owned. A bought product unlocks its category in
 * GameManager's lists and hides lock icons in the open dress-up scene. It also writes a saved key,
 * so the unlock holds after another Boot. OpenStore reaches the store by applying the locked third
 * dress, so the dress-up scene lies under it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	const string Dress = InAppPurchases.PRODUCT_PREFIX + "dress", Bracelet = InAppPurchases.PRODUCT_PREFIX + "bracelet";

	void OpenStore()
	{
		Boot();
		Play("tap PlayButtonClicked", "tap OnFairyOneClick Fairy-1", "tap OnDressUpButtonClick", "tap Apply_Dress 3");
		Assert.Equal("StorePopUp", Top);
	}

	/// <summary>
	/// Valid once the store has closed and the dress-up scene is on top again.
	/// </summary>
	DressUpScene Scene => (DressUpScene)player.Top;

	static bool LockShown(GameObject slot) => slot.GetComponent<LockUnlockItems>().lockIcon.activeSelf;

	/// <summary>
	/// All eleven item lists, used to check that nothing stays locked.
	/// </summary>
	static LockUnlockItems[][] Lists(GameManager gm) => new[] { gm.characterList, gm.dressList, gm.braceletList, gm.necklaceList, gm.shoesList,
		gm.tiaraList, gm.wandList, gm.hairsList, gm.blushOnList, gm.eyeMakeupList, gm.lipStickList };

	[Fact]
	public void UnpaidPurchaseLeavesTheDressesLocked()
	{
		OpenStore();
		Play("tap OnUnlockDressClick");
		Assert.Equal("DressUpScene", Top);
		Assert.Contains("purchase of " + Dress + " failed: " + GoogleIAB.UNPAID_REASON, log.ToString());
		// Index 2 is the third dress the store was opened for.
		Assert.True(GameManager.Instance.dressList[2].isLocked);
		Assert.True(LockShown(Scene.gridDress[2]));
		Play("tap Apply_Dress 3");
		Assert.Equal("StorePopUp", Top);
	}

	[Fact]
	public void BoughtDressesUnlockInTheSceneAndAtTheNextLaunch()
	{
		GoogleIAB.markOwnedForTest(Dress);
		OpenStore();
		Play("tap OnUnlockDressClick");
		Assert.Equal("DressUpScene", Top);
		Assert.All(GameManager.Instance.dressList, item => Assert.False(item.isLocked));
		Assert.False(LockShown(Scene.gridDress[2]));
		// Buying dresses unlocks every dress, but the bracelets stay locked.
		Assert.True(LockShown(Scene.gridBracelet[2]));
		Play("tap Apply_Dress 3");
		Assert.Equal("DressupSceneAssets/BodyItems/Dresses/3", Texture("dress"));
		// The new Boot reloads the locks from the saved keys.
		Boot();
		Assert.False(GameManager.Instance.dressList[8].isLocked);
		Assert.True(GameManager.Instance.braceletList[2].isLocked);
	}

	[Fact]
	public void EachUnlockButtonBuysItsOwnCategory()
	{
		var buttons = new Dictionary<string, Func<GameManager, LockUnlockItems>> {
			{ "Dress", gm => gm.dressList[8] }, { "Bracelet", gm => gm.braceletList[8] }, { "Shoes", gm => gm.shoesList[8] },
			{ "HandBag", gm => null }, { "Necklace", gm => gm.necklaceList[8] }, { "Tiara", gm => gm.tiaraList[8] },
			{ "Wand", gm => gm.wandList[8] }, { "Blushon", gm => gm.blushOnList[8] }, { "LipStick", gm => gm.lipStickList[8] },
			{ "Hairs", gm => gm.hairsList[8] }, { "Character", gm => gm.characterList[2] }, { "EyeMakeup", gm => gm.eyeMakeupList[8] } };
		Boot();
		Play("tap PlayButtonClicked", "tap OnFairyOneClick Fairy-1");
		foreach (var button in buttons)
		{
			// Product names are the prefix plus the lowercased button name, e.g. "HandBag" gives
			// PRODUCT_PREFIX + "handbag".
			string product = InAppPurchases.PRODUCT_PREFIX + button.Key.ToLower();
			GoogleIAB.markOwnedForTest(product);
			// HandBag has no list, so null counts as locked before the tap and unlocked after; its
			// unlock shows only in the saved "Handbag9_Handbag9" key.
			Assert.True(button.Value(GameManager.Instance)?.isLocked ?? true);
			Play("tap StoreButtonClicked", "tap OnUnlock" + button.Key + "Click");
			Assert.Equal("LevelSelection", Top);
			Assert.Equal("true", PlayerPrefs.GetString(product));
			Assert.False(button.Value(GameManager.Instance)?.isLocked ?? false);
		}
		Assert.Equal("True", PlayerPrefs.GetString("Handbag9_Handbag9"));
	}

	[Fact]
	public void RestoreUnlocksWhatIsOwned()
	{
		GoogleIAB.markOwnedForTest(Bracelet);
		OpenStore();
		Play("tap OnRestoreButtonClick");
		Assert.Equal("DressUpScene", Top);
		Assert.False(GameManager.Instance.braceletList[2].isLocked);
		Assert.False(LockShown(Scene.gridBracelet[2]));
		Assert.True(GameManager.Instance.dressList[2].isLocked);
	}

	[Fact]
	public void AllItemsUnlocksEveryCategory()
	{
		GoogleIAB.markOwnedForTest(InAppPurchases.ALL_ITEMS);
		OpenStore();
		Play("tap OnUnlockEverythingClick");
		Assert.All(Lists(GameManager.Instance).SelectMany(l => l), item => Assert.False(item.isLocked));
		Assert.Equal("True", PlayerPrefs.GetString("Handbag9_Handbag9"));
		var s = Scene;
		Assert.DoesNotContain(new[] { s.gridBracelet, s.gridDress, s.gridNacklace, s.gridShoes, s.gridTiara, s.gridWand }.SelectMany(g => g), LockShown);
		Boot();
		Assert.All(Lists(GameManager.Instance).SelectMany(l => l), item => Assert.False(item.isLocked));
	}

	[Fact]
	public void AdsFreeStopsTheAds()
	{
		GoogleIAB.markOwnedForTest(InAppPurchases.ADS_FREE);
		OpenStore();
		// AppLovin is attached at every state without a server, and a frame lets it load, so only
		// the ads-free purchase can keep it from showing.
		GameObject.Find("AdsManager").GetComponent<AdsPlacementConfiguration>().AdServerResponse(true, """{"results":[{"adNetwork":{"banner":{"slot1":"al","slot2":"al"},"interstitial":{"slot1":"al","slot2":"al"}},"adMobBannerKey":"","adMobInterstitialKey":"","revMobKey":"","adMobInterstitialRewarded":""}]}""");
		Host.Frame();
		Play("tap OnAdsFreeButtonClick");
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		Assert.Contains("Ads-free bought, no ad at MainMenu", log.ToString());
		Assert.DoesNotContain("[Ads] Show", log.ToString());
	}
}
