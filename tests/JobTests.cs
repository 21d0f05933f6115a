/*
 * Plays each job of the game through the player's text commands ("tap", "drag", "wait", "key",
 * "click"). After the steps it checks the top menu, textures, colliders, particle emitters and the
 * captured log. ToLevelSelection boots and picks Fairy-2 as the common start for the scene tests.
 * Active and ColliderOn read whether an object shows and whether it takes input. The last tests
 * check the rules those jobs rest on: item locks, the menu stack, the click guard and drag
 * completion.
 */
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the player's commands, then the rules those jobs
/// rest on.
/// </summary>
public class JobTests : GameTest
{
	void ToLevelSelection()
	{
		Boot();
		Play("tap PlayButtonClicked", "tap OnFairyTwoClick Fairy-2");
	}

	/// <summary>
	/// activeInHierarchy, so an object under a hidden parent counts as hidden.
	/// </summary>
	bool Active(string name) => Obj(name).activeInHierarchy;

	/// <summary>
	/// An enabled collider is how these tests tell that a button or tool can be used.
	/// </summary>
	bool ColliderOn(string name) => Comp<Collider>(name).enabled;

	[Fact]
	public void StartOpensTheMainMenu()
	{
		Boot();
		Assert.Equal("MainMenuScene", Top);
		Assert.Contains("[Analytics] screen MainMenuScreen", log.ToString());
	}

	[Fact]
	public void MainMenuButtons()
	{
		Boot();
		Play("tap MoreFunButtonClicked", "tap PrivacyPolicyButtonClicked", "tap FeedbackButtonClicked");
		Assert.Contains("MoreApps Default", Chartboost.shown);
		Assert.Contains("http://prideto.example/privacy/", Application.openedURLs);
		Assert.Equal("FeedBackPopUp", Top);
		Play("tap onYesButtonClick");
		Assert.Equal("FeedBackPopUp", Top);
		// The yes button keeps the popup on top but clears isClicked.
		Assert.False(GameManager.Instance.isClicked);
		Play("tap onLaterButtonClick");
		Assert.Equal("MainMenuScene", Top);
		Play("tap FeedbackButtonClicked", "tap onNoButtonClick", "tap PlayButtonClicked");
		// After no closes the popup, play pushes the level selection and the fairy popup above the
		// main menu.
		Assert.Equal(new[] { "MainMenuScene", "LevelSelection", "FairySelectionPopup" },
			MenuManager.Instance.menuStack.Select(m => m.GetType().Name));
	}

	[Fact]
	public void MoreFunIconIsOneTwoOrThree()
	{
		Boot();
		var icons = new HashSet<string>();
		for (int i = 0; i < 40; i++)
		{
			Play("tap ChangeImages");
			icons.Add(Texture("moreFunImage"));
		}
		// Forty taps are expected to have shown all three icons and no other texture name.
		Assert.Equal(new[] { 1, 2, 3 }.Select(i => "MainMenuAssets/MoreFunIcons/" + i), icons.OrderBy(s => s));
	}

	[Fact]
	public void LevelSelectionButtonsPortraitAndAlternatingAd()
	{
		Boot();
		Play("tap PlayButtonClicked");
		Assert.Equal("FairySelectionPopup", Top);
		Play("tap OnFairyTwoClick Fairy-2");
		Assert.Equal("FairyIcons/Fairy-2", Texture("character_image"));
		// The ad waits about two seconds: after 1.9 s nothing is logged, and another 0.2 s (2.1 s
		// in all) logs the AdMob one.
		Play("wait 1.9");
		Assert.DoesNotContain("Randamize", log.ToString());
		Play("wait 0.2");
		Assert.Contains("AdMobe Randamize at Level Selection", log.ToString());
		var buttons = new Dictionary<string, string> {
			{ "OnBathButtonClick", "BathScene" }, { "OnSpaButtonClick", "SpaScene" },
			{ "OnMakeUpButtonClick", "MakeupScene" }, { "OnDressUpButtonClick", "DressUpScene" },
			{ "OnCharacterAvatarButtonClick", "FairySelectionPopup" }, { "StoreButtonClicked", "StorePopUp" } };
		foreach (var button in buttons)
		{
			Play("tap " + button.Key);
			Assert.Equal(button.Value, Top);
			// PopMenu is called directly rather than through a popup button, so isClicked is
			// cleared by hand before the next tap.
			MenuManager.Instance.PopMenu();
			GameManager.Instance.isClicked = false;
		}
		// The next visit shows the other slot's ad.
		MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
		Play("wait 2.1");
		Assert.Contains("Chartboost Randamize at Level Selection", log.ToString());
	}

