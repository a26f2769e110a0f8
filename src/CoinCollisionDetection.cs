using UnityEngine;

/// <summary>
/// Adds the pyramid's coins once the player car drives through it; placeCoins calls Reset when it
/// moves the pyramid ahead.
/// </summary>
[System.Serializable]
public class CoinCollisionDetection : MonoBehaviour {

	private Transform target;
	private int gap;
	private int pyramidCoins;
	[System.NonSerialized]
	public static bool Collected;

	public CoinCollisionDetection() {
		gap = 10;
		pyramidCoins = 10;
	}

	public virtual void Start() {
		target = GameObject.Find(GameControl.PlayerCar).transform;
	}
	public static void Reset() {
		Collected = false;
	}

	public virtual void Update() {
		// Within gap of this object on both x and z, as NitroBoost checks.
		if( target.position.x > transform.position.x + gap ||
		   target.position.x < transform.position.x - gap ||
		   target.position.z > transform.position.z + gap ||
		   target.position.z < transform.position.z - gap){
		}
		else{
			if(!Collected){
				Collected = true;
				GameControl.coins += pyramidCoins;
			}
		}
	}
}
