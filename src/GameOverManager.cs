/*
 * Ends a level: it records the result, saves progress on completion, switches the game state and
 * spawns the matching result menu.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    public void LevelComplete()
    {
        Variables.isLevelComplete = true;
        int openLevels = UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1];
        // Unlocks one more level only when the finished level is the last open one and the count
        // stays below the table length; with 3 open, finishing level 2 gives 4.
        if (UserPrefs.currentLevel == openLevels - 1 && openLevels < Constants.LevelTargetPoints.Length)
            UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
        UserPrefs.Save();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELCOMPLETE);
        Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
    }

    public void LevelFail()
    {
        Variables.isLevelFail = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELFAIL);
        Instantiate(Resources.Load("uGUIMenus/LevelFail"));
    }
}
