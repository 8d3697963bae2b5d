using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene: the engine stand-in's statics, Constants and InputControls' shared
/// values go back to what a fresh game starts with, and the example's scenes and prefabs are registered again.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        Constants.isGamePause = Constants.raceStatus = Constants.isGameComplete = Constants.unlockLevelStatus = Constants.showMap = false;
        Constants.startTime = Constants.currentTime = 0;
        Constants.positionList = "";
        Constants.playerResult = new List<string>();
        InputControls.forwardInput = InputControls.steeringInput = 0;
        Scenes.Register();
    }

    protected static void Frames(int count, float seconds = 0.25f)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(seconds);
    }

    protected static void Load(int level)
    {
        Application.LoadLevelAsync(level);
        Frames(1);
    }

    /// <summary>
    /// Runs a loaded level's countdown: at four frames a second it sends StartRace on the twentieth frame.
    /// </summary>
    protected static void StartRace()
    {
        Frames(20);
        Assert.True(Constants.raceStatus);
    }

    /// <summary>
    /// Two laps from the start line: checkpoint 1, then 2 to 10 and 1 twice.
    /// </summary>
    protected static void Race(string car)
    {
        for (int i = 0; i <= 2 * Scenes.Checkpoints; i++)
            Scenes.Pass(car, i % Scenes.Checkpoints + 1);
    }

    protected static void Click(string button) => GameObject.Find(button).SendMessage("OnClick");

    protected static string Text(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<UILabel>().text;

    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
}
