/*
 * While a listed collider stays in this trigger, the script hides that collider's parent sprite,
 * shows the animation at the same index, sends DryerCallBack and fills a progress bar on each
 * physics step. When the collider leaves, the sprite comes back, the animation hides and
 * ToolsCallback is sent five seconds later.
 */
using UnityEngine;

public class HairDryerController : MonoBehaviour
{
    public GameObject[] collider_name;
    public GameObject[] animationsNames;
    public GameObject obj_for_callback;

    public UIProgressBar pg_bar;
    public float pgBar_fill_value;

    void Start()
    {
	
    }

    // btHairDryer Trigger Call back

    void OnTriggerStay(Collider col)
    {
        // collider_name [0] = rightHand , collider_name [1] = leftHand
        for (int i = 0; i < collider_name.Length; i++) {
			
            if (col.name == collider_name [i].name) {
			
                col.transform.parent.GetComponent<UISprite> ().alpha = 0;
                animationsNames [i].SetActive (true);
                obj_for_callback.SendMessage ("DryerCallBack", col.name, SendMessageOptions.DontRequireReceiver);

                pg_bar.gameObject.SetActive (true);
                // The bar grows by pgBar_fill_value on each physics step. At 0.01 and the default
                // 0.02 s step it fills in about 2 seconds, then hides.
                pg_bar.value += pgBar_fill_value;

                if (pg_bar.value >= 1) {
                    pg_bar.gameObject.SetActive (false);
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        for (int i = 0; i < collider_name.Length; i++) {
            if (col.name == collider_name [i].name) {
                col.transform.parent.GetComponent<UISprite> ().alpha = 1;
                animationsNames [i].SetActive (false);
                // Each exit schedules its own call, so two exits within five seconds send
                // ToolsCallback twice.
                Invoke ("StopAnimation", 5f);
            }
        }

    }

    void StopAnimation()
    {
        obj_for_callback.SendMessage ("ToolsCallback", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);
    }

}
