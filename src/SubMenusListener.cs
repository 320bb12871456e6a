/*
 * Handles sub-menu button clicks by the clicked object's name. Close goes back a menu. Sound and
 * music toggle their setting, save it, and mute or unmute the matching sources. Unlock spends
 * coins for one more open level. Home, retry and next load scenes. Unknown names do nothing.
 */
using UnityEngine;

public class SubMenusListener
{
    public void myOnClick(GameObject button)
    {
        switch (button.name)
        {
            case "btn_Close":
                SingeltonBase<MenuManager>.Instance.BackButtonHandling();
                break;
            case "btn_Sound":
                UserPrefs.isSound = !UserPrefs.isSound;
                UserPrefs.Save();
                if (UserPrefs.isSound)
                    SingeltonBase<SoundManager>.Instance.UnMuteSound();
                else
                    SingeltonBase<SoundManager>.Instance.MuteSound();
                break;
            case "btn_Music":
                UserPrefs.isMusic = !UserPrefs.isMusic;
                UserPrefs.Save();
                if (UserPrefs.isMusic)
                    SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                else
                    SingeltonBase<SoundManager>.Instance.MuteMusic();
                break;
            case "btn_UnlockLevel":
                // Costs 50 coins, and with fewer nothing happens; 120 coins leaves 70 and raises
                // the current episode's open level count by one.
                if (UserPrefs.totalCoins >= 50)
                {
                    UserPrefs.totalCoins -= 50;
                    UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
                    UserPrefs.Save();
                    SingeltonBase<MenuManager>.Instance.BackButtonHandling();
                    // Redraws the level buttons so the newly opened level shows at once.
                    Object.FindObjectOfType<LevelSelectionMenuListener>().setLevelButtons();
                }
                break;
            case "btn_Home":
                LoadScene("Menu");
                break;
            case "btn_Retry":
                LoadScene("Gameplay");
                break;
            case "btn_Next":
                // Never goes past the last level: with 24 entries, next from level 23 replays
                // level 23.
                if (UserPrefs.currentLevel < Constants.LevelTargetPoints.Length - 1)
                    UserPrefs.currentLevel++;
                LoadScene("Gameplay");
                break;
        }
    }

    /// <summary>
    /// Game time and horn alerts are restored before loading, because a pause screen may have
    /// stopped them and the new scene would otherwise start frozen.
    /// </summary>
    void LoadScene(string sceneName)
    {
        Time.timeScale = 1f;
        HornAlert.gamePaused = false;
        Application.LoadLevel(sceneName);
    }
}
