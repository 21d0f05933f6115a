/*
 * Shows the privacy panel with a slide-in tween, and DisablePrivacy switches the other buttons'
 * colliders off and back on.
 */
using UnityEngine;

public class PrivacyPolicyController : MonoBehaviour {

    public GameObject privacyPolicy;
    public GameObject[] btn_disable;
    bool buttonsDisabled =false;
	// Use this for initialization
	void Start () {
	
	}
	
	
	public void PrivacyBtnCallBack () {
        privacyPolicy.SetActive(true);
        privacyPolicy.GetComponent<TweenPosition>().PlayForward();
    }

    public void DisablePrivacy()
    {
         // Calls alternate: the first disables every listed button's collider, and the next hides
         // the panel and enables them again.
         if(buttonsDisabled)
        {
          privacyPolicy.SetActive(false);
          buttonsDisabled = false;
          for(int i = 0; i < btn_disable.Length; i++)
             btn_disable[i].GetComponent<Collider>().enabled = true;
        }
        else
        {
            buttonsDisabled = true;
            for(int i = 0; i < btn_disable.Length; i++)
             btn_disable[i].GetComponent<Collider>().enabled = false;
        }
    }
}
