/*
 * Button handlers for the main menu. Play and Feedback are gated by the shared isClicked flag: the
 * first press sets it and pushes a new menu, so further taps are ignored until some other code
 * clears the flag. Start clears it when the menu appears. More Fun and Privacy are not gated and
 * open outside content instead of pushing a menu.
 */
using UnityEngine;

public class MainMenuScene : BaseMenu {
    public UITexture moreFunImage;
        
    void Start() {
        UniversalAnalytics.LogScreenView("MainMenuScreen");
        GameManager.Instance.isClicked = false;
    
    }

    void Update() {
    
    }

    //Play Button Callback
    public void PlayButtonClicked() {
       if(!GameManager.Instance.isClicked){                                       
           Debug.Log("On play button click...");
           SoundManager.Instance.PlayButtonClickSound();         
		   GameManager.Instance.isPlayButtonClicked = false;
		   GameManager.Instance.isClicked = true;        
		   UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Play", 1);        
		   // previousState records which screen LevelSelection was entered from; the makeup scene
		   // sets MakeUpScene here before pushing the same menu.
		   GameManager.Instance.previousState = GameManager.GameState.MainMenu;
		   MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);        
       }
    } 
   
    public void MoreFunButtonClicked() {
        Debug.Log("On morefun button click...");
		SoundManager.Instance.PlayButtonClickSound();  
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "MoreFun", 1);        		
		// Unlike Play, this handler ignores isClicked and leaves it unchanged.
		ChartboostSDK.Chartboost.showMoreApps (ChartboostSDK.CBLocation.Default);        
    }

    //Feedback Button Callback
    public void FeedbackButtonClicked() {
      if(!GameManager.Instance.isClicked){          
          Debug.Log("On feedback button click...");
          SoundManager.Instance.PlayButtonClickSound();
          GameManager.Instance.isClicked=true;
          MenuManager.Instance.PushMenu(GameManager.GameState.FeedBackPopup);          
      }
    } 

    //Privacy Button Callback
    public void PrivacyPolicyButtonClicked() {
          SoundManager.Instance.PlayButtonClickSound();
          Application.OpenURL("http://prideto.example/privacy/");          
    }

    //Change image for random more fun icons
    public void ChangeImages(){
        // Random.Range with int bounds excludes the maximum, so randomValue is 1, 2 or 3, and each
        // value names one texture in the MoreFunIcons resource folder.
        int randomValue = Random.Range(1,4);
       
        Debug.Log("MainMenuAssets/MoreFunIcons/"+randomValue);
        moreFunImage.mainTexture = Resources.Load("MainMenuAssets/MoreFunIcons/"+randomValue) as Texture;
        moreFunImage.MakePixelPerfect();
        moreFunImage.alpha=1;
        moreFunImage.gameObject.SetActive(true);
    }    

}
