/*
 * A singleton that tracks the current and previous game state. It hands each state change to the
 * sub-menu manager and each sound cue to the sound manager, if sound is on. Its Awake loads the
 * saved user settings into UserPrefs, replacing whatever those fields held before.
 */
using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState
    {
        MAINMENU,
        LEVELSELECTIONMENU,
        VEHICLESELECTIONMENU,
        STORE,
        EVOLVEMENU,
        FAMILYMENU,
        PLAYERSELECTIONMENU,
        EPISODEMENU,
        LOADING,
        LEVELSETTINGS,
        OUTOFCOINS,
        REWARDMENU,
        GAMEPLAY,
        PAUSEMENU,
        THANKYOU,
        EPISODEUNLOCK,
        RATEUS,
        LOCKEDLEVELUNLOCK,
        LEVELCOMPLETE,
        LEVELFAIL,
        CRASHED,
        LEVELSKIP,
        TIMEOVER,
        UNLOCKALLLEVELS,
        PAUSED,
        BUYMOREHINTS
    }

    /// <summary>
    /// The sound manager uses each value's number as its index into stateSounds, so the order here
    /// must match that array.
    /// </summary>
    public enum SoundState
    {
        NONE,
        BUTTONCLICKSOUND,
        MENUSOUND,
        GAMEPLAYSOUND,
        PUNCHSOUND,
        STOMPSOUND,
        THUNDERSOUND,
        PLAYERATTACKSOUND,
        PLAYEREATSOUND,
        LAUGH_SOUND,
        ALIENDEATH1,
        ALIENDEATH2
    }

    GameState currentGameState;
    GameState previousGameState;

    public override void Awake()
    {
        base.Awake();
        UserPrefs.Load();
    }

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public GameState GetPreviousGameState()
    {
        return previousGameState;
    }

    public void ChangeState(GameState state)
    {
        // Previous becomes whatever was current, even when the same state is set twice in a row.
        previousGameState = currentGameState;
        currentGameState = state;
        SingeltonBase<SubMenuManager>.Instance.SwitchMenu(state);
    }

    public void ChangeState(SoundState state)
    {
        // NONE plays nothing; any other cue plays only while the user's sound setting is on.
        if (UserPrefs.isSound && state != SoundState.NONE)
            SingeltonBase<SoundManager>.Instance.playStateSound(state);
    }

    public void ChangeState(SoundState sound, GameState state)
    {
        // The cue sound plays first, then the menu switches.
        ChangeState(sound);
        ChangeState(state);
    }
}
