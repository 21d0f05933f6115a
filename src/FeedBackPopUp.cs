/*
 * A popup with three answers that plays a sound when it opens. No and Later close it through the
 * menu stack, and every button clears the shared isClicked flag so other menus accept taps again.
 */
using UnityEngine;

public class FeedBackPopUp : BaseMenu {
    public GameObject transparentBg;
	
	// Use this for initialization
	void Start () {      
        SoundManager.Instance.PlayPopUpSound();
        
	}
	
	// Update is called once per frame
	void Update () {	
	}

    public void onYesButtonClick()
    {     
        GameManager.Instance.isClicked=false;
        SoundManager.Instance.PlayButtonClickSound();
    }
    public void onNoButtonClick()
    {
        Debug.Log("No button click ...");
        SoundManager.Instance.PlayButtonClickSound();
        // Only No also clears isPaused; Later leaves it as it was.
        GameManager.Instance.isPaused = false;
        GameManager.Instance.isClicked = false;
        MenuManager.Instance.PopMenu();

    }
    public void onLaterButtonClick()
    {
        GameManager.Instance.isClicked = false;
        SoundManager.Instance.PlayButtonClickSound();
        MenuManager.Instance.PopMenu();
    }
}
