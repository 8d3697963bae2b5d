/*
 * Runs the program's entry point with the console captured. The test then checks that the printed
 * story covers menus, a countdown, two races, pausing, results, an ad request, the next level and
 * touch and brake input.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void TheExamplePlaysMenusTwoRacesAndResultsAndEnds()
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            // The console is restored even if the entry point throws, so later output is not lost.
            Console.SetOut(console);
        }
        foreach (var seen in new[] { "level 1 loaded", "countdown Go", "LAP   2/2   POS   2/4", "minimap: map at (10, 100)",
                     "paused, time scale 0", "You         :   00:12:50", "ad: interstitial requested", "Next, level 2 loaded",
                     "touch on the right half: throttle 1.00, steering 0.90", "brake pressed: throttle -0.50, steering 0.00, brake lights True/True" })
            Assert.Contains(seen, output.ToString());
    }
}
