/*
 * Scrolls the main texture of one material slot by adding time times speed on each axis and
 * setting the totals as the texture offset.
 */
using UnityEngine;

[System.Serializable]
public class SM_UVScroller : MonoBehaviour {
	
	/// <summary>
	/// Must be a valid index into the renderer's materials array.
	/// </summary>
	public int targetMaterialSlot;
	
	public float speedY = 0.5f;
	public float speedX;
	
	private float timeWentX;
	private float timeWentY;
	public virtual void Start() {
		
	}
	
	public virtual void Update() {
		
		this.timeWentY += Time.deltaTime * this.speedY;
		this.timeWentX += Time.deltaTime * this.speedX;
		
		renderer.materials[this.targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(this.timeWentX, this.timeWentY));
	}
}
