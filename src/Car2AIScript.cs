using UnityEngine;

/// <summary>
/// Drives the second kind of traffic car as Car1AIScript drives the first.
/// </summary>
[System.Serializable]
public class Car2AIScript : Car1AIScript {
}
