/*
 * Drives the dress-up screen for the fairy chosen earlier, loading textures by the selected
 * fairy's name and by the tapped grid item's GameObject name. Each of the four category buttons
 * slides in its own background and item grid, slides the other three back, and disables the
 * category buttons. Tapping an item opens the store popup if the matching GameManager entry is
 * locked. Otherwise it applies the item: hair and eye makeup show at once, while blush and
 * lipstick start a brush or stick animation with a progress bar. Lock state is copied from
 * GameManager into the grid items on Start and, for categories flagged in PlayerPrefs, on every
 * frame.
 */
using UnityEngine;

public class MakeupScene : BaseMenu {
    public UITexture fairyBody;
    public UITexture fairyHairs;
    public UITexture blink;
    public UITexture fairyWings;

    public TweenPosition hairsBackgroundTween;
    public TweenPosition blushonBackgroundTween;
    public TweenPosition EyeMakeupBackgroundTween;
    public TweenPosition LipStickBackgroundTween;

    public GameObject hairsButton;
    public GameObject blushonButton;
    public GameObject eyeMakeupButton;
    public GameObject lipStickButton;

    public GameObject hairsGrid;
    public GameObject blushonGrid;
    public GameObject eyeMakeupGrid;
    public GameObject lipStickGrid;
    
    /// <summary>
    /// These are the item buttons for each category; element i is paired with element i of the
    /// matching GameManager list, so both must be in the same order.
    /// </summary>
    public GameObject[] gridHairs;
    public GameObject[] gridBlushon;
    public GameObject[] gridEyeMakeup;
    public GameObject[] gridLipStick;

    public UITexture lips;
    public UITexture hairs;
    public UITexture blushon;
    public GameObject blushOnBrush;
    public UITexture lipStick;
    public GameObject progressBar;

    public UITexture eyes;
    public GameObject leftEyeParticles;
    public GameObject rightEyeParticles;
    public GameObject lipsParticles;
    
    /// <summary>
    /// Each flag is set to true when an item of that category is applied, and this class never
    /// resets it.
    /// </summary>
    public bool isHairs;
    public bool isLips;
    public bool isBlushon;
    public bool isEyeMakeup;

    /// <summary>
    /// Arrays are assigned by reference, so these point at GameManager's own lists, and lock
    /// changes made to those entries are seen by the isLocked checks in the Apply_ methods.
    /// </summary>
    private BaseItem[] baseItemsHairs;
    private BaseItem[] baseItemsBlushOn;
    private BaseItem[] baseItemsEyeMakeUp;
    private BaseItem[] baseItemsLipStick;
    public GameObject nextButton;
    
    /// <summary>
    /// Loads Body, Hair and Wings from a folder named after GameManager.selectedFairy. If an asset
    /// is missing, Resources.Load returns null and the texture is simply left empty.
    /// </summary>
    public void SetFairyTexture() {

       // Set fairy texture
        fairyBody.mainTexture = Resources.Load("MakeupSceneAssets/Character/" + GameManager.Instance.selectedFairy + "/Body") as Texture2D;
        Debug.Log("MakeupSceneAssets/Character/" + GameManager.Instance.selectedFairy + "/Body");               
        fairyBody.MakePixelPerfect();
        fairyBody.alpha = 1;
        fairyBody.gameObject.SetActive(true);
		// Hair
		fairyHairs.mainTexture = Resources.Load("MakeupSceneAssets/Character/" + GameManager.Instance.selectedFairy + "/Hair") as Texture2D;
		fairyHairs.MakePixelPerfect();
		fairyHairs.alpha = 1f;
		fairyHairs.gameObject.SetActive(true);

		// Wings
		fairyWings.mainTexture = Resources.Load("MakeupSceneAssets/Character/" + GameManager.Instance.selectedFairy + "/Wings") as Texture2D;
		fairyWings.MakePixelPerfect();
		fairyWings.alpha = 1f;
		fairyWings.gameObject.SetActive(true);
    }
	
