using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and GameControl are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the example from the start, as a fresh process would make it, with stored
/// preferences of its own; commands are given as the example reads them, ';' between them.</summary>
public class Run
{
    private readonly StringWriter output = new StringWriter();

    /// <param name="prefsFile">Stored preferences from an earlier run; fresh ones when not given.</param>
    public Run(string prefsFile = null)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile ?? Path.GetTempFileName());
        GameControl.PlayerCar = "FerrariEnzo";
        GameControl.GetInstance().VolumeOn = true;
        GameControl.GetInstance().ResetGameData();
        NitroBoost.Reset();
        CoinCollisionDetection.Reset();
        Host.Out = output;
        Program.Start();
    }

    public string Output => output.ToString();

    /// <summary>Runs the commands and gives what they printed.</summary>
    public string Do(string commands)
    {
        int from = output.GetStringBuilder().Length;
        Program.Run(new StringReader(commands.Replace(';', '\n')));
        return Output.Substring(from);
    }

    /// <summary>A run that has gone from the menu onto the car selection, with these coins stored.</summary>
    public static Run Selection(int coins)
    {
        Run run = new Run();
        PlayerPrefs.SetString(GameControl.FIRST_START_KEY, "false");
        PlayerPrefs.SetInt(GameControl.COINS_KEY, coins);
        run.Do("frames 1;click PlayBtnStyle;frames 2");
        return run;
    }

    /// <summary>A run that has gone on from the car selection onto the highway.</summary>
    public static Run Highway(int coins = 0, string selection = "")
    {
        Run run = Selection(coins);
        run.Do(selection + "click StartBtnStyle;frames 2");
        return run;
    }

    public static T Script<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();
    public static Transform Car => GameObject.Find(GameControl.PlayerCar).transform;

    /// <summary>Steers with the axis through the pickup once the car has placed it ahead.</summary>
    public void DriveThrough(string pickup)
    {
        Transform target = GameObject.Find(pickup).transform;
        for (int i = 0; i < 3000 && target.position.z < Car.position.z; i++) Do("frames 1");
        for (int i = 0; i < 3000 && target.position.z + 10 > Car.position.z; i++)
        {
            float gap = target.position.x - Car.position.x;
            Do("axis " + (gap > 1 ? 1 : gap < -1 ? -1 : 0) + ";frames 1");
        }
        Do("axis 0");
    }
}
