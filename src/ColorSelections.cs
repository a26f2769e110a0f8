/*
 * Draws three image-only buttons in a row near the top of the screen. Pressing one paints the
 * materials of the first three body objects red, blue or yellow, and stores 1, 2 or 3 under the
 * SelectedColor preference.
 */
using UnityEngine;

[System.Serializable]
public class ColorSelections : MonoBehaviour {

	public GUIStyle RedBtn ;
	public GUIStyle BlueBtn;
	public GUIStyle YellowBtn;

	/// <summary>
	/// Every button indexes entries 0 to 2, so this needs at least three objects that have
	/// renderers.
	/// </summary>
	public GameObject[] body;
	public virtual void Start () {}
	public virtual void Update () {}
	public virtual void OnGUI () {
		// Button rects scale with the screen: x at 40, 50 and 60 percent of width, 20 percent
		// down, each 6 percent wide and 5 percent high.
		if(GUI.Button(new Rect(Screen.width*0.4f,Screen.height* 0.2f,Screen.width * 0.06f,Screen.height * 0.05f),"",RedBtn)){
			body[0].renderer.material.color =Color.red;
			body[1].renderer.material.color =Color.red;
			body[2].renderer.material.color =Color.red;
			PlayerPrefs.SetInt("SelectedColor",1);
		}
		if(GUI.Button(new Rect(Screen.width*0.5f,Screen.height* 0.2f,Screen.width * 0.06f,Screen.height * 0.05f),"",BlueBtn)){
			body[0].renderer.material.color =Color.blue;
			body[1].renderer.material.color =Color.blue;
			body[2].renderer.material.color =Color.blue;
			PlayerPrefs.SetInt("SelectedColor",2);
		}
		if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height* 0.2f,Screen.width * 0.06f,Screen.height * 0.05f),"",YellowBtn)){
			body[0].renderer.material.color =Color.yellow;
			body[1].renderer.material.color =Color.yellow;
			body[2].renderer.material.color =Color.yellow;
			PlayerPrefs.SetInt("SelectedColor",3);
		}
	}
}
