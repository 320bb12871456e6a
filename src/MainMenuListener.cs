/*
 * Handles the main menu buttons. Start applies the saved sound and music settings to SoundManager.
 * BtnOnClick dispatches on the button name passed in, logging an analytics event and playing a
 * click sound for most buttons. Play fades the screen, switches to the vehicle selection menu one
 * fade duration later, and then destroys this menu object. The share button slides a pair of
 * social buttons in and out with tweens.
 */
using UnityEngine;
using System.Linq;

using UnityEngine.SocialPlatforms;
using System;


public class MainMenuListener : MonoBehaviour
{
    private bool shareButtonToggle;

    public ITweenMagic facebookButton;
    public ITweenMagic twitterButton;

    void Start()
    {
        if (GameObject.FindWithTag("MainMenu"))
        {
        }

        AudioHandler();
    }

    public void ShareButton()
    {
        // The toggle starts false, so the first press plays the forward movement and the next
        // press reverses it.
        shareButtonToggle = !shareButtonToggle;

        if (shareButtonToggle)
        {
            facebookButton.PlayForwardUIMovement();
            twitterButton.PlayForwardUIMovement();
        }
        else
        {
            facebookButton.PlayReverseUIMovement();
            twitterButton.PlayReverseUIMovement();
        }
    }

    /// <summary>
    /// Names that match none of the branches are ignored.
    /// </summary>
    public void BtnOnClick(string name)
    {
        if (name.Equals("btn_PlayMM"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Play");
            SingletonForScripts<FaddingMenu>.Instance.FadeInOutEffect();
            Invoke("SwitchNextMenuInvoke", Variables.fadding_time);
            // Brake and lock sounds on the cars are switched off when leaving the main menu.
            CarSoundHandling(false);
        }

        else if (name.Equals("btn_Settings"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Settings");
            ShowSettingMenu();
        }

        else if (name.Equals("btn_Facebook"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mainmenu");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Facebook");
            ShowFacebook();
        }

        else if (name.Equals("btn_Twitter"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Twitter");
            ShowTwitter();
        }

        else if (name.Equals("btn_MoreGames"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:MoreGames");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            MoreGames();
        }
    }

    public void ShowFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
    }

    public void ShowTwitter()
    {
        Application.OpenURL("https://twitter.com/ExampleGameStudio");
    }
    public void ShowSettingMenu()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }
    public void MoreGames()
    {
        Instantiate(Resources.Load("uGUIMenus/MoreGamesPopUp"));
    }

    /// <summary>
    /// Hides the object only when this script sits on the object named btn_MoreGames; on any other
    /// object the call does nothing.
    /// </summary>
    public void DisableSignInButton()
    {

        if (gameObject.name.Equals("btn_MoreGames"))
        {

            gameObject.SetActive(false);
        }
    }
    void AudioHandler()
    {
        if (UserPrefs.isSound)
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        else
            SingeltonBase<SoundManager>.Instance.MuteSound();

        if (UserPrefs.isMusic)
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        else
            SingeltonBase<SoundManager>.Instance.MuteMusic();
    }

    /// <summary>
    /// The state change comes before the menu switch, and this menu is destroyed last, after the
    /// next menu has been requested.
    /// </summary>
    void SwitchNextMenuInvoke()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();

        Destroy(this.gameObject);
    }

    void CarSoundHandling(bool value)
    {
        // Toggles every AudioSource under Carpool and Carpool_Interactive whose name contains
        // sfx_CarBrake or sfx_CarLock. Both objects must exist, because GameObject.Find returns
        // null when they do not.
        foreach (AudioSource VAS in GameObject.Find("Carpool").GetComponentsInChildren<AudioSource>())
        {
            if (VAS.name.Contains("sfx_CarBrake"))
            {
                VAS.enabled = value;
            }
            if (VAS.name.Contains("sfx_CarLock"))
            {
                VAS.enabled = value;
            }
        }

        foreach (AudioSource IVAS in GameObject.Find("Carpool_Interactive").GetComponentsInChildren<AudioSource>())
        {
            if (IVAS.name.Contains("sfx_CarBrake"))
            {
                IVAS.enabled = value;
            }
            if (IVAS.name.Contains("sfx_CarLock"))
            {
                IVAS.enabled = value;
            }
        }
    }
}
