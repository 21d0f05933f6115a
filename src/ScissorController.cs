/*
 * Tracks contact with up to three listed colliders. Each touch plays the parent's sprite animation
 * and sound, sends ScissorCallBack with the touched object and marks that region. Once all three
 * regions are marked, Update sends ToolsCallback with the parent object and clears the marks.
 */
using UnityEngine;

public class ScissorController : MonoBehaviour
{

    public GameObject[] collider_name;
    public GameObject obj_for_callback;

    private bool[] end_flags;

    void Start()
    {

        // collider_name entries map to these flags by index, so it must have at most three
        // entries.
        end_flags = new bool[3];

    }

    void Update()
    {
        // Once all three regions have been touched, ToolsCallback is sent once and the flags are reset.
        if (end_flags[0] && end_flags[1] && end_flags[2])
        {
            SendCallBack();
            end_flags = new bool[3];
        }
    }


    void OnTriggerEnter(Collider col)
    {
        // collider_name [0] = hairTip , collider_name [1] = barberTopHair,collider_name [2] = barberBottomHair
        for (int i = 0; i < collider_name.Length; i++)
        {
            if (col.name == collider_name[i].name)
            {
                transform.parent.GetComponent<UISpriteAnimation>().enabled = true;

                if (!transform.parent.GetComponent<AudioSource>().isPlaying)
                    transform.parent.GetComponent<AudioSource>().Play();

                // The animation stops after five seconds even if the collider is still inside;
                // leaving stops it sooner.
                Invoke("StopAnimation", 5f);
                obj_for_callback.SendMessage("ScissorCallBack", col.gameObject, SendMessageOptions.DontRequireReceiver);
                end_flags[i] = true;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        for (int i = 0; i < collider_name.Length; i++)
        {
            if (col.name == collider_name[i].name)
            {
                transform.parent.GetComponent<UISpriteAnimation>().enabled = false;
                transform.parent.GetComponent<AudioSource>().Stop();
                StopAnimation();
            }
        }
    }

    void StopAnimation()
    {
        if (transform.parent.GetComponent<UISpriteAnimation>().enabled)
        {
            transform.parent.GetComponent<UISpriteAnimation>().enabled = false;

        }
    }

    void SendCallBack()
    {
        obj_for_callback.SendMessage("ToolsCallback", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
