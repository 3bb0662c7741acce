using UnityEngine;

/// <summary>
/// Static timer and voting state kept across scene loads, since statics survive level changes.
/// </summary>
public static class TimerGlobal {

    /// <summary>
    /// The time since start up.
    /// </summary>
    public static float timeSinceStartUp;

    /// <summary>
    /// Whether the player has voted.
    /// </summary>
    public static bool voted;

	/// <summary>
	/// Whether it is time to vote.
	/// </summary>
	public static bool timeToVote;

    /// <summary>
    /// The timer handler.
    /// </summary>
    public static TimerHandler timerHandler;

    /// <summary>
    /// The next level to load.
    /// </summary>
    public static string nextLevelToLoad;

    /// <summary>
    /// The next level to load as a number.
    /// </summary>
    public static int nextLevelToLoadNumber;
    
}
