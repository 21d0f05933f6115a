using UnityEngine;

public class ExitPopUp : BaseMenu {

	public GameObject transparentBg;
	// Use this for initialization
	void Start () {
		// Sets isClicked so that handlers which check the flag ignore taps while this popup is
		// open.
		Singleton<GameManager>.Instance.isClicked = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void noButtonClick()
	{
		Debug.Log("Exitpopup: No button click..");
		// Clears the flag before closing, or the screen underneath would stay unresponsive.
		Singleton<GameManager>.Instance.isClicked = false;
		Singleton<MenuManager>.Instance.PopMenu();
	}

	public void yesButtonClick()
	{
		Debug.Log("Exitpopup: Yes button click..");
		Application.Quit();
	}
}
