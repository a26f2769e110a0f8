/// <summary>
/// How a placed traffic vehicle moves: Normal keeps its lane, while Left and Right shift it one
/// lane unless it is already at that edge.
/// </summary>
public enum CarDirection {
	Normal, Left, Right
}
