/*
 * Runs the bath screen. Start logs the screen view, clears the shampoo flag, sets the game state
 * and loads the selected fairy's textures, then schedules a spoken instruction and a repeating eye
 * blink. Each bath tool has a press handler that shows its in-use texture, plays the progress
 * bar's position tween and hides help. Its release handler restores the button texture and then
 * either shows help again or resets the bar. The progress bar, the help object and the GameManager
 * singleton are shared by all the handlers.
 */
using UnityEngine;

public class BathScene : BaseMenu {
	
	public	UITexture		shower;
	public	GameObject		waterDrop;
	public	GameObject		progressBar;
	public	UITexture		soap;
	public	UITexture		shampoo;
	public	UITexture		towel;
	public	UITexture		fairyBody;
	public	UITexture		fairyHairs;
	public	UITexture		blink;
	public	UITexture		fairyWings;
	public	GameObject		help;
	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("BathScene");
		Singleton<GameManager>.Instance.isShampoo=false;
		// The instruction sound plays 0.7 seconds after Start instead of immediately.
		Invoke ("playShowerInstruction",.7f);
		// The first blink comes after 1 second and then every 1.5 seconds; each blink hides itself
		// 0.5 seconds later.
		InvokeRepeating("ActiveEyeBlink",1.0F,1.5f);
		Singleton<GameManager>.Instance.currentState=GameManager.GameState.BathScene;	
		SetFairyTexture();
		Singleton<GameManager>.Instance.isClicked = false;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public	void	playShowerInstruction()
	{
		 Singleton<SoundManager>.Instance.PlayShowerInstruction();
	}
	
	public void SetFairyTexture()
	{
		// Paths are built from selectedFairy, so "Fairy-2" gives
		// "BathSceneAssets/Character/Fairy-2/Body"; the Hair, Wings and Blink textures come from
		// the same folder.
		fairyBody.mainTexture = Resources.Load("BathSceneAssets/Character/"+Singleton<GameManager>.Instance.selectedFairy+"/Body")as Texture2D;
		Debug.Log("BathSceneAssets/Character/"+Singleton<GameManager>.Instance.selectedFairy+"/Body");
		// MakePixelPerfect sizes the widget from its current texture, so it has to run after
		// mainTexture is assigned.
		fairyBody.MakePixelPerfect();
		fairyBody.alpha=1;
		fairyBody.gameObject.SetActive(true);
		
		fairyHairs.mainTexture = Resources.Load("BathSceneAssets/Character/"+Singleton<GameManager>.Instance.selectedFairy+"/Hair")as Texture2D;
		fairyHairs.MakePixelPerfect();
		fairyHairs.alpha=1;
		fairyHairs.gameObject.SetActive(true);
		
		// Only these three names move the hair; any other value keeps its existing localPosition.
		if(Singleton<GameManager>.Instance.selectedFairy == "Fairy-1")
		{
		Vector3 vec = new Vector3(-75,155,0);
		fairyHairs.transform.localPosition = vec;
		}
		else if(Singleton<GameManager>.Instance.selectedFairy == "Fairy-2")
		{
		Vector3 vec = new Vector3(-65,290,0);
		fairyHairs.transform.localPosition = vec;
		}
		else if(Singleton<GameManager>.Instance.selectedFairy == "Fairy-3")
		{
		Vector3 vec = new Vector3(-66,178,0);
		fairyHairs.transform.localPosition = vec;
		}
		fairyWings.mainTexture = Resources.Load("BathSceneAssets/Character/"+Singleton<GameManager>.Instance.selectedFairy+"/Wings")as Texture2D;
		fairyWings.MakePixelPerfect();
		fairyWings.alpha=1;
		fairyWings.gameObject.SetActive(true);
		
	}
	
	/// <summary>
	/// Switching the BoxCollider turns touch input on the shower on or off while it stays visible.
	/// </summary>
	public void EnableShowerClick()
	{
		shower.GetComponent<BoxCollider>().enabled=true;
	}
	public void DisableShowerClick()
	{
		shower.GetComponent<BoxCollider>().enabled=false;
	}
	
	public void OnShowerPress()
	{
		Debug.Log("Shower started....");
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// While held, the shower is placed at (60,-100,0) with no rotation, and disabling its
		// TweenRotation stops that animation from turning it again.
		Vector3 vec = new Vector3(60,-100,0);
		shower.mainTexture=Resources.Load("BathSceneAssets/BathElements/Shower") as Texture;
		shower.MakePixelPerfect();
		shower.alpha=1;
		shower.gameObject.SetActive(true);
		shower.transform.localPosition = vec ;
		shower.transform.localRotation = Quaternion.identity;
		// Water particles are emitted only between press and release.
		waterDrop.GetComponent<ParticleEmitter>().emit=true;
		// Only the bar's position tween is played here; its fill value is not changed in this
		// class except being reset to 0.
		progressBar.GetComponent<TweenPosition>().PlayForward();
		shower.GetComponent<TweenRotation>().enabled = false;
		// The help tween is rewound before it is hidden, so it starts from its beginning when help
		// is shown again.
		help.GetComponent<TweenPosition>().ResetToBeginning();
		help.SetActive(false);
		
		
	}
	
