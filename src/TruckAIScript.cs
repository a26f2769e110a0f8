using UnityEngine;

/// <summary>
/// Drives a pooled truck as Car1AIScript drives a car, in the trucks' lanes.
/// </summary>
[System.Serializable]
public class TruckAIScript : Car1AIScript {

	public TruckAIScript() {
		speed = 50;
	}

	public override float LanePos(CarPosition position) {
		if(position == CarPosition.Left)
			return GameControl.TruckPosLeft;
		if(position == CarPosition.Right)
			return GameControl.TruckPosRight;
		return GameControl.TruckPosCenter;
	}
}
