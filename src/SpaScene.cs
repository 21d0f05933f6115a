/*
 * Runs the spa scene for the selected fairy. Start logs the screen view and loads body, hair and
 * wing textures from SpaSceneAssets/<selectedFairy>/. It also schedules a blink every 1.5 s,
 * starting after 1 s. The mask, fruit mask, steamer and towel buttons are UI callbacks: each
 * tweens its tool in, disables its own collider and rotation tween, and toggles the help objects
 * and progress bar. The steamer is timed: clicking it emits steam, and StopSteam runs 5 s later to
 * hide it and unlock the towel button.
 */
using UnityEngine;

public class SpaScene : BaseMenu {
    /*
	 * Fairy model images declaration
	 */
	
	//fairy
	public UITexture fairy;
	//hairs
	public UITexture hairs;
	//blink
	public UITexture blink;
	//wings
	public UITexture wings;
	/*
	 * Buttons background declaration
	 */
	//grid background
	public GameObject gridBackground;

    /********************Mask*********************/
	//maskButton
	public GameObject maskButton;
	//mask
	public UITexture mask;

    /***************FruitMask*********************/
	//fruit mask
	public UITexture fruitMask;
	//fruit mask gameobject
	public GameObject fruitMaskButton;

    /*****************Steamer*******************/
	//steamerButton
	public GameObject steamerButton;
	//towel button
	public GameObject towelButton;
	//streamer image
	public UITexture streamer;
	//towel image
	public UITexture towel;
	//steam particle
	public GameObject steamParticle;
	//waterDrop 
    public GameObject waterDrop;

    /************************Help**************/
	//progressbar 
	public GameObject progressBar;
	//help
	public GameObject help;
	public GameObject steamerHelp;
	public GameObject maskHelp;
	
