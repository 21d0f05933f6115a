using UnityEngine;

/// <summary>
/// Blush drag handle. While it overlaps the collider named Fairy, the bar and blush opacity rise;
/// when the bar is full, the step ends.
/// </summary>
public class BlushOnController : MonoBehaviour {

	//progress bar
	public GameObject progressBar;
	//blush On image
	public UITexture blushOn;
	//default position of blush on
	private Vector3 pos; 
	//object to notify
	public GameObject objToNotify;
	//blushon button
	public GameObject blushonButton;
	//eyemakeup button
	public GameObject eyeMakeUpButton;
	// Use this for initialization
	void Start () {
		//assign default position
		pos = new Vector3 (-71.0f, -274.0f, 0.0f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/*
	 * function to set blush on texture
	 */
	public void SetBlushOnTexture(){
		blushOn.mainTexture = (Texture2D)Resources.Load("MakeupSceneAssets/Blushon/"+GameManager.Instance.blushOnName);
		Debug.Log ("MakeupSceneAssets/Blushon/"+GameManager.Instance.blushOnName);
		blushOn.MakePixelPerfect();
		blushOn.gameObject.SetActive(true);
	}
	void OnTriggerStay(Collider col){
		Debug.Log (col.name);
		if (col.name == "Fairy") {
			// At 0.008 per physics step the bar fills in 125 steps. With Unity's default 0.02 s
			// fixed step, that is 2.5 s of contact.
			progressBar.GetComponent<UIProgressBar>().value +=0.008f;
			blushOn.GetComponent<UITexture>().alpha += 0.008f;
			if (progressBar.GetComponent<UIProgressBar>().value >= 1.0f) {
				SoundManager.Instance.PlayFeedBackSounds();
                UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_MAKEUP_SEQUENCE, "BlushOnCompleted", 1);

				// Reversing and then resetting snaps the bar back to its start position.
				progressBar.GetComponent<TweenPosition>().PlayReverse();
				progressBar.GetComponent<TweenPosition>().ResetToBeginning();
				// The handle returns to its start position and hides. The bar value is left as it
				// is.
				gameObject.transform.localPosition = pos;
				gameObject.SetActive(false);
				GameManager.Instance.isClicked = false;
				//display eyemakeup button , lipstick and blushon infront door picks
				objToNotify.SendMessage("EnableBoxCollider");
			
			}
		}
	}
}
