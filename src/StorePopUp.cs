/*
 * Store popup whose buttons start in-app purchases. Start logs the StoreScene screen view, clears
 * GameManager.Instance.isClicked and plays the popup sound. Each unlock handler runs only while
 * isClicked is false. It then calls one purchase method on InAppPurchases.Instance, plays the
 * click sound, clears isClicked, logs an IAP_Clicked event with its own label and closes the popup
 * through OnButtonCrossClick. The ads-free and restore handlers close the popup before their store
 * call, and restore has no guard.
 */
using UnityEngine;
using Prime31;

public class StorePopUp : BaseMenu {

	// Use this for initialization
	void Start () { 
        UniversalAnalytics.LogScreenView("StoreScene");
		// Clearing isClicked on open lets the guarded handlers below accept the first tap.
		GameManager.Instance.isClicked = false;
		SoundManager.Instance.PlayPopUpSound();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnUnlockEverythingClick(){
		// If isClicked is true when the tap arrives, nothing runs and the popup stays open.
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("unLockEverything Button Click !!");
			// The request is only started here. OnButtonCrossClick closes the popup in the same
			// handler, so the purchase outcome is handled outside this popup.
			InAppPurchases.Instance.purchaseAllItems();
			SoundManager.Instance.PlayButtonClickSound();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockAll_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	/// <summary>
	/// Follows the same guard, purchase, sound, clear, log and close sequence as
	/// OnUnlockEverythingClick, with purchaseDressItems and the dress label.
	/// </summary>
	public void OnUnlockDressClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Dress Button Click !!");
			InAppPurchases.Instance.purchaseDressItems();
			SoundManager.Instance.PlayButtonClickSound();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockDress_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockBraceletClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Bracelet Button Click !!");
			InAppPurchases.Instance.purchaseBraceletItems();
			SoundManager.Instance.PlayButtonClickSound();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockBRacelet_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockShoesClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Shoes Button Click !!");
			InAppPurchases.Instance.purchaseShoesItems();
			SoundManager.Instance.PlayButtonClickSound();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockShoes_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockHandBagClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Handbag Button Click !!");
			InAppPurchases.Instance.purchaseHandBagItems();
			SoundManager.Instance.PlayButtonClickSound();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockHandBag_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockNecklaceClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Necklace Button Click !!");
			// From this handler on, the click sound plays before the purchase request, but every
			// other step keeps the same order.
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseNecklaceItems();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockNecklace_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockTiaraClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Tiara Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseTiaraItems();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockTiara_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockWandClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Wand Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseWandItems();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockWand_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockBlushonClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Blushon Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseBlushonItems();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockBlushon_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockLipStickClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Lipstick Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseLipStickItems();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockLipStick_Clicked", 1);
			OnButtonCrossClick ();

		}
	}
	public void OnUnlockHairsClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Hairs Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseHairsItems();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockHairs_Clicked", 1);
			OnButtonCrossClick ();

		}
	}
	/// <summary>
	/// Character unlocks go through purchaseCharacterItems and are logged under their own label.
	/// </summary>
	public void OnUnlockCharacterClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock Character Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseCharacterItems();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockCharacter_Clicked", 1);
			OnButtonCrossClick ();
		}
	}
	public void OnUnlockEyeMakeupClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock EyeMakeup Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			InAppPurchases.Instance.purchaseEyeMakeUpItems();
            GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_UnlockEyeMakeUp_Clicked", 1);
			OnButtonCrossClick ();
		}
	}

	public void OnAdsFreeButtonClick(){
		if (!GameManager.Instance.isClicked) {
			Debug.Log ("Unlock AdsFree Button Click !!");
			SoundManager.Instance.PlayButtonClickSound();
			GameManager.Instance.isClicked = false;
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_CLICKED, "IAP_AdsFree_Clicked", 1);
			// The ads-free handler pops the menu before calling purchaseAdsFree, the reverse of
			// the unlock handlers, which request first and close last.
			OnButtonCrossClick();
			InAppPurchases.Instance.purchaseAdsFree();
		}	

	}

	/// <summary>
	/// This is the shared close path for every handler: it clears isClicked again and pops the top
	/// menu from MenuManager.
	/// </summary>
	public void OnButtonCrossClick(){
		GameManager.Instance.isClicked = false;
		MenuManager.Instance.PopMenu();
	}
	/// <summary>
	/// Restore runs on every tap, with no isClicked check, and calls restorePurchases only after
	/// the popup has been popped.
	/// </summary>
	public void OnRestoreButtonClick(){
		Debug.Log ("Restore Button Click !!");
		GameManager.Instance.isClicked = false;
		OnButtonCrossClick ();
		InAppPurchases.Instance.restorePurchases();
    }
}
