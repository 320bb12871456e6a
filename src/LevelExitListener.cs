/*
 * Pauses game time and horn alerts when created; resume restores both, plays a click and returns
 * to gameplay.
 */
using UnityEngine;

public class LevelExitListener : MonoBehaviour
{
    void Awake()
    {
        Time.timeScale = 0f;
        HornAlert.gamePaused = true;
    }

    public void OnResumeClick()
    {
        Time.timeScale = 1f;
        HornAlert.gamePaused = false;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
    }
}
