/*
 * Opens the lips sprite when a listed collider touches this trigger, and initialState chooses
 * whether entering or staying counts. Leaving stops the parent's audio in either mode.
 */
using UnityEngine;

public class MouthEffectController : MonoBehaviour {

	public GameObject lips;
	public GameObject[] col_names;
    public enum TriggerState{onTriggerEnter, onTriggerStay, onTriggerExit}
	public TriggerState initialState; 

	void OnTriggerEnter(Collider col)
	{
		// In enter mode the parent's audio starts if it is idle, and the mouth closes again three
		// seconds later.
		if(initialState == TriggerState.onTriggerEnter){
		    for(int i=0; i < col_names.Length; i++)
		    {
			    if(col.name == col_names[i].name)
			    {
                    if(transform.parent.GetComponent<AudioSource>()!=null && !transform.parent.GetComponent<AudioSource>().isPlaying){
                        transform.parent.GetComponent<AudioSource>().Play();
                    }
				    lips.GetComponent<UISprite>().spriteName = "hair_lip_open";
				    Invoke ("ShowCloseMouth", 3f);
			    }
		    }
		}
	}

	void OnTriggerStay(Collider col)
    {
		// In stay mode the sprite is set open on each physics step, and nothing in this script
		// closes it again.
		if(initialState == TriggerState.onTriggerStay){
		    for(int i=0; i < col_names.Length; i++)
		    {
			    if(col.name == col_names[i].name)
			    {
				    lips.GetComponent<UISprite>().spriteName = "hair_lip_open";
			    }
		    }
		}
		
	}

	void OnTriggerExit(Collider col)
	{
		for(int i=0; i < col_names.Length; i++)
		{
			if(col.name == col_names[i].name && transform.parent.GetComponent<AudioSource>()!=null)
			{
                transform.parent.GetComponent<AudioSource>().Stop();
			}
		}
	}
	
	void ShowCloseMouth()
	{
		lips.GetComponent<UISprite>().spriteName = "hair_lip_close";
	}
}
