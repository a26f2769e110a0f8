using UnityEngine;

/// <summary>
/// Drives a pooled truck as Car1AIScript drives a car, in the trucks' lanes.
/// </summary>
[System.Serializable]
public class TruckAIScript : Car1AIScript {

	public TruckAIScript() {
		speed = 50;
	}

	public override float[] LanePositions() {
		return new float[] { GameControl.TruckPosLeft, GameControl.TruckPosCenter, GameControl.TruckPosRight };
	}
}
