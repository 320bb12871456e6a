/*
 * Drives the menus end to end through the GameTest helpers. It clicks buttons by name, sends
 * Escape and steps frames, then checks tagged menu objects, the GameManager state, and the Log and
 * Sounds lists the host records. Settings reach the next start only when UserPrefs.Save runs
 * before Restart; SaveAndRestart bundles those steps. Each test begins on the main menu and walks
 * forward through player selection, level selection and gameplay, with side trips into settings,
 * the store, the social links and the popups. Because many tests share the small navigation
 * helpers at the top, renaming a button breaks many tests at once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Click, Escape, Frames, Restart, Tagged, Find, Get, Host, State and Sound are used unqualified,
/// so they come from GameTest or its base types.
/// </summary>
public class MenuTests : GameTest
{
    void ToPlayerSelection() { Click("btn_PlayMM"); }
    /// <summary>
    /// This only reaches level selection while the selected monster is unlocked, as
    /// PlayGoesOnOnlyWithAnUnlockedMonster checks, so it relies on the default playerID.
    /// </summary>
    void ToLevelSelection() { ToPlayerSelection(); Click("btn_Play"); }
    /// <summary>
    /// Without the Save the restart would reload the last saved values, as
    /// SettingsAndProgressLastFromOneStartToTheNext shows for an unsaved coin change.
    /// </summary>
    void SaveAndRestart(System.Action change) { change(); UserPrefs.Save(); Restart(); }

    [Fact]
    public void StartShowsTheMainMenuWithItsMusicAndTheSavedSettings()
    {
        // A fresh start must show the main menu, be in MAINMENU, have played the menu music and
        // have the background source unmuted.
        Assert.NotNull(Tagged("MainMenu"));
        Assert.Equal(GameManager.GameState.MAINMENU, State);
        Assert.Contains("music_Menu", Host.Sounds);
        Assert.False(Sound.BackgroundSoundSource.mute);

        // With music saved as off, the restart mutes only the background source; the effects
        // source stays on because isSound was not changed.
        SaveAndRestart(() => UserPrefs.isMusic = false);
        Assert.True(Sound.BackgroundSoundSource.mute);
        Assert.False(Sound.effectsSoundSource.mute);
    }

    [Fact]
    public void PlayGoesToThePlayerSelection()
    {
        // Ten frames after the click the main menu is still there, and thirty more replace it with
        // player selection, so the switch is delayed rather than immediate.
        Click("btn_PlayMM", 10);
        Assert.NotNull(Tagged("MainMenu"));
        Frames(30);
        Assert.Null(Tagged("MainMenu"));
        Assert.NotNull(Tagged("PlayerSelectionMenu"));
        Assert.Equal(GameManager.GameState.PLAYERSELECTIONMENU, State);
        Assert.Contains("Design event: MainMenu:Play", Host.Log);
        // Player selection also has to disable the AudioSource under the Carpool object.
        Assert.False(GameObject.Find("Carpool").GetComponentInChildren<AudioSource>().enabled);
    }

    [Fact]
    public void SettingsFlipSaveAndMuteAndClose()
    {
        // Sound and Music each toggle their own flag, and the matching source mutes at once. Close
        // removes the panel and leaves the state at MAINMENU.
        Click("btn_Settings", 1);
        Assert.NotNull(Tagged("LevelSettings"));
        Click("btn_Sound", 1);
        Click("btn_Music", 1);
        Assert.True(Sound.effectsSoundSource.mute);
        Assert.True(Sound.BackgroundSoundSource.mute);
        Click("btn_Close", 1);
        Assert.Null(Tagged("LevelSettings"));
        Assert.Equal(GameManager.GameState.MAINMENU, State);

        // A second press on Sound turns effects back on, and Escape closes the panel the same way
        // Close does.
        Click("btn_Settings", 1);
        Click("btn_Sound", 1);
        Assert.False(Sound.effectsSoundSource.mute);
        Escape(1);
        Assert.Null(Tagged("LevelSettings"));

        // No Save is called here, yet after the restart the flags read sound on and music off, so
        // each toggle stores its own flag.
        Restart();
        Assert.True(UserPrefs.isSound);
        Assert.False(UserPrefs.isMusic);
    }

    [Fact]
    public void FacebookAndTwitterOpenTheirPages()
    {
        // Each social button logs its design event, opens its page through OpenURL and plays one
        // click sound, which makes two clicks in total.
        Click("btn_Facebook", 1);
        Click("btn_Twitter", 1);
        Assert.Contains("Design event: MainMenu:Facebook", Host.Log);
        Assert.Contains("Design event: MainMenu:Twitter", Host.Log);
        Assert.Contains("OpenURL https://www.facebook.com/ExampleGameStudio/", Host.Log);
        Assert.Contains("OpenURL https://twitter.com/ExampleGameStudio", Host.Log);
        Assert.Equal(2, Host.Sounds.Count(s => s == "sfx_BUTTONCLICKSOUND"));
    }

    [Fact]
    public void MoreGamesPopupClosesWithEscapeAndTheButtonCanBeHidden()
    {
        Click("btn_MoreGames", 1);
        Assert.NotNull(GameObject.Find("MoreGamesPopUp(Clone)"));
        Escape(1);
        Assert.Null(GameObject.Find("MoreGamesPopUp(Clone)"));
        Assert.Equal(GameManager.GameState.MAINMENU, State);

        // The DisableSignInButton event sent to btn_MoreGames removes only that button; Settings
        // remains.
        Host.SendEvent("btn_MoreGames", "DisableSignInButton");
        Assert.Null(Find("btn_MoreGames"));
        Assert.NotNull(Find("btn_Settings"));
    }

    [Fact]
    public void ShareMovesTheButtonsOutAndBack()
    {
        // Share toggles the social buttons out and back. From a Facebook start at y 50, one click
        // puts Facebook at y 100 and Twitter at y 200, and a second click returns Facebook to y
        // 50.
        var start = new Vector3(0, 50, 0);
        Find("btn_Facebook").transform.localPosition = start;
        Click("btn_Share", 1);
        Assert.Equal(new Vector3(0, 100, 0), Find("btn_Facebook").transform.localPosition);
        Assert.Equal(new Vector3(0, 200, 0), Find("btn_Twitter").transform.localPosition);
        Click("btn_Share", 1);
        Assert.Equal(start, Find("btn_Facebook").transform.localPosition);
    }

    [Fact]
    public void PlayerSelectionShowsCoinsLockAndStats()
    {
        // With 120 saved coins and the default monster, the coin label reads 120 and the lock
        // overlay is fully transparent.
        SaveAndRestart(() => UserPrefs.totalCoins = 120);
        ToPlayerSelection();
        Assert.Equal("120", Get<Text>("lbl_Coins").text);
        Assert.Equal(0f, Tagged("lock_SelectionMenu").GetComponent<CanvasGroup>().alpha);
        Assert.Equal("disable", Find("WolfHealthbar_10").GetComponent<Image>().sprite.name);

        // Monster 1 starts locked, so both the lock overlay and the Unlock button become fully
        // visible.
        SaveAndRestart(() => UserPrefs.playerID = 1);
        ToPlayerSelection();
        Assert.Equal(1f, Tagged("lock_SelectionMenu").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1f, Find("btn_Unlock").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void PlayGoesOnOnlyWithAnUnlockedMonster()
    {
        ToPlayerSelection();
        Click("btn_Play");
        Assert.NotNull(Tagged("LevelSelectionMenu"));
        Assert.Equal(GameManager.GameState.LEVELSELECTIONMENU, State);

        // With a locked monster, Play does nothing: player selection stays and the state does not
        // change.
        SaveAndRestart(() => UserPrefs.playerID = 1);
        ToPlayerSelection();
        Click("btn_Play");
        Assert.NotNull(Tagged("PlayerSelectionMenu"));
        Assert.Equal(GameManager.GameState.PLAYERSELECTIONMENU, State);

        SaveAndRestart(() => UserPrefs.playerID = 0);
        ToPlayerSelection();
        // Play can also be sent as an event to the menu object; level selection is checked 40
        // frames later.
        Host.SendEvent("PlayerSelectionMenu(Clone)", "Play");
        Frames(40);
        Assert.NotNull(Tagged("LevelSelectionMenu"));
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        ToPlayerSelection();
        Click("btn_Back");
        Assert.NotNull(Tagged("MainMenu"));
        Assert.Null(Tagged("PlayerSelectionMenu"));
        Assert.Equal(GameManager.GameState.MAINMENU, State);

        ToPlayerSelection();
        // A popup is instantiated from Resources over the menu, and the Back event must remove it,
        // which is checked by its LockedLevelScriptCoinVideo tag.
        Object.Instantiate(Resources.Load("uGUIMenus/LockedLevelSkipCoinVideo"));
        Host.SendEvent("PlayerSelectionMenu(Clone)", "Back");
        Frames(40);
        Assert.Null(Tagged("LockedLevelScriptCoinVideo"));
        Assert.NotNull(Tagged("MainMenu"));
    }

    [Fact]
    public void StoreOpensFromEachMenuAndEscapeReturns()
    {
        // The store replaces player selection, sets STORE and logs Store:Open. Escape brings back
        // the menu it replaced.
        ToPlayerSelection();
        Click("btn_Store", 1);
        Assert.NotNull(Tagged("StoreMenu"));
        Assert.Null(Tagged("PlayerSelectionMenu"));
        Assert.Equal(GameManager.GameState.STORE, State);
        Assert.Contains("Design event: Store:Open", Host.Log);
        Escape(1);
        Assert.Null(Tagged("StoreMenu"));
        Assert.NotNull(Tagged("PlayerSelectionMenu"));

        // The same holds from level selection: Escape restores that menu and its
        // LEVELSELECTIONMENU state.
        Click("btn_Play");
        Click("btn_Store", 1);
        Assert.Null(Tagged("LevelSelectionMenu"));
        Escape(1);
        Assert.NotNull(Tagged("LevelSelectionMenu"));
        Assert.Equal(GameManager.GameState.LEVELSELECTIONMENU, State);

        Restart();
        // Opened through MenuManager.OpenStore from the main menu, Escape returns to MAINMENU.
        // Across these three cases the store goes back to whichever menu opened it.
        SingeltonBase<MenuManager>.Instance.OpenStore();
        Frames(1);
        Assert.NotNull(Tagged("StoreMenu"));
        Escape(1);
        Assert.Equal(GameManager.GameState.MAINMENU, State);
    }

    [Fact]
    public void AVideoForCoinsFindsNoAdAndShowsTheNoMoreAdsPanel()
    {
        ToPlayerSelection();
        // No ad service is present, so asking for a coin video shows the NoMoreAds panel; Escape
        // closes it and leaves player selection in place.
        Click("btn_WatchVideo", 1);
        Assert.NotNull(Tagged("NoMoreAds"));
        Escape(1);
        Assert.Null(Tagged("NoMoreAds"));
        Assert.NotNull(Tagged("PlayerSelectionMenu"));
    }

    [Fact]
    public void LevelSelectionLocksAllButTheOpenLevelsAndTheNextOne()
    {
        // With seven levels unlocked and 30 coins, level 7 is open with its first child inactive,
        // level 8 is clickable but shows that child, and level 9 is neither interactable nor
        // clickable.
        SaveAndRestart(() => { UserPrefs.unlockLevelsArrays[0] = 7; UserPrefs.totalCoins = 30; });
        ToLevelSelection();
        Button level7 = Get<Button>("btn_Level7"), level8 = Get<Button>("btn_Level8"), level9 = Get<Button>("btn_Level9");
        Assert.True(level7.interactable);
        Assert.False(level7.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(level8.interactable);
        Assert.True(level8.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(level9.interactable);
        Assert.False(Host.Click("btn_Level9"));
        // The glow sits 50 units left of level 7, the highest open level, and the levels container
        // is scrolled to x -601.
        Assert.Equal(level7.transform.position.x - 50, Find("Glow").transform.position.x);
        Assert.Equal(-601f, Find("LevelsContainer").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Equal("30", Get<Text>("lbl_Coins").text);
    }

    [Fact]
    public void AnOpenLevelLoadsTheGameplay()
    {
        ToLevelSelection();
        // Fifty-one frames after the click the loading label ends in a percent sign, and ten more
        // frames load Gameplay. currentLevel is stored zero-based, so level 1 becomes 0.
        Click("btn_Level1", 51);
        Assert.Contains("Design event: LevelSelectionMenu::Level1", Host.Log);
        Assert.EndsWith("%", Get<Text>("lbl_Loading").text);
        Frames(10);
        Assert.Equal("Gameplay", Application.loadedLevelName);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Assert.Equal(0, UserPrefs.currentLevel);
        Assert.NotNull(Tagged("Player"));
    }

    [Fact]
    public void TheNextLockedLevelCostsFiftyCoins()
    {
        // Sixty coins buy level 2 for 50, leaving 10. The popup closes, level 2's first child
        // hides and level 3 becomes clickable. The unlock count of 2 and the 10 coins both survive
        // a restart.
        SaveAndRestart(() => UserPrefs.totalCoins = 60);
        ToLevelSelection();
        Click("btn_Level2", 1);
        Assert.Equal(GameManager.GameState.LOCKEDLEVELUNLOCK, State);
        Click("btn_UnlockLevel", 1);
        Assert.Null(Tagged("LockedLevelScriptCoinVideo"));
        Assert.Equal(10, UserPrefs.totalCoins);
        Assert.False(Find("btn_Level2").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Get<Button>("btn_Level3").interactable);
        Restart();
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(10, UserPrefs.totalCoins);

        ToLevelSelection();
        // Level 3 also costs 50 against the 10 coins left, so the out-of-coins panel replaces the
        // unlock popup and the state becomes OUTOFCOINS.
        Click("btn_Level3", 1);
        Assert.Null(Tagged("LockedLevelScriptCoinVideo"));
        Assert.NotNull(Tagged("LevelOutOfCoins"));
        Assert.Equal(GameManager.GameState.OUTOFCOINS, State);
    }

    [Fact]
    public void UnlockWithTooFewCoinsChangesNothing()
    {
        SaveAndRestart(() => UserPrefs.totalCoins = 60);
        ToLevelSelection();
        Click("btn_Level2", 1);
        // Coins are dropped to 49 after the popup opens, one below the price. Unlock must then
        // leave the coins, the unlocked count of 1 and the popup all unchanged.
        UserPrefs.totalCoins = 49;
        Click("btn_UnlockLevel", 1);
        Assert.Equal(49, UserPrefs.totalCoins);
        Assert.Equal(1, UserPrefs.unlockLevelsArrays[0]);
        Assert.NotNull(Tagged("LockedLevelScriptCoinVideo"));
    }

    [Fact]
    public void LevelSelectionBackReturnsToPlayerSelection()
    {
        ToLevelSelection();
        Click("btn_Back");
        Assert.NotNull(Tagged("PlayerSelectionMenu"));
        Assert.Null(Tagged("LevelSelectionMenu"));
        Assert.Equal(GameManager.GameState.PLAYERSELECTIONMENU, State);
    }

    [Fact]
    public void EscapeInTheMenus()
    {
        ToLevelSelection();
        // Clicking the locked level 2 opens a popup; Escape closes it and returns the state to
        // LEVELSELECTIONMENU.
        Click("btn_Level2", 1);
        Escape(1);
        Assert.Null(Tagged("LevelOutOfCoins"));
        Assert.Equal(GameManager.GameState.LEVELSELECTIONMENU, State);
        Restart();
        ToLevelSelection();
        // Escape steps back one menu at a time, from level selection to player selection to the
        // main menu. Only an Escape on the main menu logs Quit.
        Escape();
        Assert.NotNull(Tagged("PlayerSelectionMenu"));
        Escape();
        Assert.NotNull(Tagged("MainMenu"));
        Assert.DoesNotContain("Quit", Host.Log);
        Escape(1);
        Assert.Contains("Quit", Host.Log);
    }

    [Fact]
    public void PurchaseResultsAndPopups()
    {
        ToPlayerSelection();
        MenuManager menus = SingeltonBase<MenuManager>.Instance;
        // A failed purchase shows no thank-you popup. A successful one does, and it refreshes the
        // coin label from totalCoins, which is 500 here.
        menus.PurchaseProductResult("coins", false);
        Frames(1);
        Assert.Null(Tagged("LevelThankyou"));
        UserPrefs.totalCoins = 500;
        menus.PurchaseProductResult("coins", true);
        Frames(1);
        Assert.NotNull(Tagged("LevelThankyou"));
        Assert.Equal("500", Get<Text>("lbl_Coins").text);
        Escape();
        Assert.Null(Tagged("LevelThankyou"));
        Assert.NotNull(Tagged("PlayerSelectionMenu"));

        // Reloading replaces the current menu instead of stacking a copy, so exactly one
        // PlayerSelectionMenu remains and its label still reads 500.
        menus.ReloadCurrentMenu();
        Frames(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("PlayerSelectionMenu"));
        Assert.Equal("500", Get<Text>("lbl_Coins").text);

        // All three popups can be shown together, each as its own object.
        menus.DisplayAdFailPanel();
        menus.DisplaySuccessfullyPurchased();
        menus.DisplayCoinAdded();
        Assert.NotNull(Tagged("NoMoreAds"));
        Assert.NotNull(Find("Sucessfully Unlocked(Clone)"));
        Assert.NotNull(Find("CoinAddedPopup(Clone)"));
    }

    [Fact]
    public void SettingsAndProgressLastFromOneStartToTheNext()
    {
        // Values are saved, and then totalCoins is changed in memory only. The restart reloads 75,
        // and the later unsaved 99 is lost the same way.
        UserPrefs.isSound = false;
        UserPrefs.totalCoins = 75;
        UserPrefs.unlockLevelsArrays[0] = 5;
        UserPrefs.playerID = 2;
        UserPrefs.Save();
        UserPrefs.totalCoins = 0;
        Restart();
        Assert.False(UserPrefs.isSound);
        Assert.Equal(75, UserPrefs.totalCoins);
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(2, UserPrefs.playerID);

        UserPrefs.totalCoins = 99;
        Restart();
        Assert.Equal(75, UserPrefs.totalCoins);
    }

    [Fact]
    public void SoundsPlayByStateIndexAndKind()
    {
        GameManager game = SingeltonBase<GameManager>.Instance;
        // Sounds is cleared so the order asserted below starts here. The PUNCHSOUND state plays
        // one effect, NONE plays nothing, and index 3 plays sfx_Other3.
        Host.Sounds.Clear();
        game.ChangeState(GameManager.SoundState.PUNCHSOUND);
        game.ChangeState(GameManager.SoundState.NONE);
        Sound.playOtherSound(3);
        Sound.DeathSounds("female");
        Sound.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
        Assert.Equal(new[] { "sfx_PUNCHSOUND", "sfx_Other3" }, Host.Sounds.Take(2));
        // Only the prefix is checked because DeathSounds may pick among several female death
        // clips.
        Assert.StartsWith("sfx_FemaleDeath", Host.Sounds[2]);
        Assert.Equal("music_Gameplay", Sound.BackgroundSoundSource.clip.name);

        // While muted with isSound off, neither ChangeState nor playHumanSound records a sound.
        // After UnMuteSound a player sound plays even though isSound is still false.
        Sound.MuteSound();
        UserPrefs.isSound = false;
        Host.Sounds.Clear();
        game.ChangeState(GameManager.SoundState.PUNCHSOUND);
        Sound.playHumanSound(1);
        Assert.Empty(Host.Sounds);
        Sound.UnMuteSound();
        Sound.playPlayerSound(1);
        Assert.Equal(new[] { "sfx_Player1" }, Host.Sounds);
    }

    [Fact]
    public void SoundManagerNewPlaysMusicEffectsAndAmbience()
    {
        SoundManagerNew manager = SingletonForScripts<SoundManagerNew>.Instance;
        // The second sound manager starts the menu music on launch, then records music, ambience,
        // game and player sounds in call order.
        Assert.Contains("bgm_MainMenu", Host.Sounds);
        Host.Sounds.Clear();
        manager.SetStateBasedBGM(GameManager.SoundState.GAMEPLAYSOUND);
        manager.PlayEnvironmentSound(SoundManagerNew.EnvironmentSound.RAIN_MODE);
        manager.PlayGameSound(SoundManagerNew.GameSound.BUTTON_CLICK);
        manager.PlayPlayerSound(SoundManagerNew.PlayerSound.PLAYER_EAT);
        Assert.Equal(new[] { "bgm_Gameplay", "env_Rain", "sfx_ButtonClick", "sfx_PlayerEat" }, Host.Sounds);
        // After MuteAudio another click adds nothing, so the count stays at four.
        manager.MuteAudio();
        manager.PlayGameSound(SoundManagerNew.GameSound.BUTTON_CLICK);
        Assert.Equal(4, Host.Sounds.Count);

        // Reloading the Menu scene must leave a single SoundManagerNew.
        Host.LoadScene("Menu");
        Frames(1);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundManagerNew>());
    }

    [Fact]
    public void StartUpServicesPrintWhatTheyWouldDo()
    {
        // Start-up services only write to the log. One line appears at launch, and loading level 1
        // logs that no ad service was found.
        Assert.Contains(Host.Log, l => l.StartsWith("Tapstream"));
        ToLevelSelection();
        Click("btn_Level1", 120);
        Assert.Contains("AdsManager: no ad service, no ad loaded", Host.Log);
    }
}
