/*
 * Runs the dress-up screen: it draws the fairy named by GameManager.selectedFairy, shows one item
 * category grid at a time, and layers chosen items onto the fairy as textures loaded from
 * Resources. In Start, DisableAllTweens runs before the bracelet grid is re-enabled, so only the
 * bracelet grid is active when the scene opens. Each category button slides its own grid and
 * background in and closes the other five through Reversing_Tweens. Each item button calls the
 * matching Apply_ method, which either opens the store popup for a locked item or equips the item.
 * Every handler is gated on the shared GameManager.isClicked flag, and the Next button appears
 * once bracelet, dress and shoes have all been equipped.
 */
#region using

using UnityEngine;

#endregion

public class DressUpScene : BaseMenu
{
	/// <summary>
	/// Fairy layers whose textures SetFairyTexture loads from the selected fairy's Character
	/// folder.
	/// </summary>
	public UITexture fairyBody;

	public UITexture fairyHairs;

	/// <summary>
	/// Eye overlay that ActiveEyeBlink shows and DeActiveEyeBlink hides.
	/// </summary>
	public UITexture blink;

	public UITexture fairyWings;

	#region Bracelet:-

	/// <summary>
	/// Background panels that play forward when their category opens and play backward through
	/// Reversing_Tweens when another category opens.
	/// </summary>
	public TweenPosition braceletBackgroundTween;

	public TweenPosition dressBackgroundTween;

	public TweenPosition nacklaceBackgroundTween;

	public TweenPosition shoesBackgroundTween;

	public TweenPosition tiaraBackgroundTween;

	public TweenPosition wandBackgroundTween;

	/// <summary>
	/// Category buttons whose BoxColliders are switched as a group by EnableBoxCollider and
	/// DisableBoxCollider.
	/// </summary>
	public GameObject braceletButton;

	public GameObject dressButton;

	public GameObject nacklaceButton;

	public GameObject shoesButton;

	public GameObject tiaraButton;

	public GameObject wandButton;

	/// <summary>
	/// Grid containers, shown one at a time; each needs a TweenPosition, and its parent needs a
	/// UIScrollView, because DisableAllTweens and Reversing_Tweens fetch these without null checks.
	/// </summary>
	public GameObject braceletGrid;

	public GameObject dressGrid;

	public GameObject nacklaceGrid;

	public GameObject shoesGrid;

	public GameObject tiaraGrid;

	public GameObject wandGrid;

	/// <summary>
	/// Item buttons per category, in the same order as the matching GameManager list;
	/// applyGameStateOnUIList pairs them by index, so each array needs at least as many entries as
	/// its list.
	/// </summary>
	public GameObject[] gridBracelet;

	public GameObject[] gridDress;

	public GameObject[] gridNacklace;

	public GameObject[] gridShoes;

	public GameObject[] gridTiara;

	public GameObject[] gridWand;

	#endregion

	#region All Items:-

	/// <summary>
	/// Layers on the fairy that the Apply_ methods fill with the chosen item's texture.
	/// </summary>
	public UITexture bracelet;

	public UITexture dress;

	public UITexture nacklace;

	public UITexture shoes;

	public UITexture tiara;

	public UITexture wand;

	#endregion

	#region Particles:-

	/// <summary>
	/// Emitters switched on when an item of that category is equipped, and switched off again when
	/// that category's button is pressed.
	/// </summary>
	public GameObject wandParticles;

	public GameObject braceletParticles;

	public GameObject dressParticles;

	public GameObject tiaraParticles;

	#endregion

	/// <summary>
	/// Completion flags set by the Apply_ methods; Update reveals nextButton once isBracelet,
	/// isDress and isShoes are all true.
	/// </summary>
	public bool isBracelet = false;

	public bool isDress = false;

	public bool isNacklace = false;

	public bool isShoes = false;

	/// <summary>
	/// Arrays are reference types, so these fields and the GameManager lists are the same arrays;
	/// any isLocked change made through GameManager is seen by the Apply_ lookups without
	/// reassigning.
	/// </summary>
	private BaseItem[] baseItemsBracelet;

