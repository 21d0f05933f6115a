/*
 * On click, slides every other window back, fades out the tools and stops the stick particles and
 * their sound. It then slides activeWindow in, logs the button's name as an analytics event and
 * resets the optional progress bar. Each listed object must carry the component its loop calls.
 */
using UnityEngine;

public class NavWindowController : MonoBehaviour
{
	public GameObject activeWindow;
	public GameObject[] deActiveWindow;
	public GameObject[] tools;
	public GameObject[] sticks_particles;

	public UIProgressBar pg_Bar;
	
	void OnClick()
	{
		for(int i=0; i< deActiveWindow.Length; i++)
		{
			deActiveWindow[i].GetComponent<TweenPosition>().PlayReverse();
		}
		for(int i=0; i < tools.Length; i++)
		{
			tools[i].GetComponent<TweenAlpha>().PlayReverse();
		}
		for(int j =0; j<sticks_particles.Length; j++)
		{
			sticks_particles[j].GetComponent<ParticleEmitter>().emit = false;
			sticks_particles[j].GetComponent<AudioSource>().Stop();
		}

		
		activeWindow.GetComponent<TweenPosition>().PlayForward();


		UniversalAnalytics.LogEvent ( Constants.GA_CATEGORY_TYPE_GAMEPLAY, 
		                                  Constants.GA_ACTION_TYPE_BUTTON, transform.name, 1); 


		if(pg_Bar != null)
		{
			pg_Bar.gameObject.SetActive(false);
			pg_Bar.value = 0f;
		}
	}
}
