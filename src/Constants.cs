/// <summary>
/// Shared attack kinds and a per-level table whose length also serves as the level count when
/// levels unlock or advance.
/// </summary>
public static class Constants
{
    public enum AttackType
    {
        KILL,
        HIT,
        Grab,
        STOMP
    }

    public static int[] LevelTargetPoints = { 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13, 14, 15 };
}
