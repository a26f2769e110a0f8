/*
 * Checks the car selection screen: the stored start flag and coins, the turning of the shown car,
 * cycling through cars, the prices at which they unlock, leaving for the menu or the highway, and
 * body colours kept across runs. Tests reach the screen through Run.Selection with a chosen coin
 * count, click buttons by style or object name, and read the printed screen, stored preferences
 * and the scene's active objects. The last test starts a second Run on the first one's preference
 * file, so a stored choice is read back as at a new launch.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectionTests
{
    /// <summary>
    /// GameObject.Find only finds active objects, so this lists which of Levels.Cars are shown.
    /// </summary>
    private static string[] ActiveCars() => Levels.Cars.Where(c => GameObject.Find(c) != null).ToArray();

    [Fact]
    public void FirstOpeningStoresTheStartAndLaterOnesShowTheStoredCoins()
    {
        Run run = new Run();
        // Fresh preferences make this the first opening; GetInt's default of -1 below shows the
        // coins key was really written as 0.
        string shown = run.Do("frames 1;click PlayBtnStyle;frames 2;screen");
        Assert.Equal(("false", 0), (PlayerPrefs.GetString(GameControl.FIRST_START_KEY), PlayerPrefs.GetInt(GameControl.COINS_KEY, -1)));
        Assert.Contains("label \"FerrariEnzo\"", shown);
        Assert.Contains("label \"Top Speed 260 km/h\"", shown);
        Assert.Contains("label \"0\"", shown);
        // Ten frames turn the shown car by 5 degrees about its vertical axis, compared to three
        // decimal places.
        float turned = Run.Car.eulerAngles.y;
        run.Do("frames 10");
        Assert.Equal(turned + 5, Run.Car.eulerAngles.y, 3);
        PlayerPrefs.SetInt(GameControl.COINS_KEY, 1234);
        // Opened again with another car chosen, the screen names that car and its lock.
        shown = run.Do("click NextBtnStyle;frames 1;click BackBtnStyle;frames 2;click PlayBtnStyle;frames 2;screen");
        Assert.Contains("label \"1234\"", shown);
        Assert.Contains("label \"Murcilago\"", shown);
        Assert.Contains("label \"Get 1500 Coins to unlock this Car\"", shown);
    }

    [Fact]
    public void PrevAndNextCycleTheCarsAndLockThoseNotPaidFor()
    {
        Run run = Run.Selection(0);
        // Next steps from FerrariEnzo to Murcilago, RoadStream and back; Prev runs the other way,
        // so both loops end on FerrariEnzo again.
        foreach (var (button, order) in new[] { ("NextBtnStyle", new[] { "Murcilago", "RoadStream", "FerrariEnzo" }),
            ("PrevBtnStyle", new[] { "RoadStream", "Murcilago", "FerrariEnzo" }) })
            foreach (string car in order)
            {
                string shown = run.Do("click " + button + ";frames 2;screen");
                Assert.Equal(new[] { car }, ActiveCars());
                Assert.Contains("label \"" + car + "\"", shown);
                // With no coins only FerrariEnzo is unlocked: every other car shows the lock
                // texture and no Start button.
                Assert.Equal(car != "FerrariEnzo", shown.Contains("texture Locked"));
                Assert.Equal(car == "FerrariEnzo", shown.Contains("button StartBtnStyle"));
            }
    }

    /// <summary>
    /// Each price is tried one coin below and exactly at it: Murcilago, one step on with Next,
    /// costs 1500, and RoadStream, one step back with Prev, costs 3000; the label shows either the
    /// price or the top speed.
    /// </summary>
    [Theory]
    [InlineData("NextBtnStyle", 1499, "Get 1500 Coins to unlock this Car")]
    [InlineData("NextBtnStyle", 1500, "Top Speed 280 km/h")]
    [InlineData("PrevBtnStyle", 2999, "Get 3000 Coins to unlock this Car")]
    [InlineData("PrevBtnStyle", 3000, "Top Speed 300 km/h")]
    public void ACarUnlocksAtExactlyItsPrice(string button, int coins, string status)
    {
        string shown = Run.Selection(coins).Do("click " + button + ";frames 2;screen");
        Assert.Contains("label \"" + status + "\"", shown);
        Assert.Equal(status.StartsWith("Get"), shown.Contains("texture Locked"));
        Assert.Equal(!status.StartsWith("Get"), shown.Contains("button StartBtnStyle"));
    }

    [Fact]
    public void BackLoadsTheMenuAndStartLoadsTheHighwayWithTheChosenCar()
    {
        Run run = Run.Selection(1500);
        // Back prints level 0, the menu's level.
        Assert.EndsWith("level 0\n", run.Do("click BackBtnStyle;frames 1"));
        run.Do("frames 1;click PlayBtnStyle;frames 2;click NextBtnStyle;frames 1;click StartBtnStyle;frames 1");
        // The Loading label is drawn in the same frame as the Start click.
        Assert.Contains(Host.LastFrame, d => d.text == "Loading...");
        Assert.EndsWith("level 2\n", run.Output);
        run.Do("frames 2");
        Assert.Equal(new[] { "Murcilago" }, ActiveCars());
        // The highway takes its speeds from the chosen car: Murcilago's normal speed 150 and top
        // speed 200.
        Assert.Equal((150f, 200f), (GameControl.GetInstance().NormalSpeed, GameControl.GetInstance().TopSpeed));
    }

    [Fact]
    public void ColoursRecolourTheBodiesAndTheChosenCarKeepsItsOwn()
    {
        Run run = Run.Selection(3000);
        GameObject[] bodies = Run.Script<ColorSelections>("SelectionMenu").body;
        // Each colour button stores its number under SelectedColor (red 1, blue 2, yellow 3) and
        // paints every body listed on the selection script.
        foreach (var (button, stored, colour) in new[] { ("BlueBtn", 2, Color.blue), ("YellowBtn", 3, Color.yellow), ("RedBtn", 1, Color.red) })
        {
            run.Do("click " + button + ";frames 1");
            Assert.Equal(stored, PlayerPrefs.GetInt("SelectedColor"));
            Assert.All(bodies, body => Assert.Equal(colour, body.renderer.material.color));
        }
        // RoadStream with a colour other than blue still gets its colour and its speed limits.
        run.Do("click PrevBtnStyle;frames 1;click StartBtnStyle;frames 2");
        Assert.Equal(Color.red, Run.Car.Find("Body").gameObject.renderer.material.color);
        Assert.Equal((180f, 220f), (GameControl.GetInstance().NormalSpeed, GameControl.GetInstance().TopSpeed));
        // The end of the input closes the run; the next start reads the choice back.
        new Run(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")).Do("frames 1;click PlayBtnStyle;frames 2;click StartBtnStyle;frames 2");
        Assert.Equal(Color.red, Run.Car.Find("Body").gameObject.renderer.material.color);
    }
}
