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
		laneX = transform.position.x;
		if(direction == CarDirection.Left && position != CarPosition.Left)
			laneX = LanePos(position - 1);
		if(direction == CarDirection.Right && position != CarPosition.Right)
			laneX = LanePos(position + 1);
	}

	public virtual float LanePos(CarPosition position) {
		if(position == CarPosition.Left)
			return GameControl.CarPosLeft;
		if(position == CarPosition.Right)
			return GameControl.CarPosRight;
		return GameControl.CarPosCenter;
	}

	public virtual void Update() {
		Vector3 pos = transform.position;
		pos.x = Mathf.Lerp(pos.x, laneX, laneChange * Time.deltaTime);
		pos.z += speed * Time.deltaTime;
		transform.position = pos;
	}
}
