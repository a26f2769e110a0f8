using UnityEngine;

/// <summary>
/// Drives a pooled traffic vehicle once placeVehicles has placed it: forward at its own speed, and
/// with a Left or Right direction into the neighbouring lane on that side. Car2AIScript and
/// TruckAIScript drive the same way.
/// </summary>
[System.Serializable]
public class Car1AIScript : MonoBehaviour {

	public float speed = 60;
	public float laneChange = 1.5f;

	private float laneX;

	public virtual void setPosition(CarDirection direction, CarPosition position) {
		gameObject.SetActive(true);
		int lane = (int)position;
		if(direction == CarDirection.Left && lane > (int)CarPosition.Left)
			lane--;
		if(direction == CarDirection.Right && lane < (int)CarPosition.Right)
			lane++;
		laneX = LanePositions()[lane];
	}

	/// <summary>
	/// The x of the Left, Center and Right lanes.
	/// </summary>
	public virtual float[] LanePositions() {
		return new float[] { GameControl.CarPosLeft, GameControl.CarPosCenter, GameControl.CarPosRight };
	}

	public virtual void Update() {
		Vector3 pos = transform.position;
		pos.x = Mathf.Lerp(pos.x, laneX, laneChange * Time.deltaTime);
		pos.z += speed * Time.deltaTime;
		transform.position = pos;
	}
}