    void Start() {
        UniversalAnalytics.LogScreenView("MakeUpScene");       
        SoundManager.Instance.PlayMakeupSceneInstruction();       
        // The first blink comes after 1 s and then one every 1.5 s; each blink hides itself after
        // 0.5 s, and Apply_EyeMakeup cancels the repetition.
        InvokeRepeating("ActiveEyeBlink", 1f, 1.5f);
        GameManager.Instance.isClicked=false;
        GameManager.Instance.currentState = GameManager.GameState.MakeUpScene;
        // SetbaseItemsValues must run before any Apply_ call, because those methods index the
        // baseItems arrays it fills.
        DisableAllTweens();
        SetbaseItemsValues();
		SetFairyTexture();
		GameManager.Instance.isClicked=false;
        // All particles start off; StartParticles later turns on the eye pair.
        leftEyeParticles.GetComponent<ParticleEmitter>().emit = false;
        rightEyeParticles.GetComponent<ParticleEmitter>().emit = false;
        lipsParticles.GetComponent<ParticleEmitter>().emit = false;
       
    }   
   
    void Update() {
       // Runs every frame, so grid lock state follows changes made to PlayerPrefs and GameManager
       // while the scene is open.
       CheckForLockUnLockItems();
    }

    /// <summary>
    /// A category is re-synced only when its PlayerPrefs string equals "true"; any other value, or
    /// a missing key, skips it.
    /// </summary>
    public void CheckForLockUnLockItems(){
        if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.blushon") == "true")
        {
            applyGameStateOnUIList(ref gridBlushon, GameManager.Instance.blushOnList);
        }
        if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.eyemakeup") == "true")
        {
            applyGameStateOnUIList(ref gridEyeMakeup, GameManager.Instance.eyeMakeupList);
        }
        if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.lipstick") == "true")
        {
            applyGameStateOnUIList(ref gridLipStick, GameManager.Instance.lipStickList);
        }
        if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.hairs") == "true")
        {
            applyGameStateOnUIList(ref gridHairs, GameManager.Instance.hairsList);
        }  
    }
    
    
    /// <summary>
    /// Walks dataArray by index and pairs entry i with the LockUnlockItems component on grid item
    /// i. It passes that component to the entry's makeClone, then calls applyUIChanges on it.
    /// gameObjects must be at least as long as dataArray, or the loop throws
    /// IndexOutOfRangeException; extra grid items are left untouched.
    /// </summary>
    public void applyGameStateOnUIList(ref GameObject[] gameObjects,LockUnlockItems[] dataArray ){
                Debug.Log ("Size="+dataArray.Length);
            for (int i=0; i<dataArray.Length; i++) {
	            LockUnlockItems uiData=gameObjects[i].GetComponent<LockUnlockItems>();
		        LockUnlockItems lockdata=dataArray[i];
		        lockdata.makeClone(ref uiData);
		        uiData.applyUIChanges();
            }
    }
    
    /// <summary>
    /// Syncs all four grids without checking PlayerPrefs, unlike CheckForLockUnLockItems, and keeps
    /// the lists for the index-based lock checks.
    /// </summary>
    public void SetbaseItemsValues(){
        
        applyGameStateOnUIList(ref gridHairs,GameManager.Instance.hairsList);
        baseItemsHairs=GameManager.Instance.hairsList;
        
        applyGameStateOnUIList(ref gridEyeMakeup,GameManager.Instance.eyeMakeupList);
        baseItemsEyeMakeUp=GameManager.Instance.eyeMakeupList;
        
        applyGameStateOnUIList(ref gridLipStick,GameManager.Instance.lipStickList);
        baseItemsLipStick=GameManager.Instance.lipStickList;
        
        applyGameStateOnUIList(ref gridBlushon,GameManager.Instance.blushOnList);
        baseItemsBlushOn=GameManager.Instance.blushOnList;     
        
    }
    /// <summary>
    /// Hides all four grids and switches off their position tweens for the starting state;
    /// background tweens are not touched here.
    /// </summary>
    public void DisableAllTweens()
    {
        hairsGrid.SetActive(false);
        blushonGrid.SetActive(false);
        eyeMakeupGrid.SetActive(false);
        lipStickGrid.SetActive(false);
        
        hairsGrid.GetComponent<TweenPosition>().enabled = false;
        blushonGrid.GetComponent<TweenPosition>().enabled = false;
        eyeMakeupGrid.GetComponent<TweenPosition>().enabled = false;
        lipStickGrid.GetComponent<TweenPosition>().enabled = false;
    }

