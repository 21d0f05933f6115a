using UnityEngine;

public class EyeFruitMask : MonoBehaviour {

	public GameObject eyeFruitMask;

	public GameObject streamerButton;

	public GameObject help;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Eye fruit mask on trigger enter..!
	void OnTriggerEnter (Collider col)
	{
		Debug.Log(col.name);
		// Only a collider named exactly "Fairy" completes the mask step.
		if(col.name == "Fairy")
		{
			help.SetActive(false);
			// Collider and drag are turned off so the mask cannot be dropped onto the fairy a
			// second time.
			eyeFruitMask.GetComponent<BoxCollider>().enabled = false;
			eyeFruitMask.GetComponent<UIDragObject>().enabled = false;
			// Plays the second TweenPosition on the mask; the object needs at least two, in a
			// fixed order.
			eyeFruitMask.GetComponents<TweenPosition>()[1].PlayForward();
		//google analytics call..
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SPA_SEQUENCE, "KiwiCompleted", 1);
			// The streamer button becomes tappable only after the mask step is completed.
			streamerButton.GetComponent<BoxCollider>().enabled = true;
			streamerButton.GetComponent<TweenRotation>().PlayForward();

		}
	}

	// Eyefruit mask feed back sounds..!
	public void FeedBackSound()
	{
		Singleton<SoundManager>.Instance.PlaySpaFeedBackSoundTwo();
	}
}
