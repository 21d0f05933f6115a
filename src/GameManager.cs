using UnityEngine;

/// <summary>
/// Holds the state that the menus share, and the item catalogues with their lock state.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public enum GameState
	{
		MainMenu,
		LevelSelection,
		FairySelectionPopup,
		BathScene,
		SpaScene,
		MakeUpScene,
		DressUpScene,
		StorePopup,
		FeedBackPopup,
		ExitPopup,
		PrivacyPolicy
	}

	public bool isClicked;
	public bool isPaused;
	public bool isShampoo;
	public bool isPlayButtonClicked;
	// LevelSelection shows the MAINMENU ad first, then alternates.
	public bool adRandomize = true;
	public string selectedFairy;
	public string blushOnName;
	public string lipStickName;
	public GameState currentState = GameState.MainMenu;
	public GameState previousState = GameState.MainMenu;

	public LockUnlockItems[] characterList;
	public LockUnlockItems[] dressList;
	public LockUnlockItems[] braceletList;
	public LockUnlockItems[] necklaceList;
	public LockUnlockItems[] shoesList;
	public LockUnlockItems[] tiaraList;
	public LockUnlockItems[] wandList;
	public LockUnlockItems[] hairsList;
	public LockUnlockItems[] blushOnList;
	public LockUnlockItems[] eyeMakeupList;
	public LockUnlockItems[] lipStickList;

	void Awake ()
	{
		characterList = GetItems(DataProvider.getCharacterData());
		dressList = GetItems(DataProvider.getDressData());
		braceletList = GetItems(DataProvider.getBraceletData());
		necklaceList = GetItems(DataProvider.getNecklaceData());
		shoesList = GetItems(DataProvider.getShoesData());
		tiaraList = GetItems(DataProvider.getTiaraData());
		wandList = GetItems(DataProvider.getWandData());
		hairsList = GetItems(DataProvider.getHairsData());
		blushOnList = GetItems(DataProvider.getBlushonData());
		eyeMakeupList = GetItems(DataProvider.getEyeMakeUpData());
		lipStickList = GetItems(DataProvider.getLipStickData());
	}

	/// <summary>
	/// An item stays locked while its catalogue says so and no purchase has saved its key.
	/// </summary>
	private LockUnlockItems[] GetItems(System.Collections.ArrayList catalogue)
	{
		LockUnlockItems[] items = (LockUnlockItems[])catalogue.ToArray(typeof(LockUnlockItems));
		foreach (LockUnlockItems item in items)
		{
			item.isLocked = item.isLocked && DataProvider.ValidateItem(item.name, item.imageName);
		}
		return items;
	}

	void Start ()
	{
		MenuManager.Instance.PushMenu(GameState.MainMenu);
	}

	void Update ()
	{
		// The back key opens the exit popup.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			MenuManager.Instance.PushMenu(GameState.ExitPopup);
		}
	}
}