    /// <summary>
    /// Closes one category: reverses its background tween, scrolls its list back to the start, and
    /// rewinds the grid tween so the next PlayForward starts from the beginning, then hides the
    /// grid. The background object stays active while it plays in reverse.
    /// </summary>
    public void Reversing_Tweens(TweenPosition backgroundTween, GameObject gridTween)
    {
		backgroundTween.PlayReverse();
	    gridTween.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
        gridTween.GetComponent<TweenPosition>().ResetToBeginning();    
        gridTween.SetActive(false);
    }
    
    /// <summary>
    /// Counterpart of DisableBoxCollider; the four category buttons stay untappable until this
    /// runs.
    /// </summary>
    public void EnableBoxCollider(){
        Debug.Log("Enabling box colliders.....");
        hairsButton.GetComponent<BoxCollider>().enabled = true;
        blushonButton.GetComponent<BoxCollider>().enabled = true;
        eyeMakeupButton.GetComponent<BoxCollider>().enabled = true;
        lipStickButton.GetComponent<BoxCollider>().enabled = true;
    }
    
    public void DisableBoxCollider(){
      Debug.Log("Disable box colliders.....");
      hairsButton.GetComponent<BoxCollider>().enabled = false;
      blushonButton.GetComponent<BoxCollider>().enabled = false;
      eyeMakeupButton.GetComponent<BoxCollider>().enabled = false;
      lipStickButton.GetComponent<BoxCollider>().enabled = false;
    }
    
    /// <summary>
    /// All four category handlers follow one pattern: open their own background and grid, close the
    /// other three with Reversing_Tweens, then disable the category buttons. Nothing happens while
    /// isClicked is set.
    /// </summary>
    public void hairsButtonClick() {
    	if(!GameManager.Instance.isClicked){
        	Debug.Log("MakeUp Scene: Hair button clicked..!");
        	SoundManager.Instance.PlayButtonClickSound ();
        	hairsGrid.SetActive(true);
        	hairsBackgroundTween.gameObject.SetActive(true);
        	hairsBackgroundTween.PlayForward();
        	hairsGrid.GetComponent<TweenPosition>().PlayForward();
        	Reversing_Tweens(blushonBackgroundTween, blushonGrid);
        	Reversing_Tweens(EyeMakeupBackgroundTween, eyeMakeupGrid);
        	Reversing_Tweens(LipStickBackgroundTween, lipStickGrid);
        	DisableBoxCollider();
    	}
    }

    public void BlushonButtonClick()
    {		
        if(!GameManager.Instance.isClicked){
			Debug.Log("MakeUp Scene: Blushon button clicked..!");		
			SoundManager.Instance.PlayButtonClickSound ();
			blushonBackgroundTween.gameObject.SetActive(true);
			blushonBackgroundTween.PlayForward();
			blushonGrid.SetActive(true);
			blushonGrid.GetComponent<TweenPosition>().PlayForward();
			Reversing_Tweens(hairsBackgroundTween, hairsGrid);
			Reversing_Tweens(EyeMakeupBackgroundTween, eyeMakeupGrid);
			Reversing_Tweens(LipStickBackgroundTween, lipStickGrid);
			DisableBoxCollider();
        }
    }

    public void EyeMakeupButtonClick()
    {
        if(!GameManager.Instance.isClicked){
            Debug.Log("MakeUp Scene: EyeMakeup button clicked..!");
            SoundManager.Instance.PlayButtonClickSound ();
            EyeMakeupBackgroundTween.gameObject.SetActive(true);
            EyeMakeupBackgroundTween.PlayForward();
            eyeMakeupGrid.SetActive(true);
            eyeMakeupGrid.GetComponent<TweenPosition>().PlayForward();
            Reversing_Tweens(hairsBackgroundTween, hairsGrid);
            Reversing_Tweens(blushonBackgroundTween, blushonGrid);
            Reversing_Tweens(LipStickBackgroundTween, lipStickGrid);
            // Reopening the eye menu cuts off any eye sparkle that is still running.
            leftEyeParticles.GetComponent<ParticleEmitter>().emit = false;
            rightEyeParticles.GetComponent<ParticleEmitter>().emit = false;
            DisableBoxCollider();
        }
    }

