/*
 * xUnit checks of the highway level that work through Run, which steps the game by commands such
 * as "frames N", "touch Boost", "release", "click STYLE", "axis", "tilt", "screen" and "objects"
 * and returns the text printed meanwhile. Most tests start from Run.Highway(). They then read that
 * text, where drawn labels and textures carry screen coordinates and level loads show as "level
 * N", together with the static state on GameControl, PlayerPrefs and the cars. Time is counted in
 * frames, and the expected distances take 60 frames as one second of game time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HighwayTests
{
    /// <summary>
    /// Fourteen vehicles, a Car2AIScript and a TruckAIScript for each of the seven placements, are
    /// set up by hand under new Run() rather than on the highway. After 300 frames (five seconds)
    /// each must sit within 0.1 of its end lane's x and at z = 100 + 5 * speed, with speed under
    /// 120.
    /// </summary>
    [Fact]
    public void TrafficEndsInTheLaneItsPlacementNames()
    {
        Run run = new Run();
        float[] carLanes = { GameControl.CarPosLeft, GameControl.CarPosCenter, GameControl.CarPosRight };
        float[] truckLanes = { GameControl.TruckPosLeft, GameControl.TruckPosCenter, GameControl.TruckPosRight };
        // The seven placements of placeVehicles: direction, lane placed in, lane ended in.
        var placements = new (CarDirection, CarPosition, CarPosition)[] {
            (CarDirection.Normal, CarPosition.Center, CarPosition.Center), (CarDirection.Right, CarPosition.Center, CarPosition.Right),
            (CarDirection.Left, CarPosition.Center, CarPosition.Left), (CarDirection.Right, CarPosition.Left, CarPosition.Center),
            (CarDirection.Normal, CarPosition.Left, CarPosition.Left), (CarDirection.Left, CarPosition.Right, CarPosition.Center),
            (CarDirection.Normal, CarPosition.Right, CarPosition.Right) };
        var ends = new List<(Car1AIScript, float)>();
        foreach (var (direction, from, to) in placements)
            foreach (Car1AIScript vehicle in new Car1AIScript[] { Vehicle<Car2AIScript>(), Vehicle<TruckAIScript>() })
            {
                float[] lanes = vehicle is TruckAIScript ? truckLanes : carLanes;
                vehicle.gameObject.SetActive(false);
                // The lane arrays are indexed by the CarPosition value, so their Left, Center,
                // Right order has to match that enum's values.
                vehicle.transform.position = new Vector3(lanes[(int)from], 0, 100);
                vehicle.setPosition(direction, from);
                ends.Add((vehicle, lanes[(int)to]));
            }
        run.Do("frames 300");
        foreach (var (vehicle, lane) in ends)
        {
            Assert.Equal(lane, vehicle.transform.position.x, 0.1);
            Assert.Equal(100 + 5 * vehicle.speed, vehicle.transform.position.z, 1);
            Assert.True(vehicle.speed < 120);
        }
    }

    /// <summary>
    /// The object is created bare, and the stub's AddComponent wakes the script at once unless the
    /// host is loading.
    /// </summary>
    private static T Vehicle<T>() where T : Car1AIScript, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Each pass through the pyramid adds 10 coins, giving 10 and then 20. Thirty frames after the
    /// first pass, the HUD shows "10" where the coin label is drawn.
    /// </summary>
    [Fact]
    public void DrivingThroughThePyramidAddsItsCoinsOncePerPlacement()
    {
        Run run = Run.Highway();
        run.DriveThrough("Pyramid");
        Assert.Contains("label \"10\" 1036.8,10.8", run.Do("frames 30;screen"));
        Assert.Equal(10, GameControl.coins);
        run.DriveThrough("Pyramid");
        Assert.Equal(20, GameControl.coins);
    }

    [Fact]
    public void RestartClearsTheRunsData()
    {
        Run run = Run.Highway();
        run.DriveThrough("Pyramid");
        // The boost finger stays down, and the pause dialog gets 40 frames to appear before the
        // state below is forced.
        run.Do("touch Boost;frames 30;click PauseBtnStyle;frames 40");
        GameControl.life = 1;
        GameControl.NosCollected = true;
        GameControl.GetInstance().isCrashed = true;
        Assert.True(GameControl.score > 0 && GameControl.coins > 0 && GameControl.isBoosted);
        // A level load takes effect at the end of a frame, so one frame is stepped for "level 2"
        // to be printed before the reset values are checked.
        Assert.Contains("level 2", run.Do("release;click RestartBtnStyle;frames 1"));
        Assert.Equal((0, 0, 3, false, false, false), (GameControl.score, GameControl.coins, GameControl.life,
            GameControl.isBoosted, GameControl.NosCollected, GameControl.GetInstance().isCrashed));
        Assert.Equal(GameControl.GetInstance().NormalSpeed, GameControl.GetInstance().Speed);
    }

    /// <summary>
    /// After 120 frames the car runs at 120 to 125 in first gear. Ten frames of full Horizontal
    /// axis add one point each, 10 in all, and move it more than 2 to the right; a tilt of -0.5
    /// with the axis at 0 then moves it more than 2 to the left.
    /// </summary>
    [Fact]
    public void TheChosenCarSpeedsUpToItsLimitShiftsGearsSteersAndScores()
    {
        Run run = Run.Highway();
        Assert.Equal(new[] { "FerrariEnzo" }, Levels.Cars.Where(c => GameObject.Find(c) != null));
        run.Do("frames 120");
        PlayerCar_Script car = Run.Script<PlayerCar_Script>("FerrariEnzo");
        Assert.InRange(PlayerCar_Script.CurrentSpeed, 120, 125);
        Assert.Equal(1, car.CurrentGear);
        Assert.InRange(car.audio.pitch, 1.9f, 2f);
        (int score, float x) = (GameControl.score, Run.Car.position.x);
        run.Do("axis 1;frames 10");
        Assert.Equal(score + 10, GameControl.score);
        Assert.True(Run.Car.position.x > x + 2);
        x = Run.Car.position.x;
        run.Do("axis 0;tilt -0.5;frames 10");
        Assert.True(Run.Car.position.x < x - 2);
    }

    [Fact]
    public void LowPassHelpersSmoothTiltReadings()
    {
        Run run = Run.Highway();
        PlayerCar_Script car = Run.Script<PlayerCar_Script>("FerrariEnzo");
        run.Do("tilt 0.6");
        // The filter moves 1/300 of the way to the reading per call. From 0, the first call gives
        // 0.6 / 300 = 0.002, and the second gives 0.002 + (0.6 - 0.002) / 300 = 0.6 / 300 * (2 -
        // 1/300), about 0.003993.
        Assert.Equal(0.6f / 300, car.LowPassFilterAccelerometer().x, 5);
        Assert.Equal(0.6f / 300 * (2 - 1f / 300), car.LowPassFilterAccelerometer().x, 5);
        // With the flag false the result lies 0.8 of the way from zero to the reading; with it
        // true, the reading of 1 comes back whole.
        Assert.Equal(0.8f, car.lowPassFilter(new Vector3(1, 0, 0), Vector3.zero, 0.8f, false).x, 5);
        Assert.Equal(1f, car.lowPassFilter(new Vector3(1, 0, 0), Vector3.zero, 0.8f, true).x, 5);
    }

    [Fact]
    public void TrackSegmentsLeapfrogAheadOfTheCar()
    {
        Run run = Run.Highway();
        Transform[] tracks = { GameObject.Find("TrackDesert").transform, GameObject.Find("TrackSnow").transform, GameObject.Find("TrackGrass").transform };
        // The car is driven until it is 150 past z = 1278, or for at most 3000 frames. The desert
        // segment is then expected three lengths of 1278 ahead, at 3834, beyond snow at 1278 and
        // grass at 2556.
        for (int i = 0; i < 3000 && Run.Car.position.z < 1278 + 150; i++) run.Do("frames 1");
        Assert.Equal(new[] { 3834f, 1278f, 2556f }, tracks.Select(t => t.position.z));
    }

    [Fact]
    public void TrafficIsPlacedAheadInItsLanesAndDriven()
    {
        Run run = Run.Highway();
        GameObject vehicle = null;
        for (int i = 0; i < 3000 && vehicle == null; i++)
        {
            run.Do("frames 1");
            // Instantiate names only the copied root "(Clone)", and the test takes the first such
            // object as the placed vehicle.
            vehicle = Host.Objects.FirstOrDefault(o => o.name.EndsWith("(Clone)"));
        }
        float[] lanes = { GameControl.CarPosLeft, GameControl.CarPosCenter, GameControl.CarPosRight,
            GameControl.TruckPosLeft, GameControl.TruckPosCenter, GameControl.TruckPosRight };
        Vector3 placed = vehicle.transform.position;
        Assert.Contains(placed.x, lanes);
        Assert.InRange(placed.z - Run.Car.position.z, 350, 750);
        run.Do("frames 60");
        // Sixty frames make one second, so the vehicle must have moved its speed ahead, within 1.
        Assert.Equal(placed.z + vehicle.GetComponent<Car1AIScript>().speed, vehicle.transform.position.z, 1);
    }

    /// <summary>
    /// In the frame after the pickup, the score rises by 21 and a NosBoost object is listed. After
    /// 120 more frames (two seconds) the boost is over, the speed is back to 120 to 125 and the
    /// object is gone. Searching for "\nNosBoost " rather than the bare name keeps longer names
    /// from matching.
    /// </summary>
    [Fact]
    public void NitroBoostsForTwoSecondsThenNormalSpeedReturns()
    {
        Run run = Run.Highway();
        run.DriveThrough("Nitro");
        int score = GameControl.score;
        Assert.Contains("\nNosBoost ", run.Do("frames 1;objects"));
        Assert.Equal(score + 21, GameControl.score);
        Assert.Equal(GameControl.GetInstance().TopSpeed, GameControl.GetInstance().Speed);
        run.Do("frames 120");
        Assert.False(GameControl.isBoosted);
        Assert.Equal(GameControl.GetInstance().NormalSpeed, GameControl.GetInstance().Speed);
        Assert.InRange(PlayerCar_Script.CurrentSpeed, 120, 125);
        Assert.DoesNotContain("\nNosBoost ", run.Do("objects"));
    }

    [Fact]
    public void HoldingTheBoostButtonBoostsAndLiftingTheFingerEndsIt()
    {
        Run run = Run.Highway();
        // While the finger holds Boost, the button is drawn as BoostSelected and the car reaches
        // 180 to 190. One frame after release, the boost is off and the velocity is exactly 120
        // forward.
        Assert.Contains("texture BoostSelected 1024,468 256,256", run.Do("frames 60;touch Boost;frames 60;screen"));
        Assert.InRange(PlayerCar_Script.CurrentSpeed, 180, 190);
        run.Do("release;frames 1");
        Assert.False(GameControl.isBoosted);
        Assert.Equal(new Vector3(0, 0, 120), Run.Car.rigidbody.velocity);
    }

    [Fact]
    public void HudShowsTheRunAndTheCameraFollowsInThePresetTheButtonPicks()
    {
        Run run = Run.Highway();
        GameControl.life = 2;
        string hud = run.Do("frames 120;screen");
        Assert.Contains("label \"" + GameControl.score + "\" 12.8,10.8", hud);
        Assert.Contains("label \"0\" 1036.8,10.8", hud);
        Assert.Contains("label \"2\" 0,252", hud);
        Assert.Contains("texture Boost 1024,468 256,256", hud);
        // The needle is expected at CurrentSpeed * 0.78 - 140 degrees, which is -46.4 at a speed
        // of 120.
        Assert.Contains("texture Needle 146.69,495.65 13.82,92.16 rotated " + (PlayerCar_Script.CurrentSpeed * 0.78f - 140), hud);
        CameraSmoothFollow camera = Run.Script<CameraSmoothFollow>("Camera");
        // Each click moves to the next preset: (5, 0), then (15, 15), then back to (8, 20), which
        // the next test treats as the first. After 90 frames the camera must sit distance behind
        // the car, within 0.01, at height, within 0.2.
        foreach (var (height, distance) in new[] { (5f, 0f), (15f, 15f), (8f, 20f) })
        {
            run.Do("click CameraBtnStyle;frames 90");
            Assert.Equal((height, distance), (camera.height, camera.distance));
            Assert.Equal(Run.Car.position.z - distance, camera.transform.position.z, 2);
            Assert.Equal(height, camera.transform.position.y, 0.2);
        }
    }

    [Fact]
    public void CameraButtonPicksTheFirstPresetWhileCrashed()
    {
        Run run = Run.Highway();
        run.Do("frames 1;click CameraBtnStyle;frames 1");
        // One click has already moved off the first preset to (5, 0). While crashed, the next
        // click gives (8, 20) instead of (15, 15).
        GameControl.GetInstance().isCrashed = true;
        run.Do("click CameraBtnStyle;frames 1");
        CameraSmoothFollow camera = Run.Script<CameraSmoothFollow>("Camera");
        Assert.Equal((8f, 20f), (camera.height, camera.distance));
    }

    [Fact]
    public void PauseStopsTimeResumeGoesOnAndMenuLoadsTheSelection()
    {
        Run run = Run.Highway();
        string dialog = run.Do("frames 30;click PauseBtnStyle;frames 40;screen");
        Assert.Contains("texture PauseDlgBg 574.4,0 705,720", dialog);
        Assert.Equal(0, Time.timeScale);
        float z = Run.Car.position.z;
        run.Do("frames 30");
        Assert.Equal(z, Run.Car.position.z);
        Assert.Contains("button PauseBtnStyle", run.Do("click ResumeBtnStyle;frames 40;screen"));
        Assert.True(Run.Car.position.z > z + 50);
        Assert.EndsWith("level 1\n", run.Do("click PauseBtnStyle;frames 40;click MenuBtnStyle;frames 1"));
    }

    [Fact]
    public void ALifeIsLostAtMostOnceInThreeSeconds()
    {
        Run run = Run.Highway();
        PlayerCar_Script car = Run.Script<PlayerCar_Script>("FerrariEnzo");
        Collision hit = new Collision { contacts = new[] { new ContactPoint { otherCollider = new GameObject("Collider1").AddComponent<BoxCollider>() } } };
        run.Do("frames 180");
        // Two hits in the same frame cost a single life, leaving 2. A hit 170 frames later, under
        // three seconds, costs nothing; one 20 frames after that, 190 frames or about 3.2 seconds,
        // costs the next life.
        car.OnCollisionEnter(hit);
        car.OnCollisionEnter(hit);
        Assert.Equal(2, GameControl.life);
        run.Do("frames 170");
        car.OnCollisionEnter(hit);
        Assert.Equal(2, GameControl.life);
        run.Do("frames 20");
        car.OnCollisionEnter(hit);
        Assert.Equal(1, GameControl.life);
    }

    /// <summary>Drives on until a hit with no life left crashes the car, then lets the dialog slide in.</summary>
    private static string GameOver(Run run)
    {
        // The 6000-frame bound means a run that never crashes goes on to fail the dialog checks
        // instead of looping forever.
        for (int i = 0; i < 6000 && !GameControl.GetInstance().isCrashed; i++) run.Do("frames 1");
        return run.Do("frames 90;screen");
    }

    [Fact]
    public void WithNoLifeLeftAHitCrashesIntoTheGameOverDialog()
    {
        Run run = Run.Highway();
        string dialog = GameOver(run);
        Assert.Contains("sound crash", run.Output);
        Assert.Equal(0, Time.timeScale);
        int score = GameControl.score, coins = GameControl.coins;
        // Here the run's score is the new best, so it is stored and fills both the score label and
        // the best label.
        Assert.Equal(score, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        Assert.Contains("label \"" + coins + "\" 285.6,288", dialog);
        Assert.Contains("label \"" + score + "\" 689.44,302.4", dialog);
        Assert.Contains("label \"" + score + "\" 732.16,460.8", dialog);
        if (Network.player.ipAddress != "0.0.0.0")
            Assert.Contains("log leaderboard: " + score, run.Do("click LeaderBoardsStyle;frames 1"));
        // Restarting from the dialog stores the run's coins and clears the score and coins.
        Assert.EndsWith("level 2\n", run.Do("click GORestartBtnStyle;frames 1"));
        Assert.Equal(coins, PlayerPrefs.GetInt(GameControl.COINS_KEY));
        Assert.Equal((0, 0), (GameControl.score, GameControl.coins));
    }

    [Fact]
    public void ABestScoreIsStoredOnlyWhenBeatenAndMenuAddsTheRunsCoins()
    {
        // The run starts with 100 coins and a stored best of 1000000, and life 0 makes the first
        // hit end it. The dialog shows the stored best, which stays unchanged, and the menu button
        // stores 100 + 30 = 130 coins.
        Run run = Run.Highway(coins: 100);
        PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 1000000);
        GameControl.life = 0;
        GameControl.coins = 30;
        Assert.Contains("label \"1000000\" 732.16,460.8", GameOver(run));
        Assert.Equal(1000000, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        Assert.EndsWith("level 1\n", run.Do("click GOMenuBtnStyle;frames 1"));
        Assert.Equal(130, PlayerPrefs.GetInt(GameControl.COINS_KEY));
    }

    [Fact]
    public void TheFlameScrollsItsTextureAndFades()
    {
        Run run = Run.Highway();
        run.Do("frames 30;touch Boost;frames 10");
        Material flame = Run.Car.Find("NosBoost").gameObject.renderer.material;
        (float offset, float power) = (flame.GetTextureOffset("_MainTex").y, flame.GetFloat("_AllPower"));
        // Over 60 frames of boost, the flame's texture offset must move 0.5 up and _AllPower must
        // drop by 6, each within 0.001.
        run.Do("frames 60");
        Assert.Equal(offset + 0.5f, flame.GetTextureOffset("_MainTex").y, 3);
        Assert.Equal(power - 6, flame.GetFloat("_AllPower"), 3);
    }
}
