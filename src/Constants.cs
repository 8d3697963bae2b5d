using System.Collections.Generic;

/// <summary>
/// The race state the scripts share, with the values a fresh game starts from.
/// </summary>
public class Constants
{
    public static bool isGamePause = false;
    public static bool raceStatus = false;
    public static bool isGameComplete = false;
    public static bool unlockLevelStatus = false;
    public static bool showMap = false;

    public static float startTime = 0;
    public static float currentTime = 0;

    // The results list shown by ShowPositions, a line a car, and the names of the cars that have finished.
    public static string positionList = "";
    public static List<string> playerResult = new List<string>();
}
