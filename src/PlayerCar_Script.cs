/// <summary>
/// Drives the player's car and runs the endless-highway loop around it. Awake turns off every car
/// object except the one named in GameControl.PlayerCar. Start tunes that car, finds the tracks and
/// pickups, and builds pools of ten traffic cars, ten second cars and ten trucks. Each frame,
/// Update sets gear, engine pitch, throttle and steering, then leapfrogs the three track pieces and
/// places traffic, coins and nitro ahead based on distance driven since the last placement. It also
/// adds score and times the two-second boost. Shared state lives in GameControl and in the static
/// CurrentSpeed.
/// </summary>
[System.Serializable]
public class PlayerCar_Script : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject body;
	public UnityEngine.WheelCollider FrontRightWheel;
	public UnityEngine.WheelCollider FrontLeftWheel;
	/// <summary>
	/// Indexed by CurrentGear in Update and scanned by ShiftGears, so it needs at least one entry
	/// and CurrentGear must stay inside it, or indexing throws.
	/// </summary>
	public float[] GearRatio;
	public int CurrentGear;
	public float EngineTorque = 1000;
	public float MaxEngineRPM = 6000;
	public float MinEngineRPM = 3000;

	private float EngineRPM;

	private UnityEngine.Transform _transform;

	/// <summary>
	/// Player speed as the whole-number magnitude of the rigidbody velocity, rewritten every frame
	/// and readable by other scripts.
	/// </summary>
	[System.NonSerialized]
	public static int CurrentSpeed;

	private int PrevSpeed;

	public UnityEngine.AudioClip au_bikeSound;

	public UnityEngine.AudioClip au_crashSound;

	private UnityEngine.GameObject HighwayTrack1;

	private UnityEngine.GameObject HighwayTrack2;

	private UnityEngine.GameObject HighwayTrack3;

	/// <summary>
	/// Latches that stop the same track from being moved again on each frame the player spends
	/// inside its 50-unit trigger window in SetTracks.
	/// </summary>
	private bool Track1Placed;

	private bool Track2Placed;

	private bool Track3Placed;

	public UnityEngine.Transform Car1Model;

	public UnityEngine.Transform Car2Model;

	public UnityEngine.Transform TruckModel;

	/// <summary>
	/// Object pools filled once in Start; placeVehicles reuses their entries round-robin instead of
	/// instantiating new traffic.
	/// </summary>
	private UnityEngine.Transform[] Car1Instances;

	private UnityEngine.Transform[] Car2Instances;

	private UnityEngine.Transform[] TruckInstances;

	private Car1AIScript[] Car1InstanceScripts;

	private Car2AIScript[] Car2InstanceScripts;

	private TruckAIScript[] TruckInstanceScripts;

	/// <summary>
	/// Pool size per vehicle kind, and also the wrap point for car1Count, car2Count and truckCount.
	/// </summary>
	private int numOfObjects = 10;

	private int car1Count;

	private int car2Count;

	private int truckCount;

	/// <summary>
	/// Z positions where traffic, coins and nitro were last placed; Update compares the current z
	/// against each to decide when to place again.
	/// </summary>
	private int startPosition;

	private int startPosForCoins;

	private int startPosForNOS;

	private int disForCars;

	private int disForSideCars;

	/// <summary>
	/// Distance ahead of the player where the next vehicle spawns; recalculated from speed in
	/// Update before each placeVehicles call.
	/// </summary>
	private int GapBetweenCars = 100;

	private float IncreaseInGap;

	/// <summary>
	/// Lane x and y values here are only defaults; Start replaces them with the GameControl values.
	/// </summary>
	private float TruckPosRight = -43.2185F;

	private float TruckPosLeft = -72.46499F;

	private float TruckPosCenter = -58.78091F;

	private float CarPosRight = -72.94198F;

	private float CarPosLeft = -32.33994F;

	private float CarPosCenter = -58.72127F;

	private float TruckPosY;

	private float CarPosY;

	public PlayerCars PlayerCar;

	public UnityEngine.Transform CoinsPyramid;

	private float coinsYPos = 0.2726088F;

	private float bridgePos;

	private UnityEngine.Transform NitroBoostTm;

	private UnityEngine.Transform NosBoostTm;

	/// <summary>
	/// Time.time of the first frame after a nitro pickup, which starts the two-second boost window
	/// in Update.
	/// </summary>
	private float NosCollectionTime;

	private bool NosTimeNoted;

	private float CenterOfMassValue;

	private float steerSensitivity = 1.5F;

	private float AccelerometerUpdateInterval = 1.0F / 60.0F;

	private float LowPassKernelWidthInSeconds = 5;

	/// <summary>
	/// Equals 1/60/5, about 0.00333, so each LowPassFilterAccelerometer call moves the stored value
	/// a three-hundredth of the way toward the new reading.
	/// </summary>
	private float LowPassFilterFactor = 1.0F / 60.0F / 5;

	private UnityEngine.Vector3 lowPassValue;

	/// <summary>
	/// Seconds since the last counted hit; OnCollisionEnter ignores hits until it reaches
	/// timer_delay (3), and it starts at 0, so hits in the first three seconds are ignored too.
	/// </summary>
	private float timer;

	private float timer_delay = 3;

	public float lowPassFactor = 0.8F;

	public bool init = true;

	/// <summary>
	/// Every car object runs this, but only the one whose name matches GameControl.PlayerCar stays
	/// active; an inactive object gets no Start or Update, so only one car drives. The audio pause
	/// follows the volume setting.
	/// </summary>
	public virtual void Awake()
	{
		if (this.gameObject.name != GameControl.PlayerCar)
		{
			this.gameObject.SetActive(false);
		}
		if (!GameControl.GetInstance().VolumeOn)
		{
			UnityEngine.AudioListener.pause = true;
		}
		else
		{
			UnityEngine.AudioListener.pause = false;
		}
		_transform = this.transform;
	}

	/// <summary>
	/// Configures the chosen car, then caches scene objects and fills the traffic pools. Scene
	/// objects named NosBoost, TrackDesert, TrackSnow, TrackGrass, CoinPyramid and Nitro must
	/// exist, or the lookups here return null and the next use throws.
	/// </summary>
	public virtual void Start()
	{
		AdsManager.HideBanner();
		NosBoostTm = this.transform.Find("NosBoost");
		NosBoostTm.active = false;
		// Each known car name sets its speed limits, steering sensitivity and body colour;
		// SelectedColor 1, 2 or 3 gives red, blue or yellow, and any other value keeps the
		// material's own colour. An unknown name keeps the field defaults.
		if (GameControl.PlayerCar == "FerrariEnzo")
		{
			GameControl.GetInstance().SetSpeedLimits(120, 180);
			PlayerCar = PlayerCars.FERRARIENZO;
			CenterOfMassValue = 0;
			steerSensitivity = 1.5F;
			if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 1)
			{
				body.renderer.material.color = UnityEngine.Color.red;
			}
			if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 2)
			{
				body.renderer.material.color = UnityEngine.Color.blue;
			}
			if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 3)
			{
				body.renderer.material.color = UnityEngine.Color.yellow;
			}
		}
		else
		{
			if (GameControl.PlayerCar == "Murcilago")
			{
				GameControl.GetInstance().SetSpeedLimits(150, 200);
				PlayerCar = PlayerCars.MURCILAGO;
				CenterOfMassValue = 0;
				steerSensitivity = 1.25F;
				if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 1)
				{
					body.renderer.material.color = UnityEngine.Color.red;
				}
				if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 2)
				{
					body.renderer.material.color = UnityEngine.Color.blue;
				}
				if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 3)
				{
					body.renderer.material.color = UnityEngine.Color.yellow;
				}
			}
			else
			{
				if (GameControl.PlayerCar == "RoadStream")
				{
					GameControl.GetInstance().SetSpeedLimits(180, 220);
					PlayerCar = PlayerCars.ROADSTREAM;
					CenterOfMassValue = 0;
					steerSensitivity = 1.5F;
					if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 1)
					{
						body.renderer.material.color = UnityEngine.Color.red;
					}
					if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 2)
					{
						body.renderer.material.color = UnityEngine.Color.blue;
					}
					if (UnityEngine.PlayerPrefs.GetInt("SelectedColor") == 3)
					{
						body.renderer.material.color = UnityEngine.Color.yellow;
					}
				}
			}
		}
		// Applied after the car branch, because that branch sets CenterOfMassValue.
		this.rigidbody.centerOfMass = new UnityEngine.Vector3(0.2F, CenterOfMassValue, 0);
		HighwayTrack1 = UnityEngine.GameObject.Find("TrackDesert");
		HighwayTrack2 = UnityEngine.GameObject.Find("TrackSnow");
		HighwayTrack3 = UnityEngine.GameObject.Find("TrackGrass");
		// All three placement origins start at the car's spawn z, so the first traffic, coins and
		// nitro appear once the car has driven far enough past that point.
		startPosition = (int)this.transform.position.z;
		startPosForCoins = (int)this.transform.position.z;
		startPosForNOS = (int)this.transform.position.z;
		UnityEngine.GameObject desertTrack = UnityEngine.GameObject.Find("TrackDesert");
		// Stores the x of the desert track's RoadCollider child; nothing else in this class reads
		// it.
		bridgePos = desertTrack.transform.FindChild("Colliders/RoadCollider").transform.position.x;
		GameControl.GetInstance().isCrashed = false;
		lowPassValue = UnityEngine.Input.acceleration;
		TruckPosRight = GameControl.TruckPosRight;
		TruckPosLeft = GameControl.TruckPosLeft;
		TruckPosCenter = GameControl.TruckPosCenter;
		CarPosRight = GameControl.CarPosRight;
		CarPosLeft = GameControl.CarPosLeft;
		CarPosCenter = GameControl.CarPosCenter;
		TruckPosY = GameControl.TruckPosY;
		CarPosY = GameControl.CarPosY;
		Car1Instances = new UnityEngine.Transform[numOfObjects];
		Car2Instances = new UnityEngine.Transform[numOfObjects];
		TruckInstances = new UnityEngine.Transform[numOfObjects];
		Car1InstanceScripts = new Car1AIScript[numOfObjects];
		Car2InstanceScripts = new Car2AIScript[numOfObjects];
		TruckInstanceScripts = new TruckAIScript[numOfObjects];
		// Each pooled vehicle is created, its AI script cached so placeVehicles avoids
		// GetComponent calls, and the object switched off.
		int i = 0;
		while (i < numOfObjects)
		{
			Car1Instances[i] = (UnityEngine.Transform)UnityEngine.Object.Instantiate(Car1Model, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
			Car2Instances[i] = (UnityEngine.Transform)UnityEngine.Object.Instantiate(Car2Model, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
			TruckInstances[i] = (UnityEngine.Transform)UnityEngine.Object.Instantiate(TruckModel, new UnityEngine.Vector3(TruckPosRight, TruckPosY, 0), UnityEngine.Quaternion.identity);
			Car1InstanceScripts[i] = (Car1AIScript)Car1Instances[i].GetComponent("Car1AIScript");
			Car2InstanceScripts[i] = (Car2AIScript)Car2Instances[i].GetComponent("Car2AIScript");
			TruckInstanceScripts[i] = (TruckAIScript)TruckInstances[i].GetComponent("TruckAIScript");
			Car1Instances[i].gameObject.SetActive(false);
			Car2Instances[i].gameObject.SetActive(false);
			TruckInstances[i].gameObject.SetActive(false);
			i++;
		}
		CoinsPyramid = UnityEngine.GameObject.Find("CoinPyramid").transform;
		NitroBoostTm = UnityEngine.GameObject.Find("Nitro").transform;
	}

	/// <summary>
	/// Blends the stored value toward the current accelerometer reading by LowPassFilterFactor and
	/// keeps the result for the next call.
	/// </summary>
	public virtual UnityEngine.Vector3 LowPassFilterAccelerometer()
	{
		lowPassValue = UnityEngine.Vector3.Lerp(lowPassValue, UnityEngine.Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}

	/// <summary>
	/// Returns factor times target plus (1 - factor) times the buffer, per axis. With init true the
	/// buffer becomes the target, so the result equals the target. Example: factor 0.8, target x 1,
	/// buffer x 0 gives 0.8.
	/// </summary>
	public virtual UnityEngine.Vector3 lowPassFilter(UnityEngine.Vector3 targetValue, UnityEngine.Vector3 intermediateValueBuf, float factor, bool init)
	{
		UnityEngine.Vector3 vector = default(UnityEngine.Vector3);
		if (init)
		{
			intermediateValueBuf = targetValue;
		}
		vector.x = targetValue.x * factor + intermediateValueBuf.x * (1.0F - factor);
		vector.y = targetValue.y * factor + intermediateValueBuf.y * (1.0F - factor);
		vector.z = targetValue.z * factor + intermediateValueBuf.z * (1.0F - factor);
		intermediateValueBuf = vector;
		return vector;
	}

	/// <summary>
	/// Runs once per frame in this order: gearbox and sound, throttle, steering, track recycling,
	/// spawns, score, boost timer. SteerCar must follow the throttle block because it scales the
	/// torque just set.
	/// </summary>
	public virtual void Update()
	{
		timer += UnityEngine.Time.deltaTime;
		// Average front-wheel rpm times the current gear ratio; wheels at 500 and 700 rpm in a
		// gear of ratio 4 give 600 * 4 = 2400.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		ShiftGears();
		// One plus the rpm's share of MaxEngineRPM: 3000 of 6000 gives pitch 1.5, and anything at
		// or above the maximum is held at 2.
		this.audio.pitch = UnityEngine.Mathf.Abs(EngineRPM / MaxEngineRPM) + 1F;
		if (this.audio.pitch > 2.0F)
			this.audio.pitch = 2.0F;
		
		PlayerCar_Script.CurrentSpeed = (int)this.rigidbody.velocity.magnitude;
		// Fixed throttle of 0.9, so the first branch below depends only on whether CurrentSpeed is
		// under GameControl's Speed value.
		float axis = 0.9F;
		FrontRightWheel.brakeTorque = 0;
		FrontLeftWheel.brakeTorque = 0;
		if (axis > 0 && PlayerCar_Script.CurrentSpeed < GameControl.GetInstance().Speed)
		{
			// A light brake torque of 10 is applied during nitro boost while still driving.
			if (GameControl.isBoosted)
			{
				FrontRightWheel.brakeTorque = 10;
				FrontLeftWheel.brakeTorque = 10;
			}
			else
			{
				FrontRightWheel.brakeTorque = 0;
				FrontLeftWheel.brakeTorque = 0;
			}
			// Torque shrinks in higher-ratio gears: 1000 / 2 * 0.9 = 450, which SteerCar then cuts
			// to 135.
			FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * axis;
			FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * axis;
		}
		else
		{
			if (axis < 0)
			{
				FrontRightWheel.motorTorque = 0;
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.brakeTorque = 200;
				FrontLeftWheel.brakeTorque = 200;
			}
			else
			{
				if (axis == 0)
					this.rigidbody.drag = this.rigidbody.velocity.magnitude / 1050;
				else
					this.rigidbody.drag = 0;
			}
		}
		// When speed is at or over the limit, the torque branch is skipped and motorTorque keeps
		// its last value, so SteerCar's 0.3 factor compounds each frame (135, 40.5, 12.15 and so
		// on).
		SteerCar();
		SetTracks();
		// Distance driven since the last traffic placement.
		disForCars = (int)(this.transform.position.z - startPosition);
		float spawnDistanceStep = 0.20833333F;
		float spawnDistance = 250;
		// Simplifies to 250 - (speed - 80) * 0.2083: at speed 80 a vehicle is placed every 250
		// units, at 200 every 225, and at 320 every 200.
		spawnDistance -= (240 - (320 - PlayerCar_Script.CurrentSpeed)) * spawnDistanceStep;
		if (disForCars > spawnDistance)
		{
			disForCars = 0;
			float maxGapIncrease = 800;
			IncreaseInGap = maxGapIncrease / 240;
			GapBetweenCars = 350;
			// Simplifies to 350 + (speed - 80) * 3.33: speed 80 spawns 350 ahead, speed 200 spawns
			// 750 ahead, and speeds under 80 spawn closer than 350.
			GapBetweenCars = (int)(GapBetweenCars + (240 - (320 - PlayerCar_Script.CurrentSpeed)) * IncreaseInGap);
			// placeVehicles yields only at its end, so the vehicle is placed during this call,
			// before startPosition is reset.
			StartCoroutine("placeVehicles");
			startPosition = (int)this.transform.position.z;
		}
		PrevSpeed = PlayerCar_Script.CurrentSpeed;
		// A new threshold in 500..649 is drawn every frame, so the exact spacing between coin
		// placements varies.
		int coinsDistance = UnityEngine.Random.Range(500, 650);
		if (this.transform.position.z - startPosForCoins > coinsDistance)
		{
			startPosForCoins = (int)this.transform.position.z;
			StartCoroutine("placeCoins", this.transform.position);
		}
		// Nitro uses its own origin and a threshold in 650..699, drawn every frame.
		int nosDistance = UnityEngine.Random.Range(650, 700);
		if (this.transform.position.z - startPosForNOS > nosDistance)
		{
			startPosForNOS = (int)this.transform.position.z;
			StartCoroutine("placeNOS", this.transform.position);
		}
		// Score is added per frame: 1 while driving normally, 21 while boosted, none once crashed
		// or nearly stopped, and the boost effect object is shown only while boosted.
		if (PlayerCar_Script.CurrentSpeed > 1 && !GameControl.isBoosted && !GameControl.GetInstance().isCrashed)
		{
			GameControl.GetInstance().AddScore(1);
			NosBoostTm.active = false;
		}
		else
		{
			if (PlayerCar_Script.CurrentSpeed > 1 && GameControl.isBoosted && !GameControl.GetInstance().isCrashed)
			{
				GameControl.GetInstance().AddScore(21);
				NosBoostTm.active = true;
			}
		}
		// A pickup sets NosCollected; the first frame after it records the time, the boost holds
		// for 2 seconds, and then all three flags reset so the next pickup starts a fresh window.
		if (GameControl.NosCollected)
		{
			if (!NosTimeNoted)
			{
				NosCollectionTime = UnityEngine.Time.time;
				NosTimeNoted = true;
			}
			if (UnityEngine.Time.time - NosCollectionTime < 2F)
			{
				GameControl.isBoosted = true;
			}
			else
			{
				NosTimeNoted = false;
				GameControl.NosCollected = false;
				GameControl.isBoosted = false;
			}
		}
	}

	/// <summary>
	/// Only contacts with colliders named SideCollider1, SideCollider2, Collider1 or Collider2
	/// count as hits.
	/// </summary>
	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		int contactCount = collision.contacts.Length;
		for (int i = 0; i < contactCount; i++)
		{
			if (collision.contacts[i].otherCollider.name.Equals("SideCollider1") || collision.contacts[i].otherCollider.name.Equals("SideCollider2") || collision.contacts[i].otherCollider.name.Equals("Collider1") || collision.contacts[i].otherCollider.name.Equals("Collider2"))
			{
				// Resetting timer here means any further contacts in the same collision fall
				// inside the three-second grace period and are skipped.
				if (timer >= timer_delay)
				{
					timer = 0;
					// Each hit uses up one life; a hit with life already at 0 crashes the car, so
					// the game ends on the hit after the last life is gone.
					if (GameControl.life > 0)
					{
						GameControl.life--;
					}
					else
					{
						crashBike();
						GameControl.GetInstance().isCrashed = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the crash clip once, also leaving it as the source's current clip.
	/// </summary>
	public virtual void crashBike()
	{
		this.audio.clip = au_crashSound;
		this.audio.PlayOneShot(au_crashSound);
	}

	/// <summary>
	/// Moves one pooled vehicle to GapBetweenCars ahead of the player. The kind is chosen at
	/// random: Range(1, 4) gives 1, 2 or 3 for first car, truck or second car. Its lane and
	/// direction come from a further roll of 1 to 7, and every value has a branch.
	/// </summary>
	public virtual System.Collections.IEnumerator placeVehicles()
	{
		// Cast truncates; player z 1234.7 with a gap of 750 gives 1984.
		long TrafficVehiclePos = (long)(_transform.position.z + GapBetweenCars);
		int RndCar = UnityEngine.Random.Range(1, 4);
		int RndTrack = 0;
		if (RndCar == 1)
		{
			// The wrap runs before use, so the index stays within 0..9; with ten entries the
			// eleventh placement of a kind reuses the first instance.
			if (car1Count == numOfObjects)
			{
				car1Count = 0;
			}
			// Seven layouts: centre lane heading normal, right or left; left lane heading right or
			// normal; right lane heading left or normal.
			RndTrack = UnityEngine.Random.Range(1, 8);
			UnityEngine.Transform car = Car1Instances[car1Count];
			Car1AIScript carScript = Car1InstanceScripts[car1Count];
			if (RndTrack == 1)
			{
				car.position = new UnityEngine.Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Normal, CarPosition.Center);
			}
			else if (RndTrack == 2)
			{
				car.position = new UnityEngine.Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Right, CarPosition.Center);
			}
			else if (RndTrack == 3)
			{
				car.position = new UnityEngine.Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Left, CarPosition.Center);
			}
			else if (RndTrack == 4)
			{
				car.position = new UnityEngine.Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Right, CarPosition.Left);
			}
			else if (RndTrack == 5)
			{
				car.position = new UnityEngine.Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Normal, CarPosition.Left);
			}
			else if (RndTrack == 6)
			{
				car.position = new UnityEngine.Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Left, CarPosition.Right);
			}
			else if (RndTrack == 7)
			{
				car.position = new UnityEngine.Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Normal, CarPosition.Right);
			}
			car1Count++;
		}
		else if (RndCar == 2)
		{
			if (truckCount == numOfObjects)
			{
				truckCount = 0;
			}
			RndTrack = UnityEngine.Random.Range(1, 8);
			UnityEngine.Transform truck = TruckInstances[truckCount];
			TruckAIScript truckScript = TruckInstanceScripts[truckCount];
			if (RndTrack == 1)
			{
				truck.position = new UnityEngine.Vector3(TruckPosCenter, CarPosY, TrafficVehiclePos);
				truckScript.setPosition(CarDirection.Normal, CarPosition.Center);
			}
			else if (RndTrack == 2)
			{
				truck.position = new UnityEngine.Vector3(TruckPosCenter, CarPosY, TrafficVehiclePos);
				truckScript.setPosition(CarDirection.Right, CarPosition.Center);
			}
			else if (RndTrack == 3)
			{
				truck.position = new UnityEngine.Vector3(TruckPosCenter, CarPosY, TrafficVehiclePos);
				truckScript.setPosition(CarDirection.Left, CarPosition.Center);
			}
			else if (RndTrack == 4)
			{
				truck.position = new UnityEngine.Vector3(TruckPosLeft, CarPosY, TrafficVehiclePos);
				truckScript.setPosition(CarDirection.Right, CarPosition.Left);
			}
			else if (RndTrack == 5)
			{
				truck.position = new UnityEngine.Vector3(TruckPosLeft, CarPosY, TrafficVehiclePos);
				truckScript.setPosition(CarDirection.Normal, CarPosition.Left);
			}
			else if (RndTrack == 6)
			{
				truck.position = new UnityEngine.Vector3(TruckPosRight, CarPosY, TrafficVehiclePos);
				truckScript.setPosition(CarDirection.Left, CarPosition.Right);
			}
			else if (RndTrack == 7)
			{
				truck.position = new UnityEngine.Vector3(TruckPosRight, CarPosY, TrafficVehiclePos);
				truckScript.setPosition(CarDirection.Normal, CarPosition.Right);
			}
			truckCount++;
		}
		else if (RndCar == 3)
		{
			if (car2Count == numOfObjects)
			{
				car2Count = 0;
			}
			RndTrack = UnityEngine.Random.Range(1, 8);
			UnityEngine.Transform car = Car2Instances[car2Count];
			Car2AIScript carScript = Car2InstanceScripts[car2Count];
			if (RndTrack == 1)
			{
				car.position = new UnityEngine.Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Normal, CarPosition.Center);
			}
			else if (RndTrack == 2)
			{
				car.position = new UnityEngine.Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Right, CarPosition.Center);
			}
			else if (RndTrack == 3)
			{
				car.position = new UnityEngine.Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Left, CarPosition.Center);
			}
			else if (RndTrack == 4)
			{
				car.position = new UnityEngine.Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Right, CarPosition.Left);
			}
			else if (RndTrack == 5)
			{
				car.position = new UnityEngine.Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Normal, CarPosition.Left);
			}
			else if (RndTrack == 6)
			{
				car.position = new UnityEngine.Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Left, CarPosition.Right);
			}
			else if (RndTrack == 7)
			{
				car.position = new UnityEngine.Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
				carScript.setPosition(CarDirection.Normal, CarPosition.Right);
			}
			car2Count++;
		}
		// Yields only after placing, so the whole placement runs at once when started.
		yield return null;
	}

	/// <summary>
	/// Three track pieces leapfrog one another. Once the player is 100 to 150 units past a piece's
	/// z, a different piece is moved to that piece's position plus 2556 in z. The else-if chain
	/// handles at most one move per frame.
	/// </summary>
	public virtual void SetTracks()
	{
		// Positions are cast to int before comparing, so the window is checked on whole units.
		if (!Track1Placed && (int)this.transform.position.z >= (int)HighwayTrack1.transform.position.z + 100 && (int)this.transform.position.z <= (int)HighwayTrack1.transform.position.z + 150)
		{
			Track1Placed = true;
			Track2Placed = false;
			Track3Placed = false;
			// Copying the full position first keeps the reached piece's x and y, so only z differs
			// between the two pieces.
			HighwayTrack3.transform.position = HighwayTrack1.transform.position;
			float newZ = HighwayTrack3.transform.position.z + 2556;
			UnityEngine.Vector3 trackPos = HighwayTrack3.transform.position;
			trackPos.z = newZ;
			HighwayTrack3.transform.position = trackPos;
		}
		else
		{
			if (!Track2Placed && (int)this.transform.position.z >= (int)HighwayTrack2.transform.position.z + 100 && (int)this.transform.position.z <= (int)HighwayTrack2.transform.position.z + 150)
			{
				Track1Placed = false;
				Track2Placed = true;
				Track3Placed = false;
				HighwayTrack1.transform.position = HighwayTrack2.transform.position;
				float newZ = HighwayTrack1.transform.position.z + 2556;
				UnityEngine.Vector3 trackPos = HighwayTrack1.transform.position;
				trackPos.z = newZ;
				HighwayTrack1.transform.position = trackPos;
			}
			else
			{
				if (!Track3Placed && (int)this.transform.position.z >= (int)HighwayTrack3.transform.position.z + 100 && (int)this.transform.position.z <= (int)HighwayTrack3.transform.position.z + 150)
				{
					Track1Placed = false;
					Track2Placed = false;
					Track3Placed = true;
					HighwayTrack2.transform.position = HighwayTrack3.transform.position;
					float newZ = HighwayTrack2.transform.position.z + 2556;
					UnityEngine.Vector3 trackPos = HighwayTrack2.transform.position;
					trackPos.z = newZ;
					HighwayTrack2.transform.position = trackPos;
				}
			}
		}
	}

	/// <summary>
	/// Moves the shared coin pyramid to one of three fixed lane x values, 300 to 399 units ahead of
	/// the given position. The Pyramid object is given the same spot, then the coin collision state
	/// is reset.
	/// </summary>
	public virtual void placeCoins(UnityEngine.Vector3 Position)
	{
		// Range with int bounds excludes the maximum, so distances are 300..399 and lanes are
		// 1..3; every lane value has a branch.
		int distanceAhead = UnityEngine.Random.Range(300, 400);
		int lane = UnityEngine.Random.Range(1, 4);
		if (lane == 1)
		{
			CoinsPyramid.position = new UnityEngine.Vector3(-42.75893F, coinsYPos, Position.z + distanceAhead);
		}
		else
		{
			if (lane == 2)
			{
				CoinsPyramid.position = new UnityEngine.Vector3(-57.45959F, coinsYPos, Position.z + distanceAhead);
			}
			else
			{
				if (lane == 3)
				{
					CoinsPyramid.position = new UnityEngine.Vector3(-72.72135F, coinsYPos, Position.z + distanceAhead);
				}
			}
		}
		// Looks the Pyramid object up by name on every call.
		UnityEngine.GameObject.Find("Pyramid").transform.position = CoinsPyramid.position;
		CoinCollisionDetection.Reset();
	}

	/// <summary>
	/// Same lane scheme as placeCoins for the single nitro pickup, 400 to 449 units ahead, followed
	/// by NitroBoost.Reset.
	/// </summary>
	public virtual void placeNOS(UnityEngine.Vector3 Position)
	{
		int distanceAhead = UnityEngine.Random.Range(400, 450);
		int lane = UnityEngine.Random.Range(1, 4);
		if (lane == 1)
		{
			NitroBoostTm.position = new UnityEngine.Vector3(-42.75893F, coinsYPos, Position.z + distanceAhead);
		}
		else
		{
			if (lane == 2)
			{
				NitroBoostTm.position = new UnityEngine.Vector3(-57.45959F, coinsYPos, Position.z + distanceAhead);
			}
			else
			{
				if (lane == 3)
				{
					NitroBoostTm.position = new UnityEngine.Vector3(-72.72135F, coinsYPos, Position.z + distanceAhead);
				}
			}
		}
		NitroBoost.Reset();
	}

	/// <summary>
	/// Steers from the tilt sensor or the horizontal axis, with the angle shrinking as speed rises.
	/// It also scales motor torque to 30% on every call.
	/// </summary>
	public virtual void SteerCar()
	{
		if (UnityEngine.Input.GetAxis("Horizontal") < 0 || UnityEngine.Input.GetAxis("Horizontal") > 0 || UnityEngine.Input.acceleration.x < 0 || UnityEngine.Input.acceleration.x > 0)
		{
			// A non-zero tilt reading always wins over keyboard or joystick input.
			float steerInput = (UnityEngine.Input.acceleration.x != 0) ? UnityEngine.Input.acceleration.x : UnityEngine.Input.GetAxis("Horizontal");
			// At speed 120 with input 0.5 and sensitivity 1.5 this gives 4 * 0.5 * 1.5 = 3,
			// clamped to 1.75; at speed 200 with input 0.2 it gives 1.33 * 0.2 * 1.5 = 0.4.
			float angle = (240 - PlayerCar_Script.CurrentSpeed) / 30F * steerInput * steerSensitivity;
			if (angle > 1.75F)
			{
				angle = 1.75F;
			}
			else
			{
				if (angle < -1.75F)
				{
					angle = -1.75F;
				}
			}
			FrontRightWheel.steerAngle = angle;
			FrontLeftWheel.steerAngle = angle;
		}
		else
		{
			FrontRightWheel.steerAngle = 0;
			FrontLeftWheel.steerAngle = 0;
		}
		// Applies to whatever torque the wheels hold now, including torque left from earlier
		// frames.
		FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * 0.30F;
		FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * 0.30F;
	}

	/// <summary>
	/// Picks a gear when EngineRPM leaves the Min to Max band, using only the left front wheel's
	/// rpm. Upshifts take the lowest-index gear that puts rpm under the maximum, and downshifts
	/// take the highest-index gear that puts it over the minimum. With ratios {4, 3, 2} and a wheel
	/// at 1600 rpm in gear 0 (6400), index 1 gives 4800 &lt; 6000, so gear 1 is chosen.
	/// </summary>
	public virtual void ShiftGears()
	{
		if (EngineRPM >= MaxEngineRPM)
		{
			// If no ratio qualifies, the current gear is kept.
			int AppropriateGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
		// Checked independently of the upshift, so a gear just chosen above can be changed again
		// in the same call if rpm is also at or under the minimum.
		if (EngineRPM <= MinEngineRPM)
		{
			int AppropriateGear = CurrentGear;
			for (int i = GearRatio.Length - 1; i >= 0; i--)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] > MinEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
	}
}
