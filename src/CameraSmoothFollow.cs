using UnityEngine;

/// <summary>
/// Follows the chosen car from distance behind it and height above it. GameGUI's camera button
/// switches between its presets.
/// </summary>
[System.Serializable]
public class CameraSmoothFollow : MonoBehaviour {

	public float height = 8;
	public float distance = 20;
	public float damping = 3;

	private Transform target;

	public virtual void Start() {
		target = GameObject.Find(GameControl.PlayerCar).transform;
	}

	public virtual void LateUpdate() {
		// The distance behind is kept at once, so the camera never falls back at speed; the height
		// and the side ease toward the car.
		Vector3 wanted = target.position + new Vector3(0, height, -distance);
		Vector3 eased = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		eased.z = wanted.z;
		transform.position = eased;
	}
}
