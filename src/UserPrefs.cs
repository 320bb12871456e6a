/*
 * A static copy of the player's saved settings and progress, stored in PlayerPrefs under integer
 * keys. Load replaces the fields with the saved values or their defaults, and Save writes them all
 * back and flushes. Booleans are stored as 1 and 0. The array keys are the field name plus the
 * element index.
 */
using UnityEngine;

public static class UserPrefs
{
    public static bool isSound = true;
    public static bool isMusic = true;
    public static bool isTutorialFinished;
    public static bool isRatesUS;
    /// <summary>
    /// Neither loaded nor saved, so it keeps this initial value.
    /// </summary>
    public static bool isAmazonBuild = false;
    public static int currentLevel;
    public static int currentEpisode = 1;
    public static int playerID;
    public static bool[] playerUnlockArray = { true, false, false };
    public static int totalCoins;
    /// <summary>
    /// One open-level count per episode, indexed by episode minus one; a new player starts with one
    /// level open in each.
    /// </summary>
    public static int[] unlockLevelsArrays = { 1, 1, 1 };

    public static void Load()
    {
        // Defaults apply only to keys never saved, so sound and music start on.
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        isMusic = PlayerPrefs.GetInt("isMusic", 1) == 1;
        isTutorialFinished = PlayerPrefs.GetInt("isTutorialFinished", 0) == 1;
        isRatesUS = PlayerPrefs.GetInt("isRatesUS", 0) == 1;
        currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
        currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
        playerID = PlayerPrefs.GetInt("playerID", 0);
        totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
        for (int i = 0; i < playerUnlockArray.Length; i++)
            playerUnlockArray[i] = PlayerPrefs.GetInt("playerUnlockArray" + i, i == 0 ? 1 : 0) == 1;
        for (int i = 0; i < unlockLevelsArrays.Length; i++)
            unlockLevelsArrays[i] = PlayerPrefs.GetInt("unlockLevelsArrays" + i, 1);
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetInt("isTutorialFinished", isTutorialFinished ? 1 : 0);
        PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("currentEpisode", currentEpisode);
        PlayerPrefs.SetInt("playerID", playerID);
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        for (int i = 0; i < playerUnlockArray.Length; i++)
            PlayerPrefs.SetInt("playerUnlockArray" + i, playerUnlockArray[i] ? 1 : 0);
        for (int i = 0; i < unlockLevelsArrays.Length; i++)
            PlayerPrefs.SetInt("unlockLevelsArrays" + i, unlockLevelsArrays[i]);
        // Flushes to storage; the SetInt calls above only update the in-memory values.
        PlayerPrefs.Save();
    }
}
