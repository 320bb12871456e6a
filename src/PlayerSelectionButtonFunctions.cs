/*
 * Button handlers for a selection screen. Play and Back each play a click sound, start the fade,
 * and then switch to the next or previous menu one fade duration later. Back first removes any
 * object tagged LockedLevelScriptCoinVideo.
 */
using UnityEngine;

public class PlayerSelectionButtonFunctions : MonoBehaviour {

    public void Play()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingletonForScripts<FaddingMenu>.Instance.FadeInOutEffect();
        Invoke("SwitchNextMenuInvoke", Variables.fadding_time);
    }

    public void Back()
    {
        if (GameObject.FindWithTag("LockedLevelScriptCoinVideo"))
            Destroy(GameObject.FindWithTag("LockedLevelScriptCoinVideo"));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingletonForScripts<FaddingMenu>.Instance.FadeInOutEffect();
        Invoke("SwitchPreviousMenuInvoke", Variables.fadding_time);
    }

    void SwitchNextMenuInvoke()
    {
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
    }

    void SwitchPreviousMenuInvoke()
    {
        SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
    }
    
    public void WatchVideoAd()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        // The reward type is stored before the rewarded video is requested, which marks this video
        // as a free-coins reward.
        Variables.videoAdRewardType = Variables.VideoAdReward.FREE_COINS;
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();

    }
}