	public void OnShowerRelease()
	{
		shower.mainTexture=Resources.Load("BathSceneAssets/Grid/Shower-button") as Texture;
		shower.MakePixelPerfect();
		shower.alpha=1;
		shower.gameObject.SetActive(true);
		shower.transform.localRotation = Quaternion.identity;
		
		// A value below 1 counts as unfinished and shows help again. For example, 0.6 shows help,
		// while 1 resets the bar to 0 and help stays hidden.
		if(progressBar.GetComponent<UIProgressBar>().value<1)
		{
			help.SetActive(true);
		}
		else
		{
			progressBar.GetComponent<UIProgressBar>().value = 0;
		}
		// Emission stops on every release, whatever the bar's value.
		waterDrop.GetComponent<ParticleEmitter>().emit=false;
	}
	
	/// <summary>
	/// Unlike the shower, the soap is not moved and emits no particles.
	/// </summary>
	public void OnSoapPress()
	{
		Debug.Log("Soap Clicked....");
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		soap.mainTexture=Resources.Load("BathSceneAssets/BathElements/Soap") as Texture;
		soap.MakePixelPerfect();
		soap.alpha=1;
		soap.gameObject.SetActive(true);
		
		progressBar.GetComponent<TweenPosition>().PlayForward();
		
		soap.GetComponent<TweenRotation>().enabled = false;
		help.SetActive(false);
		
	}
	
	public void OnSoapRelease()
	{
		soap.mainTexture=Resources.Load("BathSceneAssets/Grid/Soap-button") as Texture;
		soap.MakePixelPerfect();
		soap.alpha=1;
		soap.gameObject.SetActive(true);
		if(progressBar.GetComponent<UIProgressBar>().value<1)
		{
			help.SetActive(true);
		}
		else
		{
			progressBar.GetComponent<UIProgressBar>().value = 0;
		}
	}
	
	public void OnShampooPress()
	{
		Debug.Log("Soap Clicked....");
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		shampoo.mainTexture=Resources.Load("BathSceneAssets/BathElements/Shampoo-foam") as Texture;
		shampoo.MakePixelPerfect();
		shampoo.alpha=1;
		shampoo.gameObject.SetActive(true);
		
		
		progressBar.GetComponent<TweenPosition>().PlayForward();
		
		shampoo.GetComponent<TweenRotation>().enabled = false;
		help.SetActive(false);
		
		
	}
	
	public void OnShampooRelease()
	{
		shampoo.mainTexture=Resources.Load("BathSceneAssets/Grid/Shampoo-button") as Texture;
		shampoo.MakePixelPerfect();
		shampoo.alpha=1;
		shampoo.gameObject.SetActive(true);
		if(progressBar.GetComponent<UIProgressBar>().value<1)
		{
			help.SetActive(true);
		}
		else
		{
			progressBar.GetComponent<UIProgressBar>().value = 0;
		}
	}
	
	public void OnTowelPress()
	{
		Debug.Log("Soap Clicked....");
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		towel.mainTexture=Resources.Load("BathSceneAssets/BathElements/Towel") as Texture;
		towel.MakePixelPerfect();
		towel.alpha=1;
		towel.gameObject.SetActive(true);
		progressBar.GetComponent<TweenPosition>().PlayForward();	
		towel.GetComponent<TweenRotation>().enabled = false;
		help.SetActive(false);
		
		
	}
	
	public void OnTowelRelease()
	{
		towel.mainTexture=Resources.Load("BathSceneAssets/Grid/Towel-button") as Texture;
		towel.MakePixelPerfect();
		towel.alpha=1;
		towel.gameObject.SetActive(true);
		if(progressBar.GetComponent<UIProgressBar>().value<1)
		{
			// For the towel, help reappears only while its collider is enabled; with the collider
			// disabled, an unfinished bar leaves help hidden.
			if(towel.GetComponent<BoxCollider>().enabled)
			{
				
				help.SetActive(true);
			}
		}
		else
		{
			progressBar.GetComponent<UIProgressBar>().value = 0;
		}
	}
	public void ActiveEyeBlink()
	{
		// The blink texture is loaded again from Resources on every blink.
		blink.mainTexture = Resources.Load("BathSceneAssets/Character/"+Singleton<GameManager>.Instance.selectedFairy+"/Blink")as Texture2D;
		blink.MakePixelPerfect();
		blink.alpha=1;
		blink.gameObject.SetActive(true);
		// With the 1.5 second repeat, the blink overlay is shown for 0.5 seconds of each cycle.
		Invoke("DeActiveEyeBlink",.5F);
		
	}
	
	public void DeActiveEyeBlink()
	{
		blink.gameObject.SetActive(false);
	}
}
