/*
 * Drives the level-selection menu: Start schedules an alternating ad after two seconds, opens the
 * fairy selection popup on the first visit, and resets the shared click guard. Each button handler
 * checks GameManager.isClicked and sets it, so later taps are ignored until it is cleared again,
 * then pushes a menu through MenuManager. The scene buttons also record LevelSelection as the
 * previous state. Update reapplies the selected fairy's icon every frame.
 */
using UnityEngine;

public class LevelSelection : BaseMenu
{
	public UITexture character_image;

	/// <summary>
	/// Alternates the ad on each call by flipping adRandomize: when true it shows the MAINMENU ad
	/// and clears the flag, and when false it shows the GAMEOVER ad and sets the flag.
	/// </summary>
	private void AdsDelayCallback()
	{
		if(Singleton<GameManager>.Instance.adRandomize)
		{
			AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
			Singleton<GameManager>.Instance.adRandomize = false;
			Debug.Log("AdMobe Randamize at Level Selection");
		}
		else
		{
			AdsManager.ShowGameStateAd(eGameStates.GAMEOVER);
			Singleton<GameManager>.Instance.adRandomize = true;
			Debug.Log("Chartboost Randamize at Level Selection");
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Invoke finds the method by its name string, so renaming AdsDelayCallback without
		// updating this string stops the ad call.
		Invoke("AdsDelayCallback", 2.0f);
		// This file only ever sets isPlayButtonClicked, so the popup opens on the first visit and
		// not on later ones.
		if(!Singleton<GameManager>.Instance.isPlayButtonClicked)
		{
			Singleton<GameManager>.Instance.isPlayButtonClicked = true;
			ShowSelectionPopup();
		}
		UniversalAnalytics.LogScreenView("LevelSelectionScreen");
		
		// Clears the shared click guard; every handler below returns early while it is true.
		Singleton<GameManager>.Instance.isClicked = false;
		Singleton<GameManager>.Instance.currentState = GameManager.GameState.LevelSelection;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reloads and reapplies the texture each frame, so a fairy chosen in the popup shows up
		// without any callback.
		SetCharacterImage();
	}
	
	public void OnBathButtonClick()
	{
		if(!Singleton<GameManager>.Instance.isClicked)
		{
			Debug.Log("On Bath button click...");
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			Singleton<GameManager>.Instance.isClicked = true;
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY , Constants.GA_ACTION_TYPE_BUTTON , "BathScene" , 1 );
			// Set before the push; the character and store buttons do not set it.
			Singleton<GameManager>.Instance.previousState = GameManager.GameState.LevelSelection;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.BathScene);
		}
	}
	
	public void OnSpaButtonClick()
	{
		if(!Singleton<GameManager>.Instance.isClicked)
		{
			Debug.Log("On Spa button click...");
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			Singleton<GameManager>.Instance.isClicked = true;
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY , Constants.GA_ACTION_TYPE_BUTTON , "SpaScene" , 1 );
			Singleton<GameManager>.Instance.previousState = GameManager.GameState.LevelSelection;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.SpaScene);
		}
	}
	
	public void OnMakeUpButtonClick()
	{
		if(!Singleton<GameManager>.Instance.isClicked)
		{
			Debug.Log("On Makeup button click...");
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			Singleton<GameManager>.Instance.isClicked = true;
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY , Constants.GA_ACTION_TYPE_BUTTON , "MakeUpScene" , 1 );
			Singleton<GameManager>.Instance.previousState = GameManager.GameState.LevelSelection;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MakeUpScene);
		}
	}
	
	public void OnDressUpButtonClick()
	{
		if(!Singleton<GameManager>.Instance.isClicked)
		{
			Debug.Log("On Dressup button click...");
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			Singleton<GameManager>.Instance.isClicked = true;
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY , Constants.GA_ACTION_TYPE_BUTTON , "DressupScene" , 1 );
			Singleton<GameManager>.Instance.previousState = GameManager.GameState.LevelSelection;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.DressUpScene);
		}
	}
	
	public void SetCharacterImage()
	{
		// The path is "FairyIcons/" plus selectedFairy, so a value of 3 loads FairyIcons/3; the as
		// cast gives null if the asset is missing or is not a texture.
		character_image.mainTexture = Resources.Load("FairyIcons/" + Singleton<GameManager>.Instance.selectedFairy) 
							as Texture;
		character_image.MakePixelPerfect();
		character_image.alpha = 1.0f;
		character_image.gameObject.SetActive(true);
	}
	
	public void ShowSelectionPopup()
	{
		// Unlike OnCharacterAvatarButtonClick, this push neither checks nor sets isClicked.
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.FairySelectionPopup);
	}
	public void OnCharacterAvatarButtonClick()
	{
		if(!Singleton<GameManager>.Instance.isClicked)
		{
			Debug.Log("On character button click...");
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			Singleton<GameManager>.Instance.isClicked = true;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.FairySelectionPopup);
		}
	}
	public void StoreButtonClicked()
	{
		if(!Singleton<GameManager>.Instance.isClicked)
		{
			Debug.Log("On store button click...");
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			Singleton<GameManager>.Instance.isClicked = true;
			// Logged under the in-app category, while the scene buttons log under gameplay.
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE  , "IAP_Store_Opened", 1 );
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);
		}
	}
}