	private BaseItem[] baseItemsDress;

	private BaseItem[] baseItemsNecklace;

	private BaseItem[] baseItemsShoes;

	private BaseItem[] baseItemsTiara;

	private BaseItem[] baseItemsWand;

	/// <summary>
	/// Revealed by Update; nextButtonCallBack handles its press.
	/// </summary>
	public GameObject nextButton;

	void Start ()
	{
		UniversalAnalytics.LogScreenView("DressUpScene");
		Singleton<SoundManager>.Instance.PlayDressupSceneInstruction();
		// First blink comes after 1 s and then every 1.5 s; each blink stays visible for 0.5 s, so
		// the eyes are closed for a third of each cycle.
		InvokeRepeating("ActiveEyeBlink",1,1.5f);
		Singleton<GameManager>.Instance.isClicked = false;
		// Hides every grid and stops its slide tween; the bracelet grid is re-enabled below as the
		// default open category.
		DisableAllTweens();
		// Copies lock state onto every item button and keeps the list references that the Apply_
		// lookups index.
		SetbaseItemsValues();
		SetFairyTexture();
		Singleton<GameManager>.Instance.isClicked = false;
		braceletGrid.SetActive(true);
		Singleton<GameManager>.Instance.currentState = GameManager.GameState.DressUpScene;	
		// Particles start off; the Apply_ methods switch them on when an item is equipped.
		wandParticles.GetComponent<ParticleEmitter>().emit = false;
		braceletParticles.GetComponent<ParticleEmitter>().emit = false;
		dressParticles.GetComponent<ParticleEmitter>().emit = false;
		tiaraParticles.GetComponent<ParticleEmitter>().emit = false;
	}

	void Update()
	{
		// Once shown, the Next button is never hidden again here.
		if (isBracelet && isDress && isShoes)
		{
			nextButton.SetActive(true);
		}	
	
		// Runs every frame, so lock state that changes while this scene is open reaches the
		// buttons.
		CheckForLockUnLockItems();
	}

	/// <summary>
	/// Refreshes a category's buttons from GameManager only when its PlayerPrefs key holds exactly
	/// the string "true"; a missing key or any other value leaves the buttons as SetbaseItemsValues
	/// set them. Because Update calls this, a set key makes the refresh repeat on every frame.
	/// </summary>
	public void CheckForLockUnLockItems()
	{
		if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.bracelet") == "true")
		{
			applyGameStateOnUIList(ref gridBracelet, Singleton<GameManager>.Instance.braceletList);
		}
		if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.dress") == "true")
		{
			applyGameStateOnUIList(ref gridDress, Singleton<GameManager>.Instance.dressList);
		}
		if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.necklace") == "true")
		{
			applyGameStateOnUIList(ref gridNacklace, Singleton<GameManager>.Instance.necklaceList);
		}
		if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.tiara") == "true")
		{
			applyGameStateOnUIList(ref gridTiara, Singleton<GameManager>.Instance.tiaraList);
		}
		if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.wand") == "true")
		{
			applyGameStateOnUIList(ref gridWand, Singleton<GameManager>.Instance.wandList);
		}
		if (PlayerPrefs.GetString("com.cyvarel.fairy.princess.shoes") == "true")
		{
			applyGameStateOnUIList(ref gridShoes, Singleton<GameManager>.Instance.shoesList);
		}
	}

	/// <summary>
	/// Loops over dataArray, not gameObjects: entry i of the GameManager list is cloned onto the
	/// LockUnlockItems component of button i, and that component then updates its own visuals. With
	/// 4 list entries and 6 buttons, buttons 5 and 6 are left alone; with 6 entries and 4 buttons,
	/// index 4 throws.
	/// </summary>
	public void applyGameStateOnUIList(ref GameObject[] gameObjects, LockUnlockItems[] dataArray)
	{
		for (int counter = 0; counter < dataArray.Length; counter++)
		{
			LockUnlockItems itemInfo = gameObjects[counter].GetComponent<LockUnlockItems>();
			LockUnlockItems cloneInfo = dataArray[counter];
			cloneInfo.makeClone(ref itemInfo);
			itemInfo.applyUIChanges();
		}
	}

