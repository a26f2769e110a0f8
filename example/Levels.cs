// The host's part: makes each level's objects as the game's scenes hold them, attaches the
// scripts and sets the values that Unity's inspector would. Scenes are not written as files.
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Selection hands indexes 0, 1 and 2 to the FerrariEnzo, Murcilago and RoadStream fields.
    /// Highway gives each player car one of these names, and other scripts find that car by
    /// GameControl.PlayerCar.
    /// </summary>
    public static readonly string[] Cars = { "FerrariEnzo", "Murcilago", "RoadStream" };
    /// <summary>Where the pickups wait, behind the start, until the car places them ahead.</summary>
    private static readonly Vector3 Behind = new Vector3(0, 0, -1000);

    /// <summary>
    /// Level 0 builds the main menu, 1 the car selection, and any other number, negative ones
    /// included, the highway. The host wakes the new objects only after this returns, so every
    /// field set here is in place before any Awake runs.
    /// </summary>
    public static void Build(int level)
    {
        if (level == 0) MainMenu();
        else if (level == 1) Selection();
        else Highway();
    }

    private static void MainMenu()
    {
        GUITexture background = new GameObject("Background").AddComponent<GUITexture>();
        new GameObject("MainMenu").AddComponent<MainMenuScript>().BackgroundTexture = background;
    }

    private static void Selection()
    {
        // Index i pairs each car with its Body child, so the bodies array given to ColorSelections
        // lines up with the three cars.
        GameObject[] cars = new GameObject[3], bodies = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cars[i] = new GameObject(Cars[i]);
            bodies[i] = Child(cars[i], "Body", Vector3.zero);
            bodies[i].AddComponent<Renderer>();
        }
        GameObject menu = new GameObject("SelectionMenu");
        SelectionMenuScript script = menu.AddComponent<SelectionMenuScript>();
        script.FerrariEnzo = cars[0];
        script.Murcilago = cars[1];
        script.RoadStream = cars[2];
        menu.AddComponent<ColorSelections>().body = bodies;
    }

    private static void Highway()
    {
        // One trio of traffic models is shared by all three player cars, and Traffic takes each
        // model out of the level.
        Transform car1 = Traffic<Car1AIScript>("Car1"), car2 = Traffic<Car2AIScript>("Car2"), truck = Traffic<TruckAIScript>("Truck");
        foreach (string name in Cars)
        {
            GameObject car = new GameObject(name);
            car.transform.position = new Vector3(-57.45959f, 0, 0);
            car.AddComponent<Rigidbody>();
            car.AddComponent<AudioSource>();
            car.AddComponent<BoxCollider>().size = new Vector3(4, 2, 9);
            PlayerCar_Script script = car.AddComponent<PlayerCar_Script>();
            script.body = Child(car, "Body", Vector3.zero);
            script.body.AddComponent<Renderer>();
            script.FrontRightWheel = Child(car, "FrontRightWheel", new Vector3(1, 0, 2)).AddComponent<WheelCollider>();
            script.FrontLeftWheel = Child(car, "FrontLeftWheel", new Vector3(-1, 0, 2)).AddComponent<WheelCollider>();
            script.GearRatio = new[] { 3.5f, 2.5f, 1.8f, 1.3f, 1f };
            script.au_bikeSound = new AudioClip { name = "engine" };
            script.au_crashSound = new AudioClip { name = "crash" };
            script.Car1Model = car1;
            script.Car2Model = car2;
            script.TruckModel = truck;
            // At z -5 the flame sits just behind the box collider, whose length of 9 reaches 4.5
            // behind the car's centre.
            GameObject flame = Child(car, "NosBoost", new Vector3(0, 0, -5));
            flame.AddComponent<Renderer>();
            flame.AddComponent<SM_UVScroller>();
            flame.AddComponent<SM_TransRimShaderFader>();
        }
        // End to end, two segment lengths being the 2556 that SetTracks moves a segment by.
        GameObject desert = new GameObject("TrackDesert");
        Child(Child(desert, "Colliders", Vector3.zero), "RoadCollider", new Vector3(-57.45959f, 0, 0));
        new GameObject("TrackSnow").transform.position = new Vector3(0, 0, 1278);
        new GameObject("TrackGrass").transform.position = new Vector3(0, 0, 2556);
        // At z -1000 and x 0, the pickups are far outside the 10 that CoinCollisionDetection
        // allows on x and z. A car starting at z 0 therefore collects nothing until the pickups
        // are moved ahead.
        new GameObject("CoinPyramid").transform.position = Behind;
        GameObject pyramid = new GameObject("Pyramid");
        pyramid.transform.position = Behind;
        pyramid.AddComponent<CoinCollisionDetection>();
        GameObject nitro = new GameObject("Nitro");
        nitro.transform.position = Behind;
        nitro.AddComponent<NitroBoost>();
        GameObject camera = new GameObject("Camera");
        // The camera sits 8 up and 20 behind the start, CameraSmoothFollow's default height and
        // distance. Its first LateUpdate finds it already where it wants to be while the car is
        // still at the start.
        camera.transform.position = new Vector3(-57.45959f, 8, -20);
        camera.AddComponent<CameraSmoothFollow>();
        new GameObject("GameGUI").AddComponent<GameGUI>();
    }

    /// <summary>A traffic vehicle, outside the level as a prefab is, for the car to pool.</summary>
    private static Transform Traffic<T>(string name) where T : Car1AIScript, new()
    {
        GameObject vehicle = new GameObject(name);
        vehicle.AddComponent<T>();
        // The end boxes cover z 0.5 to 3.5 and -3.5 to -0.5 across x -1.5 to 1.5. The 0.5-wide
        // side boxes cover x 1.5 to 2 on each side along z -3.5 to 3.5.
        Child(vehicle, "Collider1", new Vector3(0, 0, 2)).AddComponent<BoxCollider>().size = new Vector3(3, 2, 3);
        Child(vehicle, "Collider2", new Vector3(0, 0, -2)).AddComponent<BoxCollider>().size = new Vector3(3, 2, 3);
        Child(vehicle, "SideCollider1", new Vector3(-1.75f, 0, 0)).AddComponent<BoxCollider>().size = new Vector3(0.5f, 2, 7);
        Child(vehicle, "SideCollider2", new Vector3(1.75f, 0, 0)).AddComponent<BoxCollider>().size = new Vector3(0.5f, 2, 7);
        // Host.Prefab drops the vehicle and its children from the level's objects, so the host
        // neither wakes nor updates them.
        return Host.Prefab(vehicle).transform;
    }

    private static GameObject Child(GameObject parent, string name, Vector3 at)
    {
        // The parent is set before localPosition, so at is an offset from the parent. A wheel at
        // (1, 0, 2) on a car at x -57.45959 lands at x -56.45959.
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = at;
        return child;
    }
}
