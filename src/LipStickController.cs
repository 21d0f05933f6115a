/*
 * Runs the lipstick step of the makeup scene. While this object's trigger overlaps the collider
 * named LipsCollider, each physics step adds 0.008 to the progress bar and to the lips texture's
 * alpha, so an empty bar fills in about 125 steps. At 1 it plays feedback, logs completion, resets
 * the bar and this object, and starts the lip particles. It then tells objToNotify to run
 * EnableBoxCollider and shows the next button, whose callback goes to level selection.
 */
using UnityEngine;

public class LipStickController : MonoBehaviour {
	//progress bar 
	public GameObject progressBar;
	//fairy lips
	public UITexture fairyLips ;
	//objects to notify
	public GameObject objToNotify;
	//default position
	private Vector3 pos;
	//lips particles
	public GameObject lipsParticles;
	public GameObject nextButton;
	// Use this for initialization
	void Start () {
		Debug.Log ("GOOOOOOOOOOOOOOOOOOOO");
		pos = new Vector3 (-71.0f, -275.0f, 0.0f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//function to set texture
	public void SetLipStickTexture(){
		fairyLips.mainTexture = (Texture2D)Resources.Load("MakeupSceneAssets/lipstick/"+GameManager.Instance.lipStickName);
		Debug.Log ("MakeupSceneAssets/lipstick/"+GameManager.Instance.lipStickName);
		fairyLips.MakePixelPerfect();
		fairyLips.gameObject.SetActive(true);
	}

	void OnTriggerStay(Collider col){
		// The lipstick texture is reloaded from GameManager.Instance.lipStickName on every stay
		// callback, for any collider, so the shown lips follow the current name.
		SetLipStickTexture();
		Debug.Log (col.name);
		if (col.name == "LipsCollider") {
			progressBar.GetComponent<UIProgressBar>().value +=0.008f;
			fairyLips.GetComponent<UITexture>().alpha +=0.008f;
			if (progressBar.GetComponent<UIProgressBar>().value >= 1.0f) {
				SoundManager.Instance.PlayFeedBackSounds();
                UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_MAKEUP_SEQUENCE, "LipStickCompleted", 1);

				progressBar.GetComponent<TweenPosition>().PlayReverse();
				progressBar.GetComponent<TweenPosition>().ResetToBeginning();
				// Zeroing the bar lets the next step start from empty, while the alpha built up on
				// fairyLips is kept.
				progressBar.GetComponent<UIProgressBar>().value = 0.0f;
				gameObject.transform.localPosition = pos;
				GetComponent<TweenScale>().PlayReverse();
				// A deactivated object gets no more trigger callbacks, so this completion block
				// runs once per activation.
				gameObject.SetActive(false);
				lipsParticles.GetComponent<ParticleEmitter>().emit = true;
				//display eyemakeup button , lipstick and blushon infront door picks
				objToNotify.SendMessage("EnableBoxCollider");
				nextButton.SetActive (true);
			}
		}
	}

	/// <summary>
	/// previousState is set before the menu swap, so it already holds MakeUpScene when level
	/// selection is pushed.
	/// </summary>
	public void nextButtonCallBack () {
		GameManager.Instance.previousState = GameManager.GameState.MakeUpScene;
		MenuManager.Instance.PopMenu();
		MenuManager.Instance.PushMenu (GameManager.GameState.LevelSelection);
	}
}