	/// <summary>
	/// Pushes lock state to all six grids and stores each list in the baseItems field that its
	/// Apply_ method indexes.
	/// </summary>
	public void SetbaseItemsValues()
	{
		applyGameStateOnUIList(ref gridBracelet, Singleton<GameManager>.Instance.braceletList);
		baseItemsBracelet = Singleton<GameManager>.Instance.braceletList;

		applyGameStateOnUIList(ref gridDress, Singleton<GameManager>.Instance.dressList);
		baseItemsDress = Singleton<GameManager>.Instance.dressList;

		applyGameStateOnUIList(ref gridNacklace, Singleton<GameManager>.Instance.necklaceList);
		baseItemsNecklace = Singleton<GameManager>.Instance.necklaceList;

		applyGameStateOnUIList(ref gridShoes, Singleton<GameManager>.Instance.shoesList);
		baseItemsShoes = Singleton<GameManager>.Instance.shoesList;

		applyGameStateOnUIList(ref gridTiara, Singleton<GameManager>.Instance.tiaraList);
		baseItemsTiara = Singleton<GameManager>.Instance.tiaraList;

		applyGameStateOnUIList(ref gridWand, Singleton<GameManager>.Instance.wandList);
		baseItemsWand = Singleton<GameManager>.Instance.wandList;
	}