	[Fact]
	public void FairySelectionPicksOneOrTwoAndLockedThreeOpensTheStore()
	{
		Boot();
		Play("tap PlayButtonClicked", "tap OnFairyOneClick Fairy-1");
		Assert.Equal("LevelSelection", Top);
		Assert.Equal("Fairy-1", GameManager.Instance.selectedFairy);
		Play("tap OnCharacterAvatarButtonClick");
		// A "lock" object shows on the popup while Fairy-1's own lock is hidden.
		Assert.True(Active("lock") && !Obj("Fairy-1").transform.Find("lock").gameObject.activeSelf);
		Assert.True(Obj("Fairy-3").transform.Find("lock").gameObject.activeSelf);
		Play("tap OnFairyThreeClick Fairy-3");
		Assert.Equal("StorePopUp", Top);
		// The locked fairy opens the store and leaves the selection as it was.
		Assert.Equal("Fairy-1", GameManager.Instance.selectedFairy);
		Play("tap OnButtonCrossClick", "tap OnFairyTwoClick Fairy-2");
		Assert.Equal("Fairy-2", GameManager.Instance.selectedFairy);
	}

	[Fact]
	public void BathToolsAndShampooDrag()
	{
		ToLevelSelection();
		Play("tap OnBathButtonClick");
		Assert.Equal("BathSceneAssets/Character/Fairy-2/Body", Texture("fairyBody"));
		float barY = Obj("progressBar").transform.localPosition.y;
		// While the shower is held the help hint hides, water emits and the progress bar moves.
		Play("tap OnShowerPress", "wait 0.5");
		Assert.False(Active("help"));
		Assert.True(Comp<ParticleEmitter>("waterDrop").emit);
		Assert.NotEqual(barY, Obj("progressBar").transform.localPosition.y);
		Play("tap OnShowerRelease");
		Assert.True(Active("help"));
		Assert.False(Comp<ParticleEmitter>("waterDrop").emit);
		foreach (string tool in new[] { "Soap", "Shampoo", "Towel" })
		{
			Play("tap On" + tool + "Press");
			Assert.False(Active("help"));
			Play("tap On" + tool + "Release");
			Assert.True(Active("help"));
			Assert.Equal("BathSceneAssets/Grid/" + tool + "-button", Texture(tool.ToLower()));
		}
		Assert.False(ColliderOn("shower"));
		// 125 drag steps against the Fairy fill the bar to 1, which turns the shower collider on
		// and the shampoo collider off.
		Play("drag shampoo Fairy 125");
		Assert.Equal(1f, Comp<UIProgressBar>("progressBar").value);
		Assert.True(ColliderOn("shower") && !ColliderOn("shampoo"));
		Assert.True(GameManager.Instance.isShampoo);
	}

	[Fact]
	public void SpaStepsOpenEachOther()
	{
		ToLevelSelection();
		// Each spa step enables the next: mask, then fruit mask, then steamer, then, once the
		// steam is over, the towel.
		Play("tap OnSpaButtonClick", "tap OnMaskButtonClicked");
		Assert.False(ColliderOn("maskButton"));
		Play("drag mask Fairy 125");
		Assert.False(Active("mask"));
		Assert.True(ColliderOn("fruitMaskButton"));
		Play("tap OnFruitMaskButtonClicked", "drag fruitMask Fairy 1");
		Assert.True(ColliderOn("steamerButton"));
		Play("tap OnStreamerButtonClicked", "tap OnStreamerClicked");
		Assert.True(Comp<ParticleEmitter>("steamParticle").emit);
		Assert.False(ColliderOn("towelButton"));
		// Within 5 s of waiting the steam stops, and only then does the towel button take input.
		Play("wait 5");
		Assert.False(Comp<ParticleEmitter>("steamParticle").emit);
		Assert.True(ColliderOn("towelButton"));
		Play("tap OnTowelButtonClick");
		Assert.False(ColliderOn("towelButton"));
		// The towel resets the bar to 0, and an analytics event records the finished steam.
		Assert.Equal(0f, Comp<UIProgressBar>("progressBar").value);
		Assert.Contains("SpaSequence / SteamCompleted", log.ToString());
	}

