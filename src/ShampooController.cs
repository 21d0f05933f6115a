/*
 * Runs the shampoo step of the bath scene. Entering any trigger starts the rub sound, and leaving
 * one stops the in-game loop. Staying on the collider named Fairy adds 0.008 to the progress bar
 * and 0.01 to the foam alpha each physics step. When the bar reaches 1, it logs completion and
 * tweens the bar back. It locks the shampoo button at its rest position, unlocks the shower
 * button, starts the help pointer and sets GameManager.Instance.isShampoo.
 */
using UnityEngine;

public class ShampooController : MonoBehaviour {

	//shampoo button image
	public UITexture shampooButton;
	//progress bar
	public GameObject progressBar;
	//shampoo foam image
	public GameObject shampooFoam;
	//shower button
	public UITexture showerButton;
	//default position
	private Vector3 pos;
	public GameObject help;
	// Use this for initialization
	void Start () {
		pos = new Vector3(-50.0f,-99.7f,0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Enter and exit take no collider argument, so they fire for any overlap, not only Fairy.
	/// </summary>
	void OnTriggerEnter(){
		SoundManager.Instance.PlayShampooRubSound();
	}
	//on trigger exit
	void OnTriggerExit(){
		SoundManager.Instance.StopInGameLoop();
	}
	/// <summary>
	/// The foam fades in faster than the bar fills: after 100 steps the foam alpha is up by 1.0 and
	/// the bar by only 0.8.
	/// </summary>
	void OnTriggerStay(Collider col){
		Debug.Log ("Name is"+col.name);
		if (col.name == "Fairy") {
			progressBar.GetComponent<UIProgressBar>().value += 0.008f;
			shampooFoam.GetComponent<UITexture>().alpha +=0.01f;
			if (progressBar.GetComponent<UIProgressBar>().value >=1.00f) {
				SoundManager.Instance.StopInGameLoop();
				SoundManager.Instance.PlayShowerInstruction();
                UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BATH_SEQUENCE, "ShampooCompleted", 1);
				// Setting from and to y to the same value leaves the help tween no vertical
				// travel, so it moves only along its other axes.
				help.GetComponent<TweenPosition>().to.y = 148.0f;
				help.GetComponent<TweenPosition>().from.y = 148.0f;
				progressBar.GetComponent<TweenPosition>().PlayReverse();
				progressBar.GetComponent<TweenPosition>().ResetToBeginning();
				// The shampoo button loses both its collider and its drag script, so it can't be
				// picked up again after completion.
				shampooButton.GetComponent<BoxCollider>().enabled = false;
				shampooButton.GetComponent<UIDragObject>().enabled = false;
				shampooButton.mainTexture = Resources.Load("BathSceneAssets/Grid/Shampoo-button") as Texture;
				shampooButton.MakePixelPerfect();
				shampooButton.alpha = 1.0f;
				shampooButton.gameObject.SetActive(true);
				shampooButton.transform.localPosition = pos;
				showerButton.GetComponent<BoxCollider>().enabled = true;
				showerButton.GetComponent<UIDragObject>().enabled = true;
				help.SetActive(true);
				help.GetComponent<TweenPosition>().PlayForward();
				GameManager.Instance.isShampoo = true;
			}
		}
	}
}