	/// <summary>
	/// Builds the fairy from three textures under
	/// DressupSceneAssets/Character/&lt;selectedFairy&gt;/: Body, Hair and Wings. MakePixelPerfect
	/// sizes each widget to its texture, and alpha 1 plus SetActive makes it visible.
	/// </summary>
	public void SetFairyTexture()
	{
		fairyBody.mainTexture = Resources.Load("DressupSceneAssets/Character/" + Singleton<GameManager>.Instance.selectedFairy + "/Body") as Texture2D;
		Debug.Log("DressupSceneAssets/Character/" + Singleton<GameManager>.Instance.selectedFairy + "/Body");
		fairyBody.MakePixelPerfect();	
		fairyBody.alpha = 1;
		fairyBody.gameObject.SetActive(true);

		fairyHairs.mainTexture = Resources.Load("DressupSceneAssets/Character/" + Singleton<GameManager>.Instance.selectedFairy + "/Hair") as Texture2D;
		fairyHairs.MakePixelPerfect();	
		fairyHairs.alpha = 1;
		fairyHairs.gameObject.SetActive(true);

		// Hair gets a different local position for each of the three named fairies; any other name
		// keeps the hair's current position.
		if(Singleton<GameManager>.Instance.selectedFairy == "Fairy-1")
		{
			Vector3 hairPosition = new Vector3(31, 11, 0);
			fairyHairs.transform.localPosition = hairPosition;
		}
		else if(Singleton<GameManager>.Instance.selectedFairy == "Fairy-2")
		{
			Vector3 hairPosition = new Vector3(15, 258, 0);
			fairyHairs.transform.localPosition = hairPosition;
		}
		else if(Singleton<GameManager>.Instance.selectedFairy == "Fairy-3")
		{
			Vector3 hairPosition = new Vector3(15, 147, 0);
			fairyHairs.transform.localPosition = hairPosition;
		}

		fairyWings.mainTexture = Resources.Load("DressupSceneAssets/Character/" + Singleton<GameManager>.Instance.selectedFairy + "/Wings") as Texture2D;
		fairyWings.MakePixelPerfect();	
		fairyWings.alpha = 1;
		fairyWings.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides every grid and also disables each grid's TweenPosition; the category buttons later
	/// start those tweens with PlayForward.
	/// </summary>
	public void DisableAllTweens()
	{
		braceletGrid.SetActive(false);
		dressGrid.SetActive(false);
		nacklaceGrid.SetActive(false);
		shoesGrid.SetActive(false);
		tiaraGrid.SetActive(false);
		wandGrid.SetActive(false);

		braceletGrid.GetComponent<TweenPosition>().enabled = false;
		dressGrid.GetComponent<TweenPosition>().enabled = false;
		nacklaceGrid.GetComponent<TweenPosition>().enabled = false;
		shoesGrid.GetComponent<TweenPosition>().enabled = false;
		tiaraGrid.GetComponent<TweenPosition>().enabled = false;
		wandGrid.GetComponent<TweenPosition>().enabled = false;
	}

	/// <summary>
	/// Closes one category in four steps: plays its background slide backward, scrolls its scroll
	/// view back to the start, rewinds the grid slide so the next PlayForward begins from its
	/// start, and hides the grid.
	/// </summary>
	public void Reversing_Tweens(TweenPosition backgroundTween, GameObject gridTween)
	{
		backgroundTween.PlayReverse();
		gridTween.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		gridTween.GetComponent<TweenPosition>().ResetToBeginning();
		gridTween.SetActive(false);
	}

	/// <summary>
	/// Turns the six category colliders back on after DisableBoxCollider; both methods must cover
	/// the same six buttons to stay in step.
	/// </summary>
	public void EnableBoxCollider()
	{
		Debug.Log("Enabling box colliders.....");
		braceletButton.GetComponent<BoxCollider>().enabled = true;
		dressButton.GetComponent<BoxCollider>().enabled = true;
		nacklaceButton.GetComponent<BoxCollider>().enabled = true;
		shoesButton.GetComponent<BoxCollider>().enabled = true;
		tiaraButton.GetComponent<BoxCollider>().enabled = true;
		wandButton.GetComponent<BoxCollider>().enabled = true;
	}

	public void DisableBoxCollider()
	{
		braceletButton.GetComponent<BoxCollider>().enabled = false;
		dressButton.GetComponent<BoxCollider>().enabled = false;
		nacklaceButton.GetComponent<BoxCollider>().enabled = false;
		shoesButton.GetComponent<BoxCollider>().enabled = false;
		tiaraButton.GetComponent<BoxCollider>().enabled = false;
		wandButton.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Opens the bracelet grid and closes the other five. Does nothing while GameManager.isClicked
	/// is true, and ExitPopUp sets that flag while it is open. Afterwards all six category
	/// colliders are off, so category buttons take no clicks until EnableBoxCollider runs.
	/// </summary>
	public void BraceletButtonClick()
	{
		Debug.Log("Dressup Scene: Bracelet button clicked..!");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			// Stops the sparkle that Apply_Bracelet started.
			braceletParticles.GetComponent<ParticleEmitter>().emit = false;
			braceletGrid.SetActive(true);
			braceletBackgroundTween.gameObject.SetActive(true);
			braceletBackgroundTween.PlayForward();
			braceletGrid.GetComponent<TweenPosition>().PlayForward();
			
			// Every other category is closed, whether or not it was open.
			Reversing_Tweens(dressBackgroundTween, dressGrid);
			Reversing_Tweens(nacklaceBackgroundTween, nacklaceGrid);
			Reversing_Tweens(shoesBackgroundTween, shoesGrid);
			Reversing_Tweens(tiaraBackgroundTween, tiaraGrid);
			Reversing_Tweens(wandBackgroundTween, wandGrid);
			
			DisableBoxCollider();
		}
	}

	/// <summary>
	/// Same flow as BraceletButtonClick, for the dress grid.
	/// </summary>
	public void DressButtonClick()
	{
		Debug.Log("Dressup Scene: Dress button clicked..!");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			dressParticles.GetComponent<ParticleEmitter>().emit = false;
			dressGrid.SetActive(true);
			dressBackgroundTween.gameObject.SetActive(true);
			dressBackgroundTween.PlayForward();
			dressGrid.GetComponent<TweenPosition>().PlayForward();
			
			Reversing_Tweens(braceletBackgroundTween, braceletGrid);
			Reversing_Tweens(nacklaceBackgroundTween, nacklaceGrid);
			Reversing_Tweens(shoesBackgroundTween, shoesGrid);
			Reversing_Tweens(tiaraBackgroundTween, tiaraGrid);
			Reversing_Tweens(wandBackgroundTween, wandGrid);
			
			DisableBoxCollider();
		}
	}

