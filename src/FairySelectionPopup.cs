/*
 * Lets the player pick a fairy. The character buttons get their lock state from
 * GameManager.characterList at Start, and again every frame once the character PlayerPrefs key
 * reads "true". A pick stores the button's GameObject name in GameManager.selectedFairy, which
 * DressUpScene uses as its Character folder name, and then closes the popup.
 */
using UnityEngine;

public class FairySelectionPopup : BaseMenu {

	public GameObject[] gridCharacter;
	public BaseItem[] baseItemsCharacter;

	/// <summary>
	/// Same index pairing as in DressUpScene: gridCharacter needs at least as many buttons as
	/// characterList has entries.
	/// </summary>
	public void applyGameStateOnUIList(ref GameObject [] gameObjects,LockUnlockItems[] dataArray)
	{
		for(int counter = 0; counter < dataArray.Length;counter++)
		{
			LockUnlockItems itemInfo = gameObjects[counter].GetComponent<LockUnlockItems>();
			LockUnlockItems cloneInfo = dataArray[counter];
			cloneInfo.makeClone(ref itemInfo);
			itemInfo.applyUIChanges();
		}
	}
	
	public void SetbaseItemsValues()
	{
		applyGameStateOnUIList(ref gridCharacter, Singleton<GameManager>.Instance.characterList);
		baseItemsCharacter=Singleton<GameManager>.Instance.characterList;
	}



	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("FairySelectionScene");
		Singleton<SoundManager>.Instance.PlayPopUpSound();
		Singleton<SoundManager>.Instance.PlayFairySelectionInstruction();
		SetbaseItemsValues();
		// Clears the shared flag that DressUpScene's handlers check.
		Singleton<GameManager>.Instance.isClicked = false; 
	}
	
	// Update is called once per frame
	void Update () {
		CheckForLockUnLockItems();
	}
	public void CheckForLockUnLockItems()
	{
		if(PlayerPrefs.GetString("com.cyvarel.fairy.princess.character") == "true")
		{
			applyGameStateOnUIList(ref gridCharacter, Singleton<GameManager>.Instance.characterList);
		}
	}
	public void OnFairyOneClick(GameObject fairyName)
	{
		Singleton<GameManager>.Instance.selectedFairy = fairyName.name;
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		// Google analytics call..
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_CHARACTER_SELECTION, "Laila", 1);

		PopMenu();
	}

	public void OnFairyTwoClick(GameObject fairyName)
	{
		Singleton<GameManager>.Instance.selectedFairy = fairyName.name;
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		// Google analytics call..
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_CHARACTER_SELECTION, "Blossom", 1);

		PopMenu();
	}

	public void OnFairyThreeClick(GameObject fairyName)
	{
		Debug.Log("Fairy name:" + fairyName.name);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Only the third fairy is checked for a lock, at fixed index 2 rather than by button name;
		// when it is locked, the store popup opens over this one and selectedFairy is left
		// unchanged.
		if (baseItemsCharacter[2].isLocked)
		{
			Debug.Log("Hell yeah 1....");
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);	
			Debug.Log("Hell yeah 2....");
		}
		else
		{	
			Singleton<GameManager>.Instance.selectedFairy = fairyName.name;
			Debug.Log("Else case....");
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_CHARACTER_SELECTION, "Tanya", 1);
			PopMenu();
		}
	}

	public void PopMenu()
	{
		Singleton<MenuManager>.Instance.PopMenu();
	}
}
