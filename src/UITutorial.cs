/// <summary>
/// Which tutorial hints are due; the tutorial panel shows a hint while its flag is up.
/// </summary>
public static class UITutorial
{
    public static bool hasCollectedSoul;
    public static bool hasUnlockedSomething;
    public static bool hasUnlockedEverything;
}
