/*
 * Marks a nitro pickup as collected once the player car, found by name in Start, comes within gap
 * units on both x and z. The flags are static, so every instance shares one Collected state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NitroBoost : MonoBehaviour {

	private Transform target;
	private int gap;
	[System.NonSerialized]
	public static bool Collected;
	[System.NonSerialized]
	public static bool anim;

	public NitroBoost() {
		gap = 10;
	}

	public virtual void Start() {
		target = GameObject.Find(GameControl.PlayerCar).transform;
	}
	public static void Reset() {
		anim = false;
		Collected = false;
	}

	public virtual void Update() {
		// The car is out of range when x or z differs by more than 10. For example, a car at x 112
		// next to a pickup at x 100 stays uncollected.
		if( target.position.x > transform.position.x + gap ||
		   target.position.x < transform.position.x - gap ||
		   target.position.z > transform.position.z + gap || 
		   target.position.z < transform.position.z - gap){
		}
		else{
			if(!Collected){
				Collected = true;
				GameControl.NosCollected = true;
			}
		}
	}
	public virtual void OnEnable(){
		Collected = false;
		}

	public virtual IEnumerator DestroyObject(){
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}
}
