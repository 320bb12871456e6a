using UnityEngine;
using UnityEngine.UI;

// The "Menu" scene and the menu prefabs under uGUIMenus/, with what their listeners look up.
public static partial class Scenes
{
    public static void RegisterMenu()
    {
        Host.RegisterScene("Menu", MenuScene);
        Host.RegisterPrefab("Referrer", Referrer);
        Host.RegisterPrefab("uGUIMenus/MainMenu", MainMenu);
        Host.RegisterPrefab("uGUIMenus/PlayerSelectionMenu", PlayerSelectionMenu);
        Host.RegisterPrefab("uGUIMenus/LevelSelectionMenu", LevelSelectionMenu);
        Host.RegisterPrefab("uGUIMenus/Loading", Loading);
        Host.RegisterPrefab("uGUIMenus/StoreMenu", () => SubMenu("StoreMenu", "StoreMenu", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/LevelSettings", () => SubMenu("LevelSettings", "LevelSettings", "btn_Sound", "btn_Music", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/PauseMenu", PauseMenu);
        Host.RegisterPrefab("uGUIMenus/LevelComplete", () => SubMenu("LevelComplete", "LevelComplete", "btn_Next", "btn_Retry", "btn_Home"));
        Host.RegisterPrefab("uGUIMenus/LevelFail", () => SubMenu("LevelFail", "LevelFail", "btn_Retry", "btn_Home"));
        Host.RegisterPrefab("uGUIMenus/LockedLevelSkipCoinVideo", () => SubMenu("LockedLevelSkipCoinVideo", "LockedLevelScriptCoinVideo", "btn_UnlockLevel", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/LevelOutOfCoins", () => SubMenu("LevelOutOfCoins", "LevelOutOfCoins", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/NoMoreAds", () => SubMenu("NoMoreAds", "NoMoreAds", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/MoreGamesPopUp", () => SubMenu("MoreGamesPopUp", "Popup", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/LevelThankyou", () => SubMenu("LevelThankyou", "LevelThankyou", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/Sucessfully Unlocked", () => SubMenu("Sucessfully Unlocked", "Popup", "btn_Close"));
        Host.RegisterPrefab("uGUIMenus/CoinAddedPopup", () => SubMenu("CoinAddedPopup", "Popup", "btn_Close"));
    }

    static void MenuScene()
    {
        GameObject camera = Build.Obj("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Build.Add<MenuManager>(Build.Obj("MenuManager"), ("MenusArray", new[]
        {
            Host.Prefab("uGUIMenus/MainMenu"), Host.Prefab("uGUIMenus/PlayerSelectionMenu"),
            Host.Prefab("uGUIMenus/LevelSelectionMenu"), Host.Prefab("uGUIMenus/Loading")
        }));
        SoundManagerObject();
        SoundManagerNewObject();
        Referrer();
        Carpool("Carpool");
        Carpool("Carpool_Interactive");
        Build.Add<TapStreamManager>(Build.Obj("TapStreamManager"));
        Build.Add<SwitchScene>(Build.Obj("SwitchScene"));
    }

    // The SoundManager with blank clips: a clip for each SoundState and enough for every index that src/ plays.
    public static GameObject SoundManagerObject()
    {
        GameObject go = Build.Obj("SoundManager");
        Build.Add<SoundManager>(go,
            ("menuMusic", Build.Clip("music_Menu")),
            ("gameplayMusic", Build.Clip("music_Gameplay")),
            ("stateSounds", Clips("sfx_", System.Enum.GetNames(typeof(GameManager.SoundState)))),
            ("otherSounds", Clips("sfx_Other", 14)),
            ("breakableSounds", Clips("sfx_Breakable", 2)),
            ("humanSounds", Clips("sfx_Human", 2)),
            ("playerSounds", Clips("sfx_Player", 2)),
            ("maleDeathSounds", Clips("sfx_MaleDeath", 2)),
            ("femaleDeathSounds", Clips("sfx_FemaleDeath", 2)));
        return go;
    }

    static void SoundManagerNewObject()
    {
        GameObject go = Build.Obj("SoundManagerNew");
        Build.Add<SoundManagerNew>(go, ("sfxAudioSource", go.AddComponent<AudioSource>()), ("bgmAudioSource", go.AddComponent<AudioSource>()),
            ("envAudioSource", go.AddComponent<AudioSource>()), ("mainMenuMusic", Build.Clip("bgm_MainMenu")), ("gameplayMusic", Build.Clip("bgm_Gameplay")),
            ("NightMode", Build.Clip("env_Night")), ("RainMode", Build.Clip("env_Rain")), ("playerRun", Build.Clip("sfx_PlayerRun")),
            ("playerJump", Build.Clip("sfx_PlayerJump")), ("playerAttack", Build.Clip("sfx_PlayerAttack")), ("playerDeath", Build.Clip("sfx_PlayerDeath")),
            ("playerHit", Build.Clip("sfx_PlayerHit")), ("playerEat", Build.Clip("sfx_PlayerEat")), ("levelSuccess", Build.Clip("sfx_LevelSuccess")),
            ("levelFail", Build.Clip("sfx_LevelFail")), ("buttonClick", Build.Clip("sfx_ButtonClick")), ("collectible", Build.Clip("sfx_Collectible")),
            ("upgrade", Build.Clip("sfx_Upgrade")), ("isDualAudio", true));
    }

    static AudioClip[] Clips(string prefix, int count)
    {
        var names = new string[count];
        for (int i = 0; i < count; i++) names[i] = i.ToString();
        return Clips(prefix, names);
    }

    static AudioClip[] Clips(string prefix, string[] names)
    {
        return System.Array.ConvertAll(names, n => Build.Clip(prefix + n));
    }

    static GameObject Referrer()
    {
        GameObject go = Build.Obj("Referrer", null, "Referrer");
        Build.Add<ReferenceScript>(go, ("sprites", new[] { Build.Sprite("disable") }));
        return go;
    }

    static void Carpool(string name)
    {
        GameObject pool = Build.Obj(name);
        foreach (string sound in new[] { "sfx_CarBrake", "sfx_CarLock" })
            Build.Obj(sound, pool).AddComponent<AudioSource>().clip = Build.Clip(sound);
    }

    static GameObject MainMenu()
    {
        GameObject menu = Build.Obj("MainMenu", null, "MainMenu", true);
        MainMenuListener listener = menu.AddComponent<MainMenuListener>();
        foreach (string name in new[] { "btn_PlayMM", "btn_Settings", "btn_Facebook", "btn_Twitter" })
        {
            string buttonName = name;
            Build.Button(buttonName, menu, listener, l => l.BtnOnClick(buttonName));
        }
        Build.Button("btn_Share", menu, listener, l => l.ShareButton());
        Button moreGames = Build.Button("btn_MoreGames", menu, listener, l => l.BtnOnClick("btn_MoreGames"));
        moreGames.gameObject.AddComponent<MainMenuListener>();
        listener.facebookButton = ShareTween("btn_Facebook", menu, new Vector3(0, 100, 0));
        listener.twitterButton = ShareTween("btn_Twitter", menu, new Vector3(0, 200, 0));
        return menu;
    }

    static ITweenMagic ShareTween(string buttonName, GameObject menu, Vector3 end)
    {
        return Build.Add<ITweenMagic>(menu.transform.Find(buttonName).gameObject, ("endPosition", end));
    }

    static GameObject PlayerSelectionMenu()
    {
        GameObject menu = Build.Obj("PlayerSelectionMenu", null, "PlayerSelectionMenu", true);
        PlayerSelectionButtonFunctions functions = menu.AddComponent<PlayerSelectionButtonFunctions>();
        PlayerChoiceHandler choice = menu.AddComponent<PlayerChoiceHandler>();
        foreach (string name in new[] { "btn_Play", "btn_Back", "btn_Store", "btn_Unlock" })
        {
            Button button = Build.Button(name, menu);
            button.gameObject.AddComponent<Canvas>();
            PlayerSelectionListener listener = button.gameObject.AddComponent<PlayerSelectionListener>();
            button.onClick.AddCall(listener, l => ((PlayerSelectionListener)l).BtnOnClick());
            if (name == "btn_Play") choice.buyController = listener;
        }
        menu.transform.Find("btn_Unlock").gameObject.AddComponent<CanvasGroup>();
        Build.Button("btn_WatchVideo", menu, functions, f => f.WatchVideoAd());
        Build.Text("lbl_Coins", menu, "lbl_CoinsSelectionMenu");
        Build.Image("Lock", menu, "lock_SelectionMenu").gameObject.AddComponent<CanvasGroup>();
        Build.Text("lbl_WolfPrice", menu, "lbl_WolfPrice", "0");
        Build.Text("lbl_WolfName", menu, "WolfName", "Monster");
        Build.Text("lbl_WolfDescription", menu, "lbl_WolfDescription", "A city monster.");
        foreach (string bar in new[] { "Attack", "Health" })
        {
            GameObject panel = Build.Obj(bar + "BarPanel", menu, "Untagged", true);
            for (int i = 1; i <= 10; i++) Build.Image("Wolf" + bar + "bar_" + i, panel);
        }
        return menu;
    }

    static GameObject LevelSelectionMenu()
    {
        GameObject menu = Build.Obj("LevelSelectionMenu", null, "LevelSelectionMenu", true);
        LevelSelectionMenuListener listener = menu.AddComponent<LevelSelectionMenuListener>();
        GameObject container = Build.Obj("LevelsContainer", menu, "Untagged", true);
        listener.levelButtons = new Button[Constants.LevelTargetPoints.Length];
        for (int i = 0; i < listener.levelButtons.Length; i++)
        {
            int level = i;
            Button button = Build.Button("btn_Level" + (i + 1), container, listener, l => l.onLevelBtnClick(level));
            button.transform.localPosition = new Vector3(200 * i, 0, 0);
            Build.Image("Lock", button.gameObject);
            listener.levelButtons[i] = button;
        }
        listener.levelsContainer = container;
        listener.glowImage = Build.Image("Glow", container);
        listener.coins = Build.Text("lbl_Coins", menu);
        Build.Button("btn_Back", menu, listener, l => l.onBackBtnClick());
        Build.Button("btn_Store", menu, listener, l => l.onStoreBtnClick());
        return menu;
    }

    static GameObject Loading()
    {
        GameObject menu = Build.Obj("Loading", null, "Loading", true);
        Build.Add<LoadingScreen>(menu,
            ("loadingProgressBar", Build.Image("LoadingBar", menu, "Untagged", true)),
            ("loadingTextLabel", Build.Text("lbl_Loading", menu)));
        return menu;
    }

    static GameObject PauseMenu()
    {
        GameObject menu = SubMenu("PauseMenu", "LevelExit", "btn_Home", "btn_Retry");
        LevelExitListener listener = menu.AddComponent<LevelExitListener>();
        Build.Button("btn_Resume", menu, listener, l => l.OnResumeClick());
        return menu;
    }

    // A sub-menu whose buttons go, by their names, to SubMenusListener through OnClickHandlerScript.
    static GameObject SubMenu(string name, string tag, params string[] buttons)
    {
        GameObject menu = Build.Obj(name, null, tag, true);
        foreach (string buttonName in buttons)
        {
            Button button = Build.Button(buttonName, menu);
            OnClickHandlerScript handler = button.gameObject.AddComponent<OnClickHandlerScript>();
            button.onClick.AddCall(handler, h => ((OnClickHandlerScript)h).OnClick(((Component)h).gameObject));
        }
        return menu;
    }
}