	/*
	 * life cycle functions 
	 */
	// Use this for initialization
	void Start () {
        UniversalAnalytics.LogScreenView("SpaScene");
        GameManager.Instance.currentState = GameManager.GameState.SpaScene;
		SetFairyTexture();
		GameManager.Instance.isClicked = false;
		// Each blink shows its texture for 0.5 s before DeActiveEyeBlink hides it, so with a 1.5 s
		// repeat the eyes stay open for 1 s between blinks.
		InvokeRepeating("ActiveEyeBlink",1.0f,1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	/*
	 * Specific functions 
	 */ 
	public void SetFairyTexture(){
		// Resources.Load takes a path inside a Resources folder without an extension. A missing
		// asset gives null, and an asset that is not a Texture2D makes the cast throw.
		fairy.mainTexture = (Texture2D)Resources.Load("SpaSceneAssets/"+GameManager.Instance.selectedFairy+"/Body");
		Debug.Log ("SpaSceneAssets/"+GameManager.Instance.selectedFairy+"/Body");
		fairy.MakePixelPerfect();
		fairy.alpha = 1.0f;
		fairy.gameObject.SetActive(true);

        hairs.mainTexture = (Texture2D)Resources.Load("SpaSceneAssets/" + GameManager.Instance.selectedFairy + "/Hair");
		hairs.MakePixelPerfect();
		hairs.alpha = 1.0f;
		hairs.gameObject.SetActive(true);
		// Hair offsets differ per fairy name, and for any other selectedFairy value the hair keeps
		// its current local position.
		if (GameManager.Instance.selectedFairy == "Fairy-1") {
			Vector3 pos = new Vector3(-147.0f,54.0f,0.0f);
			hairs.transform.localPosition = pos;
		} else if (GameManager.Instance.selectedFairy == "Fairy-2")
		{
			Vector3 pos = new Vector3(-154.1f,57.7f,0.0f);
			hairs.transform.localPosition = pos;
		}
		else if (GameManager.Instance.selectedFairy == "Fairy-3")
		{
			Vector3 pos = new Vector3(-150.7f,62.2f,0.0f);
			hairs.transform.localPosition = pos;
		}

        wings.mainTexture = (Texture2D)Resources.Load("SpaSceneAssets/"+GameManager.Instance.selectedFairy+"/Wings");
		wings.MakePixelPerfect();
		wings.alpha = 1.0f;
		wings.gameObject.SetActive(true);
	}
	/// <summary>
	/// Only the collider is re-enabled here, and the rotation tween switched off in
	/// OnMaskButtonClicked stays off.
	/// </summary>
	public void EnableMaskClicks(){
		maskButton.GetComponent<BoxCollider>().enabled = true;
	}
	//on MaskButtonClicked
	public void OnMaskButtonClicked(){
        Debug.Log ("Mask button Clicked....");
		SoundManager.Instance.PlayButtonClickSound();
		// The mask tween and the grid background tween start in the same call, so the tool arrives
		// as the button grid moves.
		mask.GetComponent<TweenPosition>().PlayForward();
		help.SetActive(true);
		maskButton.GetComponent<BoxCollider>().enabled = false;
		maskButton.GetComponent<TweenRotation>().enabled = false;
		gridBackground.GetComponent<TweenPosition>().PlayForward();
	}
	//onMaskPress
	public void OnMaskPress(){
		//mask PRESS
        Debug.Log ("Mask pressed....");
		SoundManager.Instance.PlayButtonClickSound();
		// While pressed, the mask shows the brush texture and help is hidden. Release swaps back
		// to the Mask texture and shows help again, and both replay the progress bar's forward
		// tween.
		mask.mainTexture = Resources.Load("SpaSceneAssets/maskBrush") as Texture;
		mask.MakePixelPerfect();
		mask.alpha = 1.0f;
		mask.gameObject.SetActive(true);
		help.SetActive(false);
		progressBar.GetComponent<TweenPosition>().PlayForward ();
	}
	//onMaskReleased
	public void OnMaskRelease(){
        //Mask release
        Debug.Log ("Mask release....");
		SoundManager.Instance.PlayButtonClickSound();
		mask.mainTexture = Resources.Load("SpaSceneAssets/Mask") as Texture;
		mask.MakePixelPerfect();
		mask.alpha = 1.0f;
		mask.gameObject.SetActive(true);
		// Release hides maskHelp but turns the general help object back on.
		DisableMaskHelp ();
		help.SetActive(true);
		progressBar.GetComponent<TweenPosition>().PlayForward ();
	}
	public void EnableMaskHelp(){
		maskHelp.SetActive (true);
	}
	public void DisableMaskHelp(){
		maskHelp.SetActive (false);
	}
	public void OnFruitMaskButtonClicked(){
		Debug.Log ("Fruit Mask button Clicked....");
		SoundManager.Instance.PlayButtonClickSound();
		gridBackground.GetComponent<TweenPosition>().PlayForward();
		// GetComponents returns every attached TweenPosition, and only the first is played, so any
		// others on the fruit mask stay idle here.
		fruitMask.GetComponents<TweenPosition>()[0].PlayForward();
		fruitMaskButton.GetComponent<BoxCollider>().enabled = false;
		fruitMaskButton.GetComponent<TweenRotation>().enabled = false;
	}
	public void EnableFruitMaskHelp(){	
		// Help appears only once the fruit mask is active in the hierarchy; before that, this call
		// does nothing.
		if (fruitMask.gameObject.activeInHierarchy) {
			help.SetActive (true);
				} 
	}
	public void DisableFruitMaskHelp(){
		help.SetActive (false);
	}
	//on steamer button clicked
	public void OnStreamerButtonClicked(){
		Debug.Log ("Steamer button Clicked....");
		SoundManager.Instance.PlayButtonClickSound();
		streamer.GetComponent<TweenPosition>().PlayForward();
		steamerButton.GetComponent<BoxCollider>().enabled = false;
		steamerButton.GetComponent<TweenRotation>().enabled = false;
		steamerHelp.SetActive (true);
	}
	//on streamer clicked
	public void OnStreamerClicked(){
        Debug.Log ("Streamer Clicked....");
		steamerHelp.SetActive (false);
		SoundManager.Instance.PlayButtonClickSound();
		streamer.GetComponent<TweenRotation>().PlayForward();
		// Steam starts in the same click that tips the steamer, with no wait for the rotation
		// tween.
		StartSteam ();
	}
	public void StartSteam(){
		steamParticle.GetComponent<ParticleEmitter>().emit = true;
		SoundManager.Instance.PlaySteamSound();
		// Turning off the steamer's collider blocks a second click, and so a second 5 s cycle,
		// while steam runs.
		streamer.GetComponent<BoxCollider>().enabled = false;
		waterDrop.GetComponent<TweenAlpha>().PlayForward();
		// StopSteam runs 5 s later and checks no flag, so it ends the steam whatever has happened
		// in between.
		Invoke ("StopSteam",5.0f);
	}
	//stop steaming
	public void StopSteam(){
		steamParticle.GetComponent<ParticleEmitter>().emit = false;
		SoundManager.Instance.StopInGameLoop();
		streamer.gameObject.SetActive(false);
		towelButton.GetComponent<TweenRotation>().PlayForward();
		towelButton.GetComponent<BoxCollider>().enabled = true;
		SoundManager.Instance.PlaySpaFeedBackSoundTwo();
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SPA_SEQUENCE, "SteamCompleted", 1);

    }
	//towel button clicled
	public void OnTowelButtonClick(){
		Debug.Log ("Towel button Clicked....");
		SoundManager.Instance.PlayButtonClickSound();
		towel.GetComponent<TweenPosition>().PlayForward();
		// The bar is zeroed before it tweens in, so the towel step starts from empty even after
		// the mask steps filled it.
		progressBar.GetComponent<UIProgressBar>().value = 0.0f;
		progressBar.GetComponent<TweenPosition>().PlayForward();
		towelButton.GetComponent<BoxCollider>().enabled = false;
		towelButton.GetComponent<TweenRotation>().enabled = false;
	}
	public void EnableTowelHelp(){
		help.SetActive(true);
	}
	public void DisableTowelHelp(){
		help.SetActive (false);
	}

	/// <summary>
	/// The blink texture is reloaded from the selected fairy's folder on each call, once every 1.5
	/// s.
	/// </summary>
	public void ActiveEyeBlink(){
		blink.mainTexture = (Texture2D)Resources.Load("SpaSceneAssets/"+GameManager.Instance.selectedFairy+"/Blink");
		blink.MakePixelPerfect();
		blink.alpha = 1.0f;
		blink.gameObject.SetActive(true);
		Invoke ("DeActiveEyeBlink", 0.5f);
	}

	public void DeActiveEyeBlink(){
		blink.gameObject.SetActive(false);
	}
	
}