	[Fact]
	public void MakeupCategoriesItemsAndDrags()
	{
		ToLevelSelection();
		Play("tap OnMakeUpButtonClick");
		string[] grids = { "hairsGrid", "blushonGrid", "eyeMakeupGrid", "lipStickGrid" };
		Play("tap hairsButtonClick", "tap Apply_Hairs 2");
		// Each category button shows only its own grid.
		Assert.Equal(new[] { true, false, false, false }, grids.Select(Active));
		Assert.Equal("MakeupSceneAssets/Hair/2", Texture("hairs"));
		Play("tap EyeMakeupButtonClick", "tap Apply_EyeMakeup 1");
		Assert.Equal(new[] { false, false, true, false }, grids.Select(Active));
		Assert.Equal("MakeupSceneAssets/Eye Makeup/1", Texture("eyes"));
		Play("tap BlushonButtonClick", "tap Apply_BlushOn 1");
		Assert.Equal(new[] { false, true, false, false }, grids.Select(Active));
		Assert.False(ColliderOn("hairsButton"));
		Play("drag blushOnBrush Fairy 125");
		// The blush drag opens the hair and lipstick buttons; the lipstick drag on the lips then
		// shows the next button.
		Assert.True(ColliderOn("hairsButton") && ColliderOn("lipStickButton"));
		Play("tap LipStickButtonClick", "tap Apply_LipStick 2");
		Assert.False(Active("nextButton"));
		Play("drag lipStick LipsCollider 125");
		Assert.True(Active("nextButton"));
		Assert.Equal("MakeupSceneAssets/lipstick/2", Texture("lips"));
		Play("tap nextButtonCallBack");
		Assert.Equal("LevelSelection", Top);
	}

	[Fact]
	public void DressUpNextAfterBraceletDressAndShoesOnly()
	{
		ToLevelSelection();
		Play("tap OnDressUpButtonClick");
		// Only the bracelet grid is open when the scene starts.
		Assert.Equal(new[] { true, false, false, false, false, false },
			new[] { "bracelet", "dress", "nacklace", "shoes", "tiara", "wand" }.Select(c => Active(c + "Grid")));
		Play("tap Apply_Bracelet 1", "tap Apply_Dress 2",
			"tap Apply_Nacklace 1", "tap Apply_Tiara 1", "tap Apply_Wand 2");
		Assert.Equal("DressupSceneAssets/BodyItems/Wands/2", Texture("wand"));
		// Necklace, tiara and wand don't count: next shows once bracelet, dress and shoes are all
		// applied.
		Assert.False(Active("nextButton"));
		Play("tap Apply_Shoes 1");
		Assert.True(Active("nextButton"));
		// Tiara 5 is locked and opens the store.
		Play("tap Apply_Tiara 5");
		Assert.Equal("StorePopUp", Top);
		Play("tap OnButtonCrossClick", "tap nextButtonCallBack");
		Assert.Equal("LevelSelection", Top);
		// After returning, previousState holds the dress-up scene.
		Assert.Equal(GameManager.GameState.DressUpScene, GameManager.Instance.previousState);
	}

	[Fact]
	public void LockedMakeupItemsOpenTheStore()
	{
		ToLevelSelection();
		Play("tap OnMakeUpButtonClick");
		foreach (string apply in new[] { "Apply_Hairs", "Apply_BlushOn", "Apply_EyeMakeup", "Apply_LipStick" })
		{
			// Item 3 of every makeup category is locked, and the blocked apply leaves the hair
			// texture unset.
			Play("tap " + apply + " 3");
			Assert.Equal("StorePopUp", Top);
			Play("tap OnButtonCrossClick");
		}
		Assert.Null(Texture("hairs"));
	}

