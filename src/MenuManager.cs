/*
 * Loads and switches the game's menu prefabs, keeping them in step with the GameManager's state.
 * Start puts the state at MAINMENU and calls StartMenu, which picks a menu prefab from Resources
 * for the current state and sets currentMenu. SwitchNextMenu, SwitchPreviousMenu and
 * ReloadCurrentMenu then step through MenusArray by that index, and ChangeState maps the new
 * entry's name back to a GameState. Escape goes to BackButtonHandling, which closes open popups
 * first and otherwise acts on the current state. The static loadingCalled flag, set once LoadScene
 * starts the Gameplay load, makes Escape do nothing while the scene loads.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuManager : SingeltonBase<MenuManager> {

	public GameObject[] MenusArray;
	/// <summary>
	/// Index into MenusArray; StartMenu sets it and the Switch methods move it one step at a time.
	/// </summary>
	public  int currentMenu;
	public bool isVehicleMenuPresent;
	/// <summary>
	/// Handle of the running Gameplay scene load, kept so LoadScene can yield on it.
	/// </summary>
	public AsyncOperation async = null;
	/// <summary>
	/// Static so it survives scene changes; Start clears it and LoadScene sets it, and Update
	/// ignores Escape while it is true.
	/// </summary>
	public static bool loadingCalled;
	public bool isCameraShifted;
	private ReferenceScript refObj;

	// Use this for initialization
	void Start () 
	{
		refObj = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		// The state is set before StartMenu because StartMenu picks its prefab from the current
		// state, so the first menu shown is always the main menu.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
		StartMenu();
		loadingCalled = false;
		
	}
	void GoToGamePlay()
	{
		async = Application.LoadLevelAsync("Gameplay");
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!loadingCalled)
			{
				
				BackButtonHandling();
			
			}
		}
	}

	/// <summary>
	/// calling when new menu instatiated
	/// </summary>
	public void StartMenu()
	{
		// Menus to be loaded when the game state is set to MAINRMENU
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
		{
			// Only this branch checks for an existing copy; the other branches instantiate their
			// prefab every time they run.
			if(!GameObject.FindWithTag("MainMenu"))
				Instantiate(Resources.Load("uGUIMenus/MainMenu"));
			currentMenu = 0;
		}
		// Menus to be loaded when the game state is set to LEVELSELECTIONMENU
		// Pick which levels to play within the episode "e.g player chose episode 1: there will be 10 levels in this episode, so the player will have the chance to pick and play his choice
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
			Instantiate(Resources.Load("uGUIMenus/LevelSelectionMenu"));
			currentMenu = 2;
		}
		// Menus to be loaded when the game state is set to VEHICLESELECTIONMENU
		// This menu will allow the player to pick his vehicle
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
		{
			Instantiate(Resources.Load("uGUIMenus/PlayerSelectionMenu"));
			currentMenu = 2;
		}
		// Menus to be loaded when the game state is set to STORE
		// This menu will allow the player to buy coins and purchase stuff
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.STORE)
		{
			Instantiate(Resources.Load("uGUIMenus/StoreMenu"));
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Open");
		}
		// Start menu when the game state is set to EVOLVEMENU
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.EVOLVEMENU)
		{
			Instantiate(Resources.Load("uGUIMenus/EvolveMenu"));
		}
		// Start menu when the game state is set to FAMILYMENU
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.FAMILYMENU)
		{
			Instantiate(Resources.Load("uGUIMenus/FamilyMenu"));
		}
		// Start menu when the game state is set to PLAYERSELECTIONMENU
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.PLAYERSELECTIONMENU)
		{
			// Index 1 is what SwitchPreviousMenu and SwitchNextMenu later step from.
			currentMenu = 1;
			Instantiate(Resources.Load("uGUIMenus/PlayerSelectionMenu"));
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.PLAYERSELECTIONMENU);
		}
		else // Start the default menu
		{
			// Any state without its own branch falls back to the main menu and resets the state to
			// match.
			currentMenu = 0;
			Instantiate(Resources.Load("uGUIMenus/MainMenu"));
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
		}
	}

	/// <summary>
	/// when destroy the current menu and instantiate next menu
	/// </summary>
	public void SwitchNextMenu()
	{
		
		// Relies on MenusArray[currentMenu + 1] existing; for example, going from 1 to 2 shows
		// MenusArray[2] and then destroys the object tagged with MenusArray[1]'s name.
		currentMenu++;
		ChangeState();
		Instantiate(MenusArray[currentMenu]);
        // Each menu prefab's name must also be the tag of its live instance, or FindWithTag will
        // not find the old menu to destroy.
        Destroy(GameObject.FindWithTag(MenusArray[currentMenu - 1].name));
		
		
	}

	/// <summary>
	/// When current menu destroy and left menu should instantiate 
	/// </summary>
	public void SwitchPreviousMenu()
	{
		// At index 0 the index stays at 0, so the menu shown is MenusArray[0] and the object
		// destroyed is the one tagged with MenusArray[1]'s name.
		if(currentMenu>0)
		{
			currentMenu--;
		}
		ChangeState();
		Instantiate(MenusArray[currentMenu]);
        Destroy(GameObject.FindWithTag(MenusArray[currentMenu + 1].name));
		
	}
	public void ReloadCurrentMenu()
	{
        // Destroy only takes effect at the end of the frame, so the old menu and its replacement
        // both exist until then.
        Destroy(GameObject.FindWithTag(MenusArray[currentMenu].name));
        Instantiate(MenusArray[currentMenu]);
		
	}

	/// <summary>
	/// Changes the state.
	/// </summary>
	public  void ChangeState()
	{
		// changes the state to the corresponding menu's state
		switch((GameManager.GameState)Enum.Parse(typeof(GameManager.GameState),MenusArray[currentMenu].name.ToUpper()))
		{
		case GameManager.GameState.MAINMENU:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
			break;
		case GameManager.GameState.PLAYERSELECTIONMENU:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PLAYERSELECTIONMENU);
			break;
		case GameManager.GameState.EPISODEMENU:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
			break;
		case GameManager.GameState.VEHICLESELECTIONMENU:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			break;
		case GameManager.GameState.LEVELSELECTIONMENU:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
			break;
		case GameManager.GameState.LOADING:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
            // Moving to LOADING is what starts the Gameplay scene load.
            StartCoroutine(LoadScene(0.2f));
			break;
		}
	}
	/// <summary>
	/// Changes the state.
	/// </summary>
	/// <param name="state">State.</param>
	public void ChangeState(GameManager.GameState state)
	{
				SingeltonBase<GameManager>.Instance.ChangeState(state);
	}
	/// <summary>
	/// Opens the store.
	/// </summary>
	public  void OpenStore()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
		Instantiate(Resources.Load("Menus/StoreMenu"));
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Open");
	}

	/// <summary>
	/// Does nothing unless the purchase succeeded. After the state-specific update it shows the
	/// LevelThankyou popup, but only if one is not already open.
	/// </summary>
	public void PurchaseProductResult(string package, bool result)
	{
		if(result)
		{
			switch (SingeltonBase<GameManager>.Instance.GetCurrentGameState())
			{
			case GameManager.GameState.STORE:
				;
				break;
			case GameManager.GameState.VEHICLESELECTIONMENU:
				Debug.Log("enter in purchase vehic");
				break;
			case GameManager.GameState.EPISODEMENU:
				Debug.Log("enter in purchase episdoe");
				break;
			case GameManager.GameState.GAMEPLAY:
				
				break;
			case GameManager.GameState.PLAYERSELECTIONMENU:
				// Refreshes the buy panel, button states and coin total on the open player
				// selection menu so the purchase shows up at once.
				PlayerChoiceHandler playerChoiceHandler = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerChoiceHandler>();
				playerChoiceHandler.buyController.setBuyPanel();
				playerChoiceHandler.buyController.setButtonsStatus();
				playerChoiceHandler.buyController.setTotalCoins();
				break;
			}
			if(!GameObject.FindGameObjectWithTag("LevelThankyou"))
			{
				Instantiate(Resources.Load("uGUIMenus/LevelThankyou"));
			}
			Debug.Log("enter in purchase thank you called.");
		}
	}


	

	public IEnumerator LoadScene(float waitTime)
	{
        // Set before the load starts so Escape is ignored from now on.
        loadingCalled = true;
		// Episodes 1 to 3 each start an asynchronous load of the Gameplay scene.
		switch (UserPrefs.currentEpisode)
		{
		case 1:
				async = Application.LoadLevelAsync("Gameplay");	
			break;
		case 2:
				async = Application.LoadLevelAsync("Gameplay");	
			break;
            case 3:
                async = Application.LoadLevelAsync("Gameplay");
                break;
    }
       
        // Yielding on the AsyncOperation resumes the coroutine only when the load is done, so the
        // state becomes GAMEPLAY only after the scene is ready.
        yield return async;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
	}
	
	public void DisplayAdFailPanel()
	{
		Instantiate(Resources.Load("uGUIMenus/NoMoreAds"));
	}

	public void DisplaySuccessfullyPurchased()
	{
		Instantiate(Resources.Load("uGUIMenus/Sucessfully Unlocked"));
	}

	public void DisplayCoinAdded()
	{
		Instantiate(Resources.Load("uGUIMenus/CoinAddedPopup"));
	}

	/// <summary>
	/// Runs in a fixed order: an open LevelThankyou, NoMoreAds or Popup object is closed first, and
	/// only if none of them is found does the current game state decide what Back does.
	/// </summary>
	public void BackButtonHandling()
	{
		GameObject destroyObject = GameObject.FindWithTag("LevelThankyou");
		if(destroyObject != null)
			Destroy(destroyObject);
		else if(GameObject.FindWithTag("NoMoreAds"))
		{
			Destroy(GameObject.FindWithTag("NoMoreAds"));
		}
		else if(GameObject.FindWithTag("Popup"))
		{
			Destroy(GameObject.FindWithTag("Popup"));
		}
		else
		switch(SingeltonBase<GameManager>.Instance.GetCurrentGameState())
		{
		case GameManager.GameState.LOADING:
			break;
		case GameManager.GameState.LEVELSETTINGS:
			destroyObject = GameObject.FindWithTag("LevelSettings");
			if(destroyObject != null)
				Destroy(destroyObject);
			// Returns to the state that was active before the settings panel opened.
			SingeltonBase<GameManager>.Instance.ChangeState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			break;
		case GameManager.GameState.OUTOFCOINS:
			destroyObject = GameObject.FindWithTag("LevelOutOfCoins");
			if( destroyObject != null )
			{
				Destroy( destroyObject );
                // The sound call and the return to the previous state both happen only when the
                // out-of-coins panel was found.
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				SingeltonBase<GameManager>.Instance.ChangeState( SingeltonBase<GameManager>.Instance.GetPreviousGameState() );
			}
			break;
		case GameManager.GameState.PLAYERSELECTIONMENU:
			if(GameObject.FindWithTag("NoMoreAds"))
			{
				Destroy(GameObject.FindWithTag("NoMoreAds"));
			}
			else
			{
				// The menu swap is delayed by the fade time so it happens while the fade effect
				// covers the screen.
				Invoke("SwitchPreviousMenuInvoke",Variables.fadding_time);
				SingletonForScripts<FaddingMenu>.Instance.FadeInOutEffect();
			}
			break;
		case GameManager.GameState.EPISODEMENU:
			SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
			break;
		case GameManager.GameState.LEVELSELECTIONMENU:
			Invoke("SwitchPreviousMenuInvoke",Variables.fadding_time);
			SingletonForScripts<FaddingMenu>.Instance.FadeInOutEffect();
			break;
		case GameManager.GameState.MAINMENU:
			// Back on the main menu quits the application.
			Application.Quit();
			break;
		case GameManager.GameState.REWARDMENU:
			Destroy(GameObject.FindWithTag("RewardMenu"));
			Application.Quit();
			break;
		case GameManager.GameState.STORE:
			Destroy(GameObject.FindWithTag("StoreMenu"));
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			// After going back to the state the store was opened from, StartMenu rebuilds that
			// state's menu.
			SingeltonBase<MenuManager>.Instance.StartMenu();
			break;
		case GameManager.GameState.GAMEPLAY:
			// In gameplay, Back only switches the state to PAUSEMENU.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
			break;
		case GameManager.GameState.PAUSEMENU:
			if( GameObject.FindWithTag("LevelExit"))
				GameObject.FindWithTag("LevelExit").GetComponentInChildren<LevelExitListener>().OnResumeClick();
			break;
		case GameManager.GameState.THANKYOU:
			Destroy(GameObject.FindWithTag("LevelThankyou"));
			SingeltonBase<GameManager>.Instance.ChangeState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			break;
		case GameManager.GameState.EPISODEUNLOCK:
			Destroy(GameObject.FindWithTag("LevelUnlockEpisode"));
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			break;
		case GameManager.GameState.RATEUS:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			break;
		case GameManager.GameState.LOCKEDLEVELUNLOCK:
			Destroy(GameObject.FindWithTag("LockedLevelScriptCoinVideo"));
			// Frees assets that the destroyed panel no longer uses.
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			break;
		}
	}
	/// <summary>
	/// A parameterless wrapper so Invoke can call SwitchPreviousMenu by name after a delay.
	/// </summary>
	void SwitchPreviousMenuInvoke()
	{
		SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
	}
}
