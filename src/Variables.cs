/// <summary>
/// Static per-run game state shared across scripts: score, attack and level-end flags, fade
/// duration and the pending ad reward.
/// </summary>
public static class Variables
{
    public enum VideoAdReward
    {
        FREE_COINS
    }

    public static int points;
    public static int repetitionFire;
    public static bool isAttack;
    public static bool isLevelComplete;
    public static bool isLevelFail;
    public static float fadding_time = 0.5f;
    public static VideoAdReward videoAdRewardType;
}