	/// <summary>
	/// Same flow as BraceletButtonClick, for the nacklace grid, without a particle step.
	/// </summary>
	public void NacklaceButtonClick()
	{
		Debug.Log("Dressup Scene: Nacklace button clicked..!");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			nacklaceGrid.SetActive(true);
			nacklaceBackgroundTween.gameObject.SetActive(true);
			nacklaceBackgroundTween.PlayForward();
			nacklaceGrid.GetComponent<TweenPosition>().PlayForward();
			
			Reversing_Tweens(braceletBackgroundTween, braceletGrid);
			Reversing_Tweens(dressBackgroundTween, dressGrid);
			Reversing_Tweens(shoesBackgroundTween, shoesGrid);
			Reversing_Tweens(tiaraBackgroundTween, tiaraGrid);
			Reversing_Tweens(wandBackgroundTween, wandGrid);
			
			DisableBoxCollider();
		}
	}

	/// <summary>
	/// Same flow as BraceletButtonClick, for the shoes grid, without a particle step.
	/// </summary>
	public void ShoesButtonClick()
	{
		Debug.Log("Dressup Scene: Shoes button clicked..!");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			shoesGrid.SetActive(true);
			shoesBackgroundTween.gameObject.SetActive(true);
			shoesBackgroundTween.PlayForward();
			shoesGrid.GetComponent<TweenPosition>().PlayForward();
	
	
			Reversing_Tweens(braceletBackgroundTween, braceletGrid);
			Reversing_Tweens(dressBackgroundTween, dressGrid);
			Reversing_Tweens(nacklaceBackgroundTween, nacklaceGrid);
			Reversing_Tweens(tiaraBackgroundTween, tiaraGrid);
			Reversing_Tweens(wandBackgroundTween, wandGrid);
	
			DisableBoxCollider();
		}
	}

	/// <summary>
	/// Same flow as BraceletButtonClick, for the tiara grid.
	/// </summary>
	public void TiaraButtonClick()
	{
		Debug.Log("Dressup Scene: Tiara button clicked..!");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{	
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			tiaraParticles.GetComponent<ParticleEmitter>().emit = false;
			tiaraGrid.SetActive(true);
			tiaraBackgroundTween.gameObject.SetActive(true);
			tiaraBackgroundTween.PlayForward();
			tiaraGrid.GetComponent<TweenPosition>().PlayForward();

			
			Reversing_Tweens(braceletBackgroundTween, braceletGrid);
			Reversing_Tweens(dressBackgroundTween, dressGrid);
			Reversing_Tweens(nacklaceBackgroundTween, nacklaceGrid);
			Reversing_Tweens(shoesBackgroundTween, shoesGrid);
			Reversing_Tweens(wandBackgroundTween, wandGrid);
			
			DisableBoxCollider();
		}
	}

	/// <summary>
	/// Same flow as BraceletButtonClick, for the wand grid.
	/// </summary>
	public void WandButtonClick()
	{
		Debug.Log("Dressup Scene: Wand button clicked..!");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			wandParticles.GetComponent<ParticleEmitter>().emit = false;
			wandGrid.SetActive(true);
			wandBackgroundTween.gameObject.SetActive(true);
			wandBackgroundTween.PlayForward();
			wandGrid.GetComponent<TweenPosition>().PlayForward();

			
			Reversing_Tweens(braceletBackgroundTween, braceletGrid);
			Reversing_Tweens(dressBackgroundTween, dressGrid);
			Reversing_Tweens(nacklaceBackgroundTween, nacklaceGrid);
			Reversing_Tweens(shoesBackgroundTween, shoesGrid);
			Reversing_Tweens(tiaraBackgroundTween, tiaraGrid);
			
			DisableBoxCollider();
		}
	}

	/// <summary>
	/// Item buttons are named by their 1-based position in the category, so a button named "3"
	/// reads baseItemsBracelet[2]. A name that is not an integer makes int.Parse throw, and a
	/// number outside 1..length throws on the index. A locked item opens the store popup and
	/// changes nothing else; an unlocked one is drawn, plays feedback, is logged, marks the
	/// bracelet done and starts its particles.
	/// </summary>
	public void Apply_Bracelet(GameObject braceletName)
	{
		Debug.Log("Dressup Scene Scene:Applying Bracelet...");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			if (baseItemsBracelet[int.Parse(braceletName.name) - 1].isLocked)
			{
				Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);	
			}
			else
			{
				// Resources.Load returns null when no asset exists at the path, and as Texture2D
				// yields null for any other asset type, so the layer is left with no texture.
				bracelet.mainTexture = Resources.Load("DressupSceneAssets/BodyItems/Bracelet/" + braceletName.name) as Texture2D;
				Debug.Log("DressupSceneAssets/BodyItems/Bracelet/" + braceletName.name);
				bracelet.MakePixelPerfect();
				bracelet.alpha = 1;
				bracelet.gameObject.SetActive(true);

				Singleton<SoundManager>.Instance.PlayFeedBackSounds();

				// Google analytics call..
				UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_DRESSUP_SEQUENCE, "BraceletClick", 1);

				// One of the three flags Update needs before it shows the Next button.
				isBracelet = true;
				braceletParticles.GetComponent<ParticleEmitter>().emit = true;
			}
		}
	}

	/// <summary>
	/// Same lookup and load as Apply_Bracelet, from the Dresses folder; sets isDress and starts the
	/// dress particles.
	/// </summary>
	public void Apply_Dress(GameObject dressName)
	{
		Debug.Log("Dressup Scene:Applying Dress...");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			if (baseItemsDress[int.Parse(dressName.name) - 1].isLocked)
			{
				Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);	
			}
			else
			{
				dress.mainTexture = Resources.Load("DressupSceneAssets/BodyItems/Dresses/" + dressName.name) as Texture2D;
				Debug.Log("DressupSceneAssets/BodyItems/Dresses/" + dressName.name);
				dress.MakePixelPerfect();
				dress.alpha = 1;
				dress.gameObject.SetActive(true);

				Singleton<SoundManager>.Instance.PlayFeedBackSounds();

				// Google analytics call..
				UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_DRESSUP_SEQUENCE, "DressClick", 1);

				isDress = true;
				dressParticles.GetComponent<ParticleEmitter>().emit = true;
			}
		}
	}

	/// <summary>
	/// Same lookup and load, from the Necklace folder; sets no completion flag and no particles, so
	/// it does not count toward the Next button.
	/// </summary>
	public void Apply_Nacklace(GameObject nacklaceName)
	{
		Debug.Log("Dressup Scene:Applying Nacklace....");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			if (baseItemsNecklace[int.Parse(nacklaceName.name) - 1].isLocked)
			{
				Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);	
			}
			else
			{
				nacklace.mainTexture = Resources.Load("DressupSceneAssets/BodyItems/Necklace/" + nacklaceName.name) as Texture2D;
				Debug.Log("DressupSceneAssets/BodyItems/Necklace/" + nacklaceName.name);
				nacklace.MakePixelPerfect();
				nacklace.alpha = 1;

				Singleton<SoundManager>.Instance.PlayFeedBackSounds();

				// Google analytics call..
				UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_DRESSUP_SEQUENCE, "NecklaceClick", 1);

				nacklace.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same lookup and load, from the Shoes folder; sets isShoes and uses no particles.
	/// </summary>
	public void Apply_Shoes(GameObject shoesName)
	{
		Debug.Log("Dressup Scene:Applying Shoes....");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			if (baseItemsShoes[int.Parse(shoesName.name) - 1].isLocked)
			{
				Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);	
			}
			else
			{
				shoes.mainTexture = Resources.Load("DressupSceneAssets/BodyItems/Shoes/" + shoesName.name) as Texture2D;
				Debug.Log("DressupSceneAssets/BodyItems/Shoes/" + shoesName.name);
				shoes.MakePixelPerfect();
				shoes.alpha = 1;
				shoes.gameObject.SetActive(true);

				Singleton<SoundManager>.Instance.PlayFeedBackSounds();

				// Google analytics call..
				UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_DRESSUP_SEQUENCE, "ShoesClick", 1);

				isShoes = true;
			}
		}
	}

	/// <summary>
	/// Same lookup and load, from the Tiara folder; starts the tiara particles and sets no
	/// completion flag.
	/// </summary>
	public void Apply_Tiara(GameObject tiaraName)
	{
		Debug.Log("Dressup Scene:Applying Tiara....");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			if (baseItemsTiara[int.Parse(tiaraName.name) - 1].isLocked)
			{
				Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);	
			}
			else
			{
				tiara.mainTexture = Resources.Load("DressupSceneAssets/BodyItems/Tiara/" + tiaraName.name) as Texture2D;
				Debug.Log("DressupSceneAssets/BodyItems/Tiara/" + tiaraName.name);
				tiara.MakePixelPerfect();
				tiara.alpha = 1;
				tiara.gameObject.SetActive(true);

				Singleton<SoundManager>.Instance.PlayFeedBackSounds();

				// Google analytics call..
				UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_DRESSUP_SEQUENCE, "TiaraClick", 1);

				tiaraParticles.GetComponent<ParticleEmitter>().emit = true;
			}
		}
	}

	/// <summary>
	/// Same lookup and load, from the Wands folder; starts the wand particles and sets no
	/// completion flag.
	/// </summary>
	public void Apply_Wand(GameObject wandName)
	{
		Debug.Log("Dressup Scene:Applying Wand....");
		if (Singleton<GameManager>.Instance.isClicked == false)
		{
			if (baseItemsWand[int.Parse(wandName.name) - 1].isLocked)
			{
				Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StorePopup);	
			}
			else
			{
				wand.mainTexture = Resources.Load("DressupSceneAssets/BodyItems/Wands/" + wandName.name) as Texture2D;
				Debug.Log("DressupSceneAssets/BodyItems/Wand/" + wandName.name);
				wand.MakePixelPerfect();
				wand.alpha = 1;
				wand.gameObject.SetActive(true);

				Singleton<SoundManager>.Instance.PlayFeedBackSounds();

				// Google analytics call..
				UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_DRESSUP_SEQUENCE, "WandClick", 1);

				wandParticles.GetComponent<ParticleEmitter>().emit = true;
			}
		}
	}


	/// <summary>
	/// Next button call..
	/// </summary>
	public void nextButtonCallBack()
	{
		// previousState is set while this menu is still on top; PopMenu then removes it, and
		// LevelSelection is pushed in its place.
		Singleton<GameManager>.Instance.previousState = GameManager.GameState.DressUpScene;
		Singleton<MenuManager>.Instance.PopMenu();
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelection);
	}

	// Eye blink effect..
	public void ActiveEyeBlink()
	{
		// Loads the Blink texture again on each call from the InvokeRepeating set up in Start,
		// shows it, and schedules DeActiveEyeBlink 0.5 s later.
		blink.mainTexture = Resources.Load("DressupSceneAssets/Character/" + Singleton<GameManager>.Instance.selectedFairy + "/Blink") as Texture2D;
		Debug.Log("DressupSceneAssets/Character/" + Singleton<GameManager>.Instance.selectedFairy + "/Blink");
		blink.MakePixelPerfect();	
		blink.alpha = 1;
		blink.gameObject.SetActive(true);
		Invoke("DeActiveEyeBlink", 0.5f);
	}
	public void DeActiveEyeBlink()
	{
		// Only hides the overlay; the next ActiveEyeBlink call shows it again.
		blink.gameObject.SetActive(false);
	}

}
