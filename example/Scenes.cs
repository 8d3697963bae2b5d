using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the editor's part: builds scene 0 (the main menu) and scenes 1-4 (race levels) as the scripts expect
/// them, registers the prefabs they load, and sends the triggers the physics would send.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A lap counts only after more than 9 triggers, so with one trigger per checkpoint there must
    /// be at least 10.
    /// </summary>
    public const int Checkpoints = 10;

    public static void Register()
    {
        Engine.sceneBuilder = Build;
        Engine.AddAsset("Menu/MainMenu", Menu<MainMenuListener>("MainMenu", "PlayButton", "RateUsButton", "MoreAppsButton"));
        var selection = Menu<LevelSelectionListener>("LevelSelection", "1", "2", "3", "4", "BackButton");
        selection.AddComponent<LevelManager>().lockArray = Enumerable.Range(1, 4).Select(i => Child(selection, "Lock" + i)).ToArray();
        Engine.AddAsset("Menu/LevelSelection", selection);
        Engine.AddAsset("Menu/PauseMenu", Menu<SubMenuListener>("PauseMenu", "ResumeButton", "RestartButton", "MenuButton"));
        // Registered as Menu/RaceCompleteMenu, the path GameCompleted loads, but tagged
        // LevelCompleteMenu, the tag SubMenuListener destroys.
        var results = Menu<SubMenuListener>("LevelCompleteMenu", "NextButton", "RestartButton", "MenuButton");
        results.AddComponent<ShowPositions>().positionList = Child(results, "PositionList").AddComponent<UILabel>();
        Engine.AddAsset("Menu/RaceCompleteMenu", results);
        var waypoint = new GameObject("Waypoint");
        // CreateColliders loads this as its template, and CopyParameters reads the AIWaypoint on
        // each copy.
        waypoint.AddComponent<AIWaypoint>();
        Engine.AddAsset("Waypoint", waypoint);
    }

    static void Build(int level)
    {
        if (level == 0)
        {
            Menu<MainMenuListener>("MainMenu", "PlayButton", "RateUsButton", "MoreAppsButton");
            Menu<SubMenuListener>("RateUsMenu", "LikeButton", "DisLikeButton");
            return;
        }
        // PlayerCar must come first, because RaceManager ranks target[0] against the rest.
        var cars = new[] { "PlayerCar", "Car02", "Car03", "Car04" }.Select(name => new GameObject(name)).ToArray();
        foreach (var car in cars)
        {
            car.AddComponent<RaceManagerClient>();
            // RaceManagerClient reads AIDriverMotor on any car whose name contains 02, 03 or 04.
            if (car != cars[0]) car.AddComponent<AIDriverMotor>();
        }
        cars[0].tag = "Player";
        cars[0].AddComponent<InputControls>();
        // Tagged by side because InputControls.Start finds the lights by tag.
        foreach (var side in new[] { "LeftLight", "RightLight" })
            Child(cars[0], side, side).AddComponent<Light>().enabled = false;
        new GameObject("RaceManager") { tag = "RaceManager" }.AddComponent<RaceManager>().target = cars.Select(c => c.transform).ToArray();

        // The checkpoints lie on a ring that the minimap's formulas place on its texture.
        var check = new GameObject("check");
        for (int i = 1; i <= Checkpoints; i++)
        {
            // Named by number because RaceManagerClient parses the trigger's name and Pass looks
            // up /check/n.
            var point = Child(check, i.ToString());
            // Checkpoint 10 sits at angle 2π, at (200, 0, 380); checkpoint 5 sits at π, at (200,
            // 0, 80).
            double angle = 2 * Math.PI * i / Checkpoints;
            point.transform.position = new Vector3(200 + 150 * (float)Math.Sin(angle), 0, 230 + 150 * (float)Math.Cos(angle));
            point.AddComponent<BoxCollider>().isTrigger = true;
        }

        Label("PositionLabel");
        Label("LapLabel");
        new GameObject("Timer").AddComponent<Timer>().timerLabel = Label("TimerLabel").gameObject;
        var countDown = new GameObject("CountDown");
        countDown.AddComponent<CountDown>().imagesArray = new[] { "3", "2", "1", "Go" }.Select(digit =>
        {
            var image = Child(countDown, "Digit" + digit);
            // Program's countdown check treats a drop below 100 as the digit being shown.
            image.transform.localScale = new Vector3(100, 200, 1);
            return image;
        }).ToArray();

        var hud = Menu<HudMenuListener>("Hud", "PauseButton", "CameraButton");
        Child(hud, "BrakeButton").AddComponent<BrakeController>();
        var map = new GameObject("Map").AddComponent<Map>();
        map.mapTexture = new Texture { name = "map", width = 256, height = 256 };
        map.pointerTextures = cars.Select(c => new Texture { name = c.name + " pointer", width = 15, height = 15 }).ToArray();
        map.Cars = cars.Select(c => c.transform).ToArray();
        var views = new[] { new Vector3(0, 3, -6), new Vector3(0, 1.5f, 1) }.Select((at, i) =>
        {
            var view = Child(cars[0], "View" + i);
            view.transform.position = at;
            return view.transform;
        });
        // views is a lazy query, so the View children are created here, once; enumerating it again
        // would add more.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<CameraController>().views = views.ToArray();
        new GameObject("AdsManager") { tag = "AdsManager" }.AddComponent<AdsManager>();
        Waypoints(4, true);
        if (level == 1)
            Menu<SubMenuListener>("Info", "CloseButton");
    }

    /// <summary>
    /// A ColliderCheck folder of numbered waypoints, the second one a trigger, and CreateColliders set on it as
    /// a scene sets it before it wakes.
    /// </summary>
    public static CreateColliders Waypoints(int count, bool loop)
    {
        var folder = new GameObject("ColliderCheck");
        for (int i = 1; i <= count; i++)
        {
            var point = Child(folder, "Collider" + i, "Waypoint");
            point.transform.position = new Vector3(i * 10, 0, i * i);
            point.transform.localScale = new Vector3(i, 1, 1);
            var waypoint = point.AddComponent<AIWaypoint>();
            waypoint.speed = 10 * i;
            waypoint.useTrigger = i == 2;
        }
        var creator = new GameObject("Colliders");
        // The object stays inactive until the fields are set, so Init reads ColliderCheck and loop
        // on waking instead of the defaults.
        creator.SetActive(false);
        var colliders = creator.AddComponent<CreateColliders>();
        colliders.m_waypointFolder = "ColliderCheck";
        colliders.loop = loop;
        creator.SetActive(true);
        return colliders;
    }

    /// <summary>
    /// Puts the car on checkpoint n and sends it the trigger.
    /// </summary>
    public static void Pass(string car, int checkpoint)
    {
        var point = GameObject.Find("/check/" + checkpoint);
        GameObject.Find(car).transform.position = point.transform.position;
        GameObject.Find(car).SendMessage("OnTriggerEnter", point.GetComponent<BoxCollider>());
    }

    static GameObject Menu<T>(string tag, params string[] buttons) where T : Component, new()
    {
        // The tag equals the name because SubMenuListener finds menus by tag.
        var menu = new GameObject(tag) { tag = tag };
        foreach (var button in buttons)
            Child(menu, button).AddComponent<T>();
        return menu;
    }

    static UILabel Label(string tag) => new GameObject(tag) { tag = tag }.AddComponent<UILabel>();

    static GameObject Child(GameObject parent, string name, string tag = "Untagged")
    {
        var child = new GameObject(name) { tag = tag };
        child.transform.parent = parent.transform;
        return child;
    }
}
