/*
 * Component whose Start and SendScore bodies are empty.
 */
using UnityEngine;

[System.Serializable]
public class CreateScore : MonoBehaviour {
	public virtual void Start() {
	
	}
	
	public virtual void SendScore() {
		
	}
}
