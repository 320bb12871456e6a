/*
 * Runs the level selection screen for the current episode. The unlocked count for that episode
 * sets four things: which level buttons can be clicked, where the glow marker sits, and how far
 * the scrolling container is shifted. Start loads UserPrefs before any of these values are read.
 * Clicking an unlocked level fades out and then switches menus. Clicking the first locked level
 * goes to the coin-based unlock state instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionMenuListener : MonoBehaviour
{

    public Button[] levelButtons;
    public GameObject levelsContainer;

    public Text coins;
    public Image glowImage;
    Camera ParticlesCamera;
    Transform levelsContainerStartingPos;

    void Start()
    {
        // Must run before setLevelButtons, which reads the episode, unlock and coin values from
        // UserPrefs.
        UserPrefs.Load();
        setLevelButtons();
    }

    public void setLevelButtons()
    {
        checkLevelStatus();

        // Buttons are zero-based, so with 4 levels unlocked the glow goes 50 units left of
        // levelButtons[3], the last unlocked one. This expects at least one unlocked level.
        glowImage.transform.position = levelButtons[UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] - 1].transform.position - new Vector3(50, 0);
        setCurrentLevelScreen();
    }

    void setCurrentLevelScreen()
    {

        RectTransform rt = levelsContainer.GetComponent<RectTransform>();
        // Picks the container's horizontal offset from the unlocked count. For example, 12 matches
        // the >= 10 branch and scrolls to -1287, while 5 falls through to 0. Counts of 19 and
        // above share -2326.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= 22)
        {
            rt.anchoredPosition = new Vector3(-2326, rt.localPosition.y, rt.localPosition.z);
        }
        else if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= 19)
        {
            rt.anchoredPosition = new Vector3(-2326, rt.localPosition.y, rt.localPosition.z);
        }
        else if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= 15)
        {
            rt.anchoredPosition = new Vector3(-1865, rt.localPosition.y, rt.localPosition.z);
        }
        else if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= 10)
        {
            rt.anchoredPosition = new Vector3(-1287, rt.localPosition.y, rt.localPosition.z);
        }
        else if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= 6)
        {
            rt.anchoredPosition = new Vector3(-601, rt.localPosition.y, rt.localPosition.z);
        }
        else
        {
            rt.anchoredPosition = new Vector3(0, rt.localPosition.y, rt.localPosition.z);
        }
    }

    public void onLevelBtnClick(int levelNumber)
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

        // levelNumber is a zero-based button index, which is why the analytics event adds one.
        UserPrefs.currentLevel = levelNumber;
        glowImage.transform.position = levelButtons[UserPrefs.currentLevel].transform.position - new Vector3(50, 0);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelSelectionMenu::Level" + (UserPrefs.currentLevel + 1));

        // Indices below the unlocked count are playable. The index equal to the count is the next
        // locked level and starts the unlock flow. Any higher index only moves the glow and logs.
        if (UserPrefs.currentLevel < UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
        {
            Invoke("SwitchNextMenuInvoke", Variables.fadding_time * 2);
            SingletonForScripts<FaddingMenu>.Instance.FadeInOutEffect();
        }
        else if (levelNumber == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
        {
            UnlockCurrentLevel();
        }
    }

    public void onBackBtnClick()
    {
        // The back path waits one fade duration, half the delay used when opening a level.
        Invoke("SwitchPreviousMenuInvoke", Variables.fadding_time);
        SingletonForScripts<FaddingMenu>.Instance.FadeInOutEffect();
    }

    public void onStoreBtnClick()
    {

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Levels:CoinsStore");
        // The level selection menu is removed from the scene before the STORE state is entered.
        Destroy(GameObject.FindGameObjectWithTag("LevelSelectionMenu"));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);

    }

    void checkLevelStatus()
    {
        updateCoins();
        //LevelList
        for (int i = 0; i < UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]; i++)
        {
            levelButtons[i].interactable = true;
            levelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        // The remaining buttons, up to Constants.LevelTargetPoints.Length, show their first child,
        // and only the one at the unlocked count stays clickable. With 3 unlocked, button 3 is
        // clickable and buttons 4 onward are disabled.
        for (int i = UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]; i < Constants.LevelTargetPoints.Length; i++)
        {
            if (i == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
            {
                levelButtons[i].interactable = true;
            }
            else
            {
                levelButtons[i].interactable = false;
            }
            levelButtons[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    void UnlockAllLevel()
    {
        // At least 499 coins opens the unlock-all state; fewer shows the out-of-coins state.
        if (UserPrefs.totalCoins >= 499)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKALLLEVELS);
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCOINS);
        }
    }
    void UnlockCurrentLevel()
    {
        // Unlocking a single level needs 50 coins or more; with fewer, the out-of-coins state is
        // shown.
        if (UserPrefs.totalCoins >= 50)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOCKEDLEVELUNLOCK);
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCOINS);
        }
    }
    void updateCoins()
    {
        coins.text = UserPrefs.totalCoins.ToString();
    }
    void SwitchNextMenuInvoke()
    {
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
    }
    void SwitchPreviousMenuInvoke()
    {
        SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
    }
}
