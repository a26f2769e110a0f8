using UnityEngine;

/// <summary>
/// The game's state shared by every level: the chosen car, the run's score, coins, lives and
/// boost, the stored keys, the traffic lanes and the speed limits of the chosen car.
/// </summary>
public class GameControl {

	public static string PlayerCar = "FerrariEnzo";
	public static int life = 3;
	public static int score;
	public static int coins;
	public static bool isBoosted;
	public static bool NosCollected;

	public const string FIRST_START_KEY = "FirstStart";
	public const string COINS_KEY = "Coins";
	public const string BEST_SCORE_KEY = "BestScore";
	public const string GAME_BESTSCORE_KEY = "GameBestScore";
	public const string GAME_BESTSCORED_PLAYER_KEY = "GameBestScoredPlayer";
	public const string PLAYER_NAME_KEY = "PlayerName";
	public const string PLAYER_EXISTS_KEY = "PlayerExists";

	// Traffic lanes across the road (x) and the road's height (y).
	public static float TruckPosRight = -43.2185F;
	public static float TruckPosLeft = -72.46499F;
	public static float TruckPosCenter = -58.78091F;
	public static float CarPosRight = -72.94198F;
	public static float CarPosLeft = -32.33994F;
	public static float CarPosCenter = -58.72127F;
	public static float TruckPosY = 0;
	public static float CarPosY = 0;

	private static GameControl instance;

	public bool VolumeOn = true;
	public bool isCrashed;
	public float Speed;
	public float NormalSpeed;
	public float TopSpeed;

	public static GameControl GetInstance() {
		if(instance == null)
			instance = new GameControl();
		return instance;
	}

	/// <summary>
	/// Scales a font size made for a 480-wide screen to the screen's width.
	/// </summary>
	public static int GetFontSize(int size) {
		return size * Screen.width / 480;
	}

	public void SetSpeedLimits(float normal, float top) {
		NormalSpeed = normal;
		TopSpeed = top;
		Speed = normal;
	}

	public void AddScore(int points) {
		score += points;
	}

	public void ResetGameData() {
		score = 0;
		coins = 0;
		life = 3;
		isCrashed = false;
		isBoosted = false;
		NosCollected = false;
		Speed = NormalSpeed;
	}
}
