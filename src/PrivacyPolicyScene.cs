/*
 * A popup that plays a sound when it opens; OK pops it off the menu stack and clears isClicked, so
 * menus gated on that flag respond again.
 */
using UnityEngine;

public class PrivacyPolicyScene : BaseMenu {
    public GameObject transparentBg;
	void Start () {
        
        SoundManager.Instance.PlayPopUpSound();
        
	}
	
	// Update is called once per frame
	void Update () {	
	}
    
    public void onOkButtonClick()
    {    
        MenuManager.Instance.PopMenu();
        GameManager.Instance.isClicked=false;
        SoundManager.Instance.PlayButtonClickSound();               
        GameManager.Instance.isClicked=false;
    }
}
