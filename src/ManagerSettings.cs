/// <summary>
/// The game's settings, read by the other scripts.
/// </summary>
public static class ManagerSettings
{
    public static bool isShakingEnabled = true;
    public static float noOwnerItemShootSelfKnockBackForce = 5f;
    public static float garbageLifetime = 2f;
    public static float minSoundsPitch = .9f;
    public static float maxSoundsPitch = 1.1f;
    public static float projectilesKnockback = 10f;

    // "English" shows the entries' names; "Russian" shows their localized names.
    public static string language = "English";
}
