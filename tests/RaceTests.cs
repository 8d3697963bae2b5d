/*
 * Tests for the race itself: the countdown, the timer label, live ranking, finishing with the
 * results list, and the minimap. Time advances through Frames, by default 0.25 seconds a frame.
 * Cars cross checkpoints through Scenes.Pass. The tests read the shared Constants values, the
 * UILabel texts and what the engine recorded as drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
    [Fact]
    public void CountdownShowsFourShrinkingDigitsOneASecondThenStartsTheRace()
    {
        var digits = new[] { "Digit3", "Digit2", "Digit1", "DigitGo" };
        Load(1);
        foreach (var digit in digits)
        {
            // After Load's single frame, each digit is checked on the next frame and then four
            // more frames pass, five frames per digit.
            Frames(1);
            Assert.Equal(new[] { digit }, digits.Where(d => GameObject.Find(d) != null));
            // A scale below 100 by 200 shows that the digit has begun to shrink.
            Assert.True(GameObject.Find(digit).transform.localScale.x < 100 && GameObject.Find(digit).transform.localScale.y < 200);
            Assert.False(Constants.raceStatus);
            Frames(4);
        }
        Assert.Null(GameObject.Find("CountDown"));
        Assert.True(Constants.raceStatus);
        // Load's frame plus four rounds of five frames make 21 frames of 0.25 s, which gives 5.25.
        Assert.Equal(5.25f, Constants.startTime);
    }

    [Fact]
    public void TimerShowsTheRaceTimeCutToHundredthsAndHoldsWhilePaused()
    {
        Load(1);
        StartRace();
        // A single 75.75-second frame gives 1 minute, 15 seconds and 75 hundredths.
        Frames(1, 75.75f);
        Assert.Equal("01:15:75", Text("TimerLabel"));
        // With the pause flag set, four more frames must leave the label unchanged.
        Constants.isGamePause = true;
        Frames(4);
        Assert.Equal("01:15:75", Text("TimerLabel"));
    }

    [Fact]
    public void PlayerIsRankedByLapThenCheckpointThenDistanceToTheNext()
    {
        Load(1);
        StartRace();
        // The player has passed checkpoints 1 to 3, Car02 1 to 4, Car03 1 to 2 and Car04 1 to 3.
        foreach (var (car, last) in new[] { ("PlayerCar", 3), ("Car02", 4), ("Car03", 2), ("Car04", 3) })
            for (int i = 1; i <= last; i++)
                Scenes.Pass(car, i);
        // Car04 and the player both head for checkpoint 4, so distance decides between them. From
        // checkpoint 2, Car04 stays behind the player, and the player ranks second after Car02.
        GameObject.Find("Car04").transform.position = GameObject.Find("/check/2").transform.position;
        Frames(1);
        Assert.Equal(("LAP   1/2", "POS   2/4"), (Text("LapLabel"), Text("PositionLabel")));
        // At checkpoint 4, Car04 is nearer its next checkpoint than the player and moves ahead, so
        // the player drops to third.
        GameObject.Find("Car04").transform.position = GameObject.Find("/check/4").transform.position;
        Frames(1);
        Assert.Equal("POS   3/4", Text("PositionLabel"));

        // Checkpoint 1 again after four triggers is no lap; after a whole lap it is.
        Scenes.Pass("PlayerCar", 1);
        Frames(1);
        Assert.Equal("LAP   1/2", Text("LapLabel"));
        // This finishes a full lap, and the lap count outranks every car's checkpoints, so the
        // player leads.
        for (int i = 2; i <= Scenes.Checkpoints; i++)
            Scenes.Pass("PlayerCar", i);
        Scenes.Pass("PlayerCar", 1);
        Frames(1);
        Assert.Equal(("LAP   2/2", "POS   1/4"), (Text("LapLabel"), Text("PositionLabel")));
    }

    [Fact]
    public void FinishListsEveryCarAndShowsTheResultsThenTheNextRaceRanksAndEndsToo()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Load(1);
        for (int race = 1; race <= 2; race++)
        {
            StartRace();
            // The race timer is at 60.5 s when Car02 finishes, which is recorded as 01:00:50.
            Frames(1, 60.5f);
            Race("Car02");
            Frames(1, 15);
            // Only the finished car is listed so far, and no unlock is granted yet.
            Assert.Equal(("David      :   01:00:50\n", "POS   4/4", false), (Constants.positionList, Text("PositionLabel"), Constants.unlockLevelStatus));
            Race("PlayerCar");
            Frames(1);
            // Finishing second, behind Car02, sets the unlock flag.
            Assert.True(Constants.unlockLevelStatus);
            Frames(7);
            // The race keeps running for eight frames after the player finishes and stops on the
            // ninth.
            Assert.True(Constants.raceStatus);
            Frames(1);
            Assert.False(Constants.raceStatus);
            Frames(1);
            // The results also list the cars that never crossed the finish line.
            Assert.Equal("David      :   01:00:50\nYou         :   01:15:50\nJhon        :   01:19:75\nMorkel    :   01:21:75\n",
                Tagged("LevelCompleteMenu").GetComponent<ShowPositions>().positionList.text);
            // The second pass through the loop checks that a restarted race ranks and ends like
            // the first.
            Click("RestartButton");
            Frames(1);
        }
    }

    [Fact]
    public void ThirdPlaceUnlocksNothingAndTheResultsHideNext()
    {
        Load(1);
        StartRace();
        Race("Car02");
        Race("Car03");
        Race("PlayerCar");
        Frames(12);
        Assert.False(Constants.unlockLevelStatus);
        Assert.NotNull(GameObject.Find("RestartButton"));
        Assert.Null(GameObject.Find("NextButton"));
    }

    [Fact]
    public void MapDrawsTheMapAndAPointerForEachCarOnlyWhileShown()
    {
        Load(1);
        // The player is moved to a known spot so that its pointer position can be checked.
        GameObject.Find("PlayerCar").transform.position = new Vector3(0, 0, 455.7f);
        Frames(1);
        var drawn = Engine.drawn.Where(d => d.what is Texture).ToList();
        Assert.Equal(new[] { "map", "PlayerCar pointer", "Car02 pointer", "Car03 pointer", "Car04 pointer" }, drawn.Select(d => ((Texture)d.what).name));
        // The map is drawn first, at 10, 100 and 256 pixels square; each car's pointer follows it.
        Assert.Equal((10f, 100f, 256f, 256f), (drawn[0].rect.x, drawn[0].rect.y, drawn[0].rect.width, drawn[0].rect.height));
        Assert.Equal((11.42f, 88.5f), ((float)System.Math.Round(drawn[1].rect.x, 2), drawn[1].rect.y));
        Assert.Equal((3.21f, 338.54f), ((float)System.Math.Round(drawn[2].rect.x, 2), (float)System.Math.Round(drawn[2].rect.y, 2)));
        // With the map hidden, no texture is drawn at all.
        Constants.showMap = false;
        Frames(1);
        Assert.DoesNotContain(Engine.drawn, d => d.what is Texture);
    }
}
