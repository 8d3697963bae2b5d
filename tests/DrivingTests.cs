using UnityEngine;
using Xunit;

public class DrivingTests : SceneTest
{
    [Fact]
    public void KeyboardAxesBecomeThrottleAndSteeringAndStartResetsTheBrake()
    {
        InputControls.brakeInput = 1;
        InputControls.gearInput = 3;
        InputControls.brakePress = true;
        Engine.axes["Vertical"] = 0.8f;
        Engine.axes["Horizontal"] = -0.3f;
        Load(1);
        Assert.Equal((0.8f, -0.3f), (InputControls.forwardInput, InputControls.steeringInput));
        Assert.Equal((0f, 1f, false), (InputControls.brakeInput, InputControls.gearInput, InputControls.brakePress));
    }

    [Fact]
    public void TouchesSteerTowardTheirHalfAndLettingGoRecentres()
    {
        Application.platform = RuntimePlatform.Android;
        Load(1);
        Assert.Equal(0.75f, InputControls.forwardInput);
        Touch(600, 240, 2);
        Assert.Equal(1f, InputControls.forwardInput);
        Assert.Equal(1f, InputControls.steeringInput);
        Touch(200, 240, 1);
        Assert.Equal(0.25f, InputControls.steeringInput);
        Touch(600, 400, 1);
        Assert.Equal(0f, InputControls.steeringInput);
        Touch(600, 240, 1);
        Engine.touches.Clear();
        Frames(1);
        Assert.Equal(0f, InputControls.steeringInput);
    }

    [Fact]
    public void BrakeButtonSlowsTheCarAndLightsBothBrakeLights()
    {
        Application.platform = RuntimePlatform.Android;
        Load(1);
        Frames(1);
        GameObject.Find("BrakeButton").SendMessage("OnPress", true);
        Frames(1);
        Assert.Equal((-0.25f, true, true), (InputControls.forwardInput, Lit("LeftLight"), Lit("RightLight")));
        GameObject.Find("BrakeButton").SendMessage("OnPress", false);
        Frames(1);
        Assert.Equal((0.5f, false, false), (InputControls.forwardInput, Lit("LeftLight"), Lit("RightLight")));
    }

    static void Touch(float x, float y, int frames)
    {
        Engine.touches.Clear();
        Engine.touches.Add(new Touch { position = new Vector2(x, y) });
        Frames(frames);
    }

    static bool Lit(string tag) => Tagged(tag).GetComponent<Light>().enabled;
}
