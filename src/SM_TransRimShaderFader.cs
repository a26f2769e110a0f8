/*
 * Lowers the material's _AllPower from startStr every frame. With the defaults it falls 6 per
 * second and reaches zero after a third of a second.
 */
using UnityEngine;

[System.Serializable]
public class SM_TransRimShaderFader : MonoBehaviour {
	
	public float startStr=2;
	public float speed=3;
	private float timeGoes  ;
	
	private float currStr;
	
	public virtual void Update() {
		this.timeGoes += Time.deltaTime * this.speed * this.startStr;
		
		
		currStr=startStr-timeGoes;
		
		renderer.material.SetFloat("_AllPower", currStr);
		
	}
}
