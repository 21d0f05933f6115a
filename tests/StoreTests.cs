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

	DressUpScene Scene => (DressUpScene)player.Top;

	static bool LockShown(GameObject slot) => slot.GetComponent<LockUnlockItems>().lockIcon.activeSelf;

	static LockUnlockItems[][] Lists(GameManager gm) => new[] { gm.characterList, gm.dressList, gm.braceletList, gm.necklaceList, gm.shoesList,
		gm.tiaraList, gm.wandList, gm.hairsList, gm.blushOnList, gm.eyeMakeupList, gm.lipStickList };

	[Fact]
	public void UnpaidPurchaseLeavesTheDressesLocked()
	{
		OpenStore();
		Play("tap OnUnlockDressClick");
		Assert.Equal("DressUpScene", Top);
		Assert.Contains("purchase of " + Dress + " failed: " + GoogleIAB.UNPAID_REASON, log.ToString());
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
		Assert.True(LockShown(Scene.gridBracelet[2]));
		Play("tap Apply_Dress 3");
		Assert.Equal("DressupSceneAssets/BodyItems/Dresses/3", Texture("dress"));
		Boot();
		Assert.False(GameManager.Instance.dressList[8].isLocked);
		Assert.True(GameManager.Instance.braceletList[2].isLocked);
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
		GameObject.Find("AdsManager").GetComponent<AdsPlacementConfiguration>().AdServerResponse(true, """{"results":[{"adNetwork":{"banner":{"slot1":"al","slot2":"al"},"interstitial":{"slot1":"al","slot2":"al"}},"adMobBannerKey":"","adMobInterstitialKey":"","revMobKey":"","adMobInterstitialRewarded":""}]}""");
		Host.Frame();
		Play("tap OnAdsFreeButtonClick");
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		Assert.Contains("Ads-free bought, no ad at MainMenu", log.ToString());
		Assert.DoesNotContain("[Ads] Show", log.ToString());
	}
}
