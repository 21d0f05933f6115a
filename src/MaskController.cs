/*
 * Handles triggers on the mask. While the mask overlaps a collider named "Fairy", each physics
 * step adds 0.008 to the progress bar and to the mask effect's alpha. When the bar reaches 1, the
 * loop sound stops, the bar slides back, the fruit mask button is enabled and animated, and the
 * mask is hidden.
 */
using UnityEngine;

public class MaskController : MonoBehaviour {
    public GameObject maskEffect;
    public GameObject mask;
    public GameObject fruitMaskButton;
    public GameObject progressBar;
    
    // Use this for initialization
    void Start () {
       
    }
	
    // Update is called once per frame
    void Update () {
	
    }
    
    void OnTriggerEnter(Collider col) {   
        if(col.name == "Fairy") {
            SoundManager.Instance.PlayMaskApplySound();  
        }
    }

    /// <summary>
    /// Any collider leaving the trigger stops the loop sound, not only Fairy.
    /// </summary>
    void OnTriggerExit() {   
        SoundManager.Instance.StopInGameLoop();  
        
    }
    
    void OnTriggerStay(Collider col) {   
        Debug.Log(col.name);

        if(col.name == "Fairy") {

            // At 0.008 per step, 125 overlapping steps fill the bar; with Unity's default 0.02 s
            // fixed step, that is about 2.5 s.
            progressBar.GetComponent<UIProgressBar>().value += 0.008f;
            maskEffect.GetComponent<UITexture>().alpha += 0.008f;

            if(progressBar.GetComponent<UIProgressBar>().value>=1) {  
                SoundManager.Instance.StopInGameLoop();                 
                UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SPA_SEQUENCE, "MaskCompleted", 1);
                
                progressBar.GetComponent<TweenPosition>().PlayReverse();
                progressBar.GetComponent<TweenPosition>().ResetToBeginning();
                fruitMaskButton.GetComponent<BoxCollider>().enabled = true;
                fruitMaskButton.GetComponent<TweenRotation>().PlayForward();
                mask.SetActive(false);                
            }        
        }    
    }
}
