using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HighwayTests
{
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

    private static T Vehicle<T>() where T : Car1AIScript, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    [Fact]
    public void CoinsCountOncePerPlacement()
    {
        Run run = Run.Highway();
        run.DriveThrough("Pyramid");
        run.Do("frames 30");
        Assert.Equal(10, GameControl.coins);
        run.DriveThrough("Pyramid");
        Assert.Equal(20, GameControl.coins);
    }

    [Fact]
    public void RestartClearsTheRunsData()
    {
        Run run = Run.Highway();
        run.DriveThrough("Pyramid");
        run.Do("touch Boost;frames 30;click PauseBtnStyle;frames 40");
        GameControl.life = 1;
        GameControl.NosCollected = true;
        GameControl.GetInstance().isCrashed = true;
        Assert.True(GameControl.score > 0 && GameControl.coins > 0 && GameControl.isBoosted);
        Assert.Contains("level 2", run.Do("release;click RestartBtnStyle;frames 1"));
        Assert.Equal((0, 0, 3, false, false, false), (GameControl.score, GameControl.coins, GameControl.life,
            GameControl.isBoosted, GameControl.NosCollected, GameControl.GetInstance().isCrashed));
        Assert.Equal(GameControl.GetInstance().NormalSpeed, GameControl.GetInstance().Speed);
    }
}
