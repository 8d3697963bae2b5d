// The start. No Unity runs here, so this does the engine's part: it registers the scenes and prefabs, runs
// frames, and sends the clicks, key axes, touches and triggers, then prints what a player would see.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register();
Application.LoadLevelAsync(0);
Frames(1);
Show("main menu");
Click("LikeButton");
Show("rate-us answered");
Click("PlayButton");
Frames(1);
Show("Play");
Click("4");
Show("locked level 4 tried");
Click("1");
Frames(1);
Show("level " + Engine.loadedLevel + " loaded");
Click("CloseButton");
Show("info closed");
Countdown();
Console.WriteLine("colliders: " + Engine.drawn.First(d => d.what is string).what);

// The player drives by keys; Car02 runs a checkpoint ahead, Car03 one behind and Car04 three behind.
var rivals = new[] { ("Car02", 1), ("Car03", -1), ("Car04", -3) };
Engine.axes["Vertical"] = 1;
// Twenty-one steps: the player passes checkpoints 1 to 10 twice and then 1 again, the trigger that
// makes its lap count pass 2.
for (int step = 1; step <= 2 * Scenes.Checkpoints + 1; step++)
{
    // Steering cycles 0, 0.5, -0.5 from step 1.
    Engine.axes["Horizontal"] = (step % 3 - 1) * 0.5f;
    Frames(5);
    // Each rival's checkpoint number runs over the same 1 to 21 range, shifted by its lead; Car02
    // reaches 21 a step before the player, and Car03 and Car04 never do.
    foreach (var (car, lead) in rivals)
        if (step + lead >= 1 && step + lead <= 2 * Scenes.Checkpoints + 1)
            Scenes.Pass(car, (step + lead - 1) % Scenes.Checkpoints + 1);
    Scenes.Pass("PlayerCar", (step - 1) % Scenes.Checkpoints + 1);
    Frames(1);
    Console.WriteLine($"{Text("LapLabel")}   {Text("PositionLabel")}   {Text("TimerLabel")}   throttle {InputControls.forwardInput:0.00}, steering {InputControls.steeringInput:0.00}");
    if (step == 3)
        Console.WriteLine("minimap: " + string.Join(", ", Engine.drawn.Where(d => d.what is Texture).Select(d => $"{((Texture)d.what).name} at ({d.rect.x:0}, {d.rect.y:0})")));
    if (step == 5)
    {
        Click("PauseButton");
        Frames(10);
        Show($"paused, time scale {Time.timeScale}, timer {Text("TimerLabel")}");
        Click("ResumeButton");
        Show("resumed");
    }
    if (step == 8)
    {
        Click("CameraButton");
        var at = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        Console.WriteLine($"camera switched to ({at.x}, {at.y}, {at.z})");
    }
}
// Twenty-five frames of 0.1 outlast the 2 s Invoke before the results menu is loaded.
Frames(25);
Show("race over");
Console.WriteLine("results:\n" + GameObject.Find("PositionList").GetComponent<UILabel>().text);

// Set before the next level loads, since InputControls reads the platform only in Start; ShowAds
// also checks it when Next is clicked.
Application.platform = RuntimePlatform.Android;
Click("NextButton");
Frames(1);
Show("Next, level " + Engine.loadedLevel + " loaded");
Countdown();
// Three quarters across and half up lies inside rightRect.
Engine.touches.Add(new Touch { position = new Vector2(Screen.width * 0.75f, Screen.height * 0.5f) });
Frames(3);
Drive("touch on the right half");
Engine.touches[0] = new Touch { position = new Vector2(Screen.width * 0.25f, Screen.height * 0.5f) };
Frames(6);
Drive("touch on the left half");
Engine.touches.Clear();
Frames(1);
Drive("let go");
GameObject.Find("BrakeButton").SendMessage("OnPress", true);
Frames(3);
Drive("brake pressed");
GameObject.Find("BrakeButton").SendMessage("OnPress", false);
Frames(1);
Drive("brake released");

static void Frames(int count)
{
    for (int i = 0; i < count; i++)
        Engine.Frame(0.1f);
}

static void Click(string button) => GameObject.Find(button).SendMessage("OnClick");

static string Text(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<UILabel>().text;

static void Show(string what)
{
    var menus = new[] { "MainMenu", "RateUsMenu", "LevelSelection", "Loading", "Info", "PauseMenu", "LevelCompleteMenu" };
    Console.WriteLine($"{what}; shown: {string.Join(", ", menus.Where(m => GameObject.Find(m) != null).DefaultIfEmpty("no menu"))}");
}

static void Countdown()
{
    string shown = null;
    // Capped at 100 frames so the loop ends even if the race never starts.
    for (int i = 0; i < 100 && !Constants.raceStatus; i++)
    {
        var digit = new[] { "3", "2", "1", "Go" }.Select(d => GameObject.Find("Digit" + d)).FirstOrDefault(d => d != null);
        // Digits are built at 100 x 200, so a digit is printed only once its scale has dropped
        // below that, and each digit only once.
        if (digit != null && digit.name != shown && digit.transform.localScale.x < 100)
            Console.WriteLine($"countdown {(shown = digit.name).Substring(5)}, scale {digit.transform.localScale.x} x {digit.transform.localScale.y}");
        Frames(1);
    }
    Console.WriteLine("race started: " + Constants.raceStatus);
}

static void Drive(string what) =>
    Console.WriteLine($"{what}: throttle {InputControls.forwardInput:0.00}, steering {InputControls.steeringInput:0.00}, brake lights {GameObject.Find("LeftLight").GetComponent<Light>().enabled}/{GameObject.Find("RightLight").GetComponent<Light>().enabled}");