	[Fact]
	public void BackKeyOpensTheExitPopup()
	{
		Boot();
		Play("key escape");
		Assert.Equal("ExitPopUp", Top);
		// Opening the exit popup sets isClicked, and no clears it again.
		Assert.True(GameManager.Instance.isClicked);
		Play("tap noButtonClick");
		Assert.Equal("MainMenuScene", Top);
		Assert.False(GameManager.Instance.isClicked);
		Play("key escape", "tap yesButtonClick");
		// Yes asks the application to quit and ends the player.
		Assert.True(Application.quitRequested && player.Finished);
	}

	[Fact]
	public void PrivacyPopupAndPage()
	{
		Boot();
		Assert.False(Active("privacyPolicy"));
		Play("tap PrivacyBtnCallBack", "tap DisablePrivacy");
		Assert.True(Active("privacyPolicy"));
		// While the privacy page shows, the play button's collider is off.
		Assert.False(ColliderOn("playButton"));
		Play("click privacyURL");
		Assert.Contains("http://www.studio.example/privacypolicy.html", Application.openedURLs);
		Play("tap DisablePrivacy");
		Assert.False(Active("privacyPolicy"));
		Assert.True(ColliderOn("playButton"));
	}

	[Fact]
	public void ItemLockComesFromCatalogueAndSavedKey()
	{
		PlayerPrefs.SetString("Dress3_Dress3", "True");
		PlayerPrefs.SetString("Dress4_Dress4", "true");
		Boot();
		// With one saved value "True" and one "true", the first five loaded dresses must read
		// open, open, open, locked, locked.
		Assert.Equal(new[] { false, false, false, true, true }, GameManager.Instance.dressList.Take(5).Select(i => i.isLocked));
	}

	[Fact]
	public void MenusOpenOnTopAndCloseInOrderWithStartAtEachOpening()
	{
		Boot();
		GameManager.Instance.isPlayButtonClicked = true;
		MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePopup);
		MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
		Host.Frame();
		// Two pushes of LevelSelection log its screen view twice, so its start work runs at each
		// opening.
		Assert.Equal(2, log.ToString().Split('\n').Count(l => l.Contains("screen LevelSelectionScreen")));
		BaseMenu top = player.Top;
		MenuManager.Instance.PopMenu();
		Host.Frame();
		// After the pop and a frame, the removed menu compares equal to null, as a destroyed Unity
		// object does.
		Assert.True(top == null);
		Assert.Equal("StorePopUp", Top);
		MenuManager.Instance.PopMenu();
		// Popping the store leaves the first two menus in push order.
		Assert.Equal(new[] { "MainMenuScene", "LevelSelection" }, MenuManager.Instance.menuStack.Select(m => m.GetType().Name));
	}

	[Fact]
	public void ClickGuardBlocksTheScreenUnderAPopup()
	{
		Boot();
		Play("tap FeedbackButtonClicked");
		// Called directly while the feedback popup is open, the handler must push nothing, so the
		// stack keeps its two menus.
		Object.FindObjectOfType<MainMenuScene>().PlayButtonClicked();
		Assert.Equal("FeedBackPopUp", Top);
		Assert.Equal(2, MenuManager.Instance.menuStack.Count);
	}

	[Fact]
	public void DragToolCompletesOnlyAgainstTheFairyAfterAFullBar()
	{
		ToLevelSelection();
		Play("tap OnBathButtonClick", "drag shampoo soap 125", "drag shampoo Fairy 124");
		Assert.False(ColliderOn("shower"));
		// The drag against the soap doesn't count, and 124 steps against the Fairy leave the bar
		// under 1. One more step completes it, so steps add up across drags.
		Assert.True(Comp<UIProgressBar>("progressBar").value < 1f);
		Play("drag shampoo Fairy 1");
		Assert.True(ColliderOn("shower"));
	}
}
