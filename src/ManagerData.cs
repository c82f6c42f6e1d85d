using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs so that it outlives a restart.
/// </summary>
public static class ManagerData
{
    public static int souls
    {
        get { return PlayerPrefs.GetInt("Souls"); }
        set { PlayerPrefs.SetInt("Souls", value); }
    }

    /// <summary>
    /// The id of the entry the souls go to; -1 while no goal is saved, or once everything is
    /// unlocked.
    /// </summary>
    public static int goalItemID
    {
        get { return PlayerPrefs.GetInt("Goal Item ID", -1); }
        set { PlayerPrefs.SetInt("Goal Item ID", value); }
    }
}
