/*
 * Manages popup sub-menus driven by GameManager states. SwitchMenu first tears down the popup of
 * GameManager's previous state. It then creates the popup for the new state from the uGUIMenus
 * prefabs in Resources, or asks AdsManager for an ad at level end or failure. Teardown finds
 * popups by tag, so each prefab root must carry the tag that DestoryPreviousMenu searches for.
 * States with no case create or remove nothing.
 */
using UnityEngine;

public class SubMenuManager : SingeltonBase<SubMenuManager>
{
    private void Start()
    {

    }

    public void SwitchMenu(GameManager.GameState currentGameState)
    {
        // Removal runs before creation. In the reverse order, re-entering the same state could let
        // FindWithTag pick up and destroy the popup that was just made.
        DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());

        switch (currentGameState)
        {
            case GameManager.GameState.LEVELCOMPLETE:
                // Level complete and level fail instantiate no popup here; they only hand over to
                // AdsManager.
                SingeltonBase<AdsManager>.Instance.ShowLevelEndOrCategoryAd();
                break;

            case GameManager.GameState.LEVELFAIL:
                SingeltonBase<AdsManager>.Instance.ShowLevelEndOrCategoryAdOnFail();
                break;


            // Crash, skip and out-of-coins popups are each removed later through a tag with the
            // same name as their prefab.
            case GameManager.GameState.CRASHED:
                Instantiate(Resources.Load("uGUIMenus/LevelCrash"));
                break;


            case GameManager.GameState.LEVELSKIP:
                Instantiate(Resources.Load("uGUIMenus/LevelSkip"));
                break;
			
			 case GameManager.GameState.OUTOFCOINS:
                Instantiate(Resources.Load("uGUIMenus/LevelOutOfCoins"));
                break;
            // TIMEOVER maps to the LevelOutOfFuel prefab, and its removal looks for the
            // LevelOutOfFuel tag.
            case GameManager.GameState.TIMEOVER:
                Instantiate(Resources.Load("uGUIMenus/LevelOutOfFuel"));
                break;

            case GameManager.GameState.RATEUS:
                // The rate-us prompt is skipped once UserPrefs.isRatesUS is set.
                if (!UserPrefs.isRatesUS)
                    Instantiate(Resources.Load("uGUIMenus/RateUsConfirmation"));

                break;

            case GameManager.GameState.LEVELSETTINGS:
               Instantiate(Resources.Load("uGUIMenus/LevelSettings"));
                break;
            case GameManager.GameState.PAUSEMENU:
                Instantiate(Resources.Load("uGUIMenus/PauseMenu"));
                break;
             
             case GameManager.GameState.THANKYOU:
                Instantiate(Resources.Load("uGUIMenus/LevelThankyou"));
                break;
             case GameManager.GameState.EPISODEUNLOCK:
                Instantiate(Resources.Load("uGUIMenus/LevelUnlockEpisode"));
                break;
             case GameManager.GameState.STORE:
                // Coming from the thank-you popup, no store menu is instantiated, but the
                // Store:Open event is still logged.
                if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.THANKYOU)
                    Instantiate(Resources.Load("uGUIMenus/StoreMenu"));
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Open");
                break;

             // GAMEPLAY and BUYMOREHINTS are accepted but create nothing.
             case GameManager.GameState.GAMEPLAY:
                 break;
             case GameManager.GameState.UNLOCKALLLEVELS:
                    Instantiate(Resources.Load("uGUIMenus/UnlockAllLevels"));
                    break;

             case GameManager.GameState.LOCKEDLEVELUNLOCK:
                 Instantiate(Resources.Load("uGUIMenus/LockedLevelSkipCoinVideo"));
                    break;



             // The PAUSED state creates the ParkingAchieved popup, which has no matching removal
             // case below.
             case GameManager.GameState.PAUSED:
                    Instantiate(Resources.Load("uGUIMenus/ParkingAchieved"));
            
                 break;
             case GameManager.GameState.BUYMOREHINTS:
                 break;
        }
    }

    /// <summary>
    /// Each case destroys the popup created for that state when its tag is found, and skips null
    /// lookups.
    /// </summary>
    public void DestoryPreviousMenu(GameManager.GameState previousGameState)
    {
        switch (previousGameState)
        {
            // No removal is done for LEVELCOMPLETE, RATEUS or LOCKEDLEVELUNLOCK.
            case GameManager.GameState.LEVELCOMPLETE:
                break;

            case GameManager.GameState.CRASHED:

                GameObject carCrash = GameObject.FindWithTag("LevelCrash");
                if (carCrash != null)
                {
                    GameObject.Destroy(carCrash);
                }
                break;

            case GameManager.GameState.LEVELSKIP:

                GameObject levelSkip = GameObject.FindWithTag("LevelSkip");
                if (levelSkip != null)
                {
                    GameObject.Destroy(levelSkip);
                }
                break;
           
             case GameManager.GameState.OUTOFCOINS:

                GameObject levelOutOfCoins = GameObject.FindWithTag("LevelOutOfCoins");
                if (levelOutOfCoins != null)
                {
                    GameObject.Destroy(levelOutOfCoins);
                }
                break;

            case GameManager.GameState.TIMEOVER:

                GameObject levelMessage = GameObject.FindWithTag("LevelOutOfFuel");
                if (levelMessage != null)
                {
                    GameObject.Destroy(levelMessage);
                }
                break;

            case GameManager.GameState.RATEUS:


                break;

            case GameManager.GameState.LEVELSETTINGS:

                GameObject levelSetting = GameObject.FindWithTag("LevelSettings");
                if (levelSetting != null)
                {
                    GameObject.Destroy(levelSetting);
                }
                break;

            case GameManager.GameState.PAUSEMENU:

                // The pause popup is found by the LevelExit tag rather than a PauseMenu tag, so
                // the PauseMenu prefab's root must be tagged LevelExit.
                GameObject levelPause = GameObject.FindWithTag("LevelExit");
                if (levelPause != null)
                {
                    GameObject.Destroy(levelPause);
                }
                break;


            case GameManager.GameState.THANKYOU:

                GameObject levelThankyou = GameObject.FindWithTag("LevelThankyou");
                if (levelThankyou != null)
                {
                    GameObject.Destroy(levelThankyou);
                }
                break;


            case GameManager.GameState.EPISODEUNLOCK:

                GameObject levelUnlockEpisode = GameObject.FindWithTag("LevelUnlockEpisode");
                if (levelUnlockEpisode != null)
                {
                    GameObject.Destroy(levelUnlockEpisode);
                }
                break;
            case GameManager.GameState.STORE:

                GameObject storeMenu = GameObject.FindWithTag("StoreMenu");
                if (storeMenu != null)
                {
                    GameObject.Destroy(storeMenu);
                }
                break;

            case GameManager.GameState.UNLOCKALLLEVELS:

                GameObject unlockAllLevels = GameObject.FindWithTag("UnlockAllLevels");
                GameObject.Destroy(unlockAllLevels);

                break;
            case GameManager.GameState.LOCKEDLEVELUNLOCK:
                break;
        }
    }



    public void EnableBackground()
    { 
         GameObject background = GameObject.FindWithTag("SubMenuBackground");
    
    if(background != null )
    {
    }
}

}