    public void LipStickButtonClick() {
        if(!GameManager.Instance.isClicked) {
            Debug.Log("MakeUp Scene: LipStick button clicked..!");
            SoundManager.Instance.PlayButtonClickSound ();
            LipStickBackgroundTween.gameObject.SetActive(true);
            LipStickBackgroundTween.PlayForward();
			lipStickGrid.SetActive(true);
			// The progress bar is emptied for a new lipstick pass.
			progressBar.GetComponent<UIProgressBar>().value = 0;			
			
            lipStickGrid.GetComponent<TweenPosition>().PlayForward();
            Reversing_Tweens(hairsBackgroundTween, hairsGrid);
            Reversing_Tweens(blushonBackgroundTween, blushonGrid);
            Reversing_Tweens(EyeMakeupBackgroundTween, eyeMakeupGrid);
            DisableBoxCollider();
            lipsParticles.GetComponent<ParticleEmitter>().emit = false;
        }
    }
      
	public void Apply_Hairs(GameObject hairsName) { 
		if(!GameManager.Instance.isClicked) {
            // Grid item names are 1-based numbers: an item named "3" checks baseItemsHairs[2] and
            // loads MakeupSceneAssets/Hair/3. The other Apply_ methods use the same rule, and a
            // non-numeric name makes int.Parse throw FormatException.
            if(baseItemsHairs[int.Parse(hairsName.name)-1].isLocked){
                // A locked item only opens the store popup; nothing is applied or logged.
                MenuManager.Instance.PushMenu(GameManager.GameState.StorePopup);
            }else{
    		    
    			hairs.mainTexture = Resources.Load("MakeupSceneAssets/Hair/" + hairsName.name) as Texture2D;
    			Debug.Log ("MakeupSceneAssets/Hair/"+hairsName.name);
    			hairs.MakePixelPerfect();
    			hairs.alpha = 1;
    			hairs.gameObject.SetActive(true);
    			SoundManager.Instance.PlayFeedBackSounds();
    			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_MAKEUP_SEQUENCE, "HairsClick", 1);
    			isHairs = true;
            }
		}
	}

	public void Apply_BlushOn(GameObject blushOnName) {
		// This is the fixed local position where the brush starts each time.
		Vector3 blushOnPosition = new Vector3(-270,-262,0);
		if(!GameManager.Instance.isClicked) {
            if(baseItemsBlushOn[int.Parse(blushOnName.name)-1].isLocked){
                MenuManager.Instance.PushMenu(GameManager.GameState.StorePopup);
            }else{
    			blushon.mainTexture = Resources.Load("MakeupSceneAssets/Blushon/" + blushOnName.name) as Texture2D;
    			Debug.Log("MakeupSceneAssets/DragableLipstick/" + blushOnName.name);
    			blushon.MakePixelPerfect();
    			blushon.alpha = 1;
    			blushon.gameObject.SetActive(true);
    			// After loading, the blush texture is set to alpha 0, and this method does not
    			// raise it again. The chosen name is stored in GameManager.blushOnName.
    			blushon.GetComponent<UITexture>().alpha = 0;  
    			
    			GameManager.Instance.blushOnName = blushOnName.name;
    			blushOnBrush.transform.localPosition = blushOnPosition;
    			blushOnBrush.SetActive(true);
    			// The category buttons stay disabled while the brush animation and progress bar
    			// run.
    			DisableBoxCollider();
    			blushOnBrush.GetComponent<TweenScale>().PlayForward();
    			blushOnBrush.GetComponent<TweenRotation>().PlayForward();
    			progressBar.GetComponent<TweenPosition>().PlayForward();
    			isBlushon = true;                
            }
		}	
	}

	public void Apply_EyeMakeup(GameObject EyeMakeUpName) {
		if(!GameManager.Instance.isClicked){
		    if(baseItemsEyeMakeUp[int.Parse(EyeMakeUpName.name)-1].isLocked){ 
                MenuManager.Instance.PushMenu(GameManager.GameState.StorePopup);
            }else{
            
    			SoundManager.Instance.PlayFeedBackSounds();
    			eyes.mainTexture = Resources.Load("MakeupSceneAssets/Eye Makeup/" + EyeMakeUpName.name) as Texture2D;
    			Debug.Log ("MakeupSceneAssets/Eye Makeup/"+EyeMakeUpName.name);
    			eyes.MakePixelPerfect();
    			eyes.alpha = 1;
    			eyes.gameObject.SetActive(true);
    			StartParticles();
    			isEyeMakeup = true;
    			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_MAKEUP_SEQUENCE, "EyeShadeClick", 1);				
    			// Once any eye makeup is applied, blinking stops for the rest of the scene,
    			// because nothing here restarts the InvokeRepeating.
    			CancelInvoke ("ActiveEyeBlink");
            }	
		}
	}

	/// <summary>
	/// Each call schedules its own StopParticles after 6 s, so when calls overlap, emission ends at
	/// the earliest pending stop.
	/// </summary>
	public void StartParticles(){
        leftEyeParticles.GetComponent<ParticleEmitter>().emit = true;
        rightEyeParticles.GetComponent<ParticleEmitter>().emit = true;
        Invoke("StopParticles",6f);    
    }  	

	public void StopParticles(){
        leftEyeParticles.GetComponent<ParticleEmitter>().emit = false;
        rightEyeParticles.GetComponent<ParticleEmitter>().emit = false;
	}
	
	public void Apply_LipStick(GameObject LipStickName) {
		// This is the fixed local position where the draggable lipstick starts.
		Vector3 lipStickPosition = new Vector3(-257,-235,0);
		if(!GameManager.Instance.isClicked){
        
            if(baseItemsLipStick[int.Parse(LipStickName.name)-1].isLocked){
                MenuManager.Instance.PushMenu(GameManager.GameState.StorePopup);
            }else{
    			lipStick.mainTexture = Resources.Load("MakeupSceneAssets/DragableLipstick/" + LipStickName.name) as Texture2D;
    			Debug.Log ("MakeupSceneAssets/DragableLipstick/"+LipStickName.name);
    			lipStick.MakePixelPerfect();
    			lipStick.alpha = 1;
    			lipStick.transform.localPosition = lipStickPosition;
    			lipStick.gameObject.SetActive(true);
    			lipStick.GetComponent<TweenRotation>().PlayForward();
    			// The current lips texture is hidden while the stick animation and progress bar
    			// run.
    			lips.GetComponent<UITexture>().alpha = 0;
    			DisableBoxCollider ();
    			GameManager.Instance.lipStickName = LipStickName.name;
    			lipStick.GetComponent<TweenScale>().PlayForward();
    			progressBar.GetComponent<TweenPosition>().PlayForward();
    			isLips = true;
            }
        }
	}
    
    /// <summary>
    /// Follows the same previousState convention as the main menu's Play button, but records
    /// MakeUpScene, then pops this scene before pushing LevelSelection.
    /// </summary>
    public void nextButtonCallBack(){
            GameManager.Instance.previousState = GameManager.GameState.MakeUpScene;
            MenuManager.Instance.PopMenu ();
            MenuManager.Instance.PushMenu (GameManager.GameState.LevelSelection);
    }
	
	/// <summary>
	/// Reloads the blink overlay on every call. Only Fairy-2 is moved to the fixed local position
	/// (53, 70); other fairies keep the overlay's scene position. The overlay is visible for 0.5 s
	/// of each 1.5 s cycle.
	/// </summary>
	public void ActiveEyeBlink(){
        blink.mainTexture = Resources.Load ("MakeupSceneAssets/Character/" + GameManager.Instance.selectedFairy + "/Blink") as Texture2D;
        blink.MakePixelPerfect ();
        blink.alpha = 1;

        if (GameManager.Instance.selectedFairy == "Fairy-2") {
            Vector3 newPos = new Vector3 (53, 70, 0);
            blink.transform.localPosition = newPos;
        }
        blink.gameObject.SetActive (true);
        Invoke("DeActiveEyeBlink",0.5f);
	}
	
	public void DeActiveEyeBlink(){
	    blink.gameObject.SetActive(false);
	}
}
