/*
 * Runs a car selection screen that cycles through three car models. Start reads the saved coin
 * total, or writes the first-run preferences, then loads the button and frame textures from
 * Resources and shows the car already named in GameControl.PlayerCar. OnGUI draws the title, the
 * coin counter, the arrows and a bottom bar. The arrows swap the active model and update
 * PlayerCar, CarName, CarStatus and isLocked, while Update spins whatever SelectedCar holds. Play
 * appears only when the coin threshold of the chosen car is met and loads scene 2; Back loads
 * scene 0.
 */
using UnityEngine;

[System.Serializable]
public class SelectionMenuScript : MonoBehaviour {
	
	/// <summary>
	/// These defaults describe the first car. Start overwrites them only when another car is
	/// chosen.
	/// </summary>
	private string CarName = "FerrariEnzo";
	private string CarStatus = "Top Speed 260 km/h";
		
	private int w,h;
	
	public GameObject FerrariEnzo;
	public GameObject Murcilago;
	public GameObject RoadStream;
	public GUIStyle MainGUI;
	public GUIStyle PrevBtnStyle ;
	public GUIStyle NextBtnStyle ;
	public GUIStyle BackBtnStyle ;
	public GUIStyle StartBtnStyle;

	public Texture2D leftbarStyle ;
	public Texture2D rightbarStyle ;		
	
	Texture CoinsBarTex;
	Texture LoadingTex;
	Texture LockedTex;
	
	Texture PrevBtnTex;
	Texture PrevSelectedBtnTex;
	
	Texture NextBtnTex;
	Texture NextSelectedBtnTex ;

	Texture BackBtnTex ;
	Texture BackSelectedBtnTex ;
	
	Texture StartBtnTex ;
	Texture StartSelectedBtnTex;
	
	Texture CarTitleFrame ;
	Texture ButtonsBarTex ;

	private int CoinsCollected ;
	
	/// <summary>
	/// Set by Start and the arrows, and forced true in each OnGUI pass while a locked car is shown.
	/// It decides whether the lock overlay is drawn.
	/// </summary>
	private bool isLocked;
	/// <summary>
	/// Set only by the Play button. Once true, ShowLoading draws over the screen in every later
	/// OnGUI pass.
	/// </summary>
	private bool isLoading;
	
	/// <summary>
	/// Unlocking needs at least this many coins: 1500 unlocks Murcilago, 1499 does not.
	/// </summary>
	private int MurcilagoCoins = 1500;
	private int RoadStreamCoins = 3000;
	
	private Transform SelectedCar;
	
	public virtual void Awake (){
	
	}
	
	public virtual void Start() {
		
		AdsManager.ShowBanner();
		
		// The screen size is cached once here. Layouts built from w and h won't follow later
		// resizes, although font sizes read Screen.width directly.
		w = Screen.width;
		h = Screen.height;
		
		// On the first run this key is not "false", so the key is written along with a zero coin
		// total, and CoinsCollected keeps its default of 0.
		if( PlayerPrefs.GetString(GameControl.FIRST_START_KEY) == "false" ){
			CoinsCollected = PlayerPrefs.GetInt(GameControl.COINS_KEY, 0);
		}else{
			PlayerPrefs.SetString( GameControl.FIRST_START_KEY,  "false" );
			PlayerPrefs.SetInt(GameControl.COINS_KEY, 0);
			PlayerPrefs.Save();
		}
		
		CarTitleFrame = Resources.Load("BikeBanner" ) as Texture;
		rightbarStyle = Resources.Load("right") as Texture2D;
		leftbarStyle = Resources.Load("left") as Texture2D;
		
		LockedTex = Resources.Load("Locked" ) as Texture;
		LoadingTex = Resources.Load("LoadingBg" ) as Texture;
		CoinsBarTex = Resources.Load("CoinsBar" ) as Texture;
		
		////////Init Prev Button Tex//////
		PrevBtnStyle.normal.background = Resources.Load("PrevOff") as Texture2D;
		// Hover and active share the On texture, so hovered and pressed buttons look the same.
		PrevBtnStyle.hover.background = Resources.Load("PrevOn") as Texture2D;
		PrevBtnStyle.active.background = Resources.Load("PrevOn") as Texture2D;
		

		//////Init Next Button Tex//////
		NextBtnStyle.normal.background = Resources.Load("NextOff") as Texture2D;
		NextBtnStyle.hover.background = Resources.Load("NextOn") as Texture2D;
		NextBtnStyle.active.background = Resources.Load("NextOn") as Texture2D;
		
		//////Init Back Button Tex//////
		BackBtnStyle.normal.background = Resources.Load("BackOff") as Texture2D;
		BackBtnStyle.hover.background = Resources.Load("BackOn") as Texture2D;
		BackBtnStyle.active.background = Resources.Load("BackOn") as Texture2D;
		
		//////Init Start Button Tex//////
		StartBtnStyle.normal.background = Resources.Load("PlayOff") as Texture2D;
		StartBtnStyle.hover.background = Resources.Load("PlayOn") as Texture2D;
		StartBtnStyle.active.background = Resources.Load("PlayOn") as Texture2D;

		
		// GameObject.Find returns only active objects, and this runs before the SetActive calls
		// below, so the car named in PlayerCar must already be active in the scene.
		SelectedCar = GameObject.Find(GameControl.PlayerCar).transform;
		// These three checks are separate ifs. If PlayerCar matches none of them, all three models
		// keep their scene state and the Ferrari text stays.
		if(GameControl.PlayerCar == "FerrariEnzo"){
			FerrariEnzo.SetActive(true);
			Murcilago.SetActive(false);
			RoadStream.SetActive(false);
		}
		if(GameControl.PlayerCar == "Murcilago"){
			FerrariEnzo.SetActive(false);
			Murcilago.SetActive(true);
			RoadStream.SetActive(false);
			CarName = "Murcilago";
			// For example, 1200 coins makes isLocked true and the status "Get 1500 Coins to unlock
			// this Car".
			isLocked = CoinsCollected < MurcilagoCoins;
			CarStatus = isLocked ? "Get " + MurcilagoCoins + " Coins to unlock this Car" : "Top Speed 280 km/h";
		}
		if(GameControl.PlayerCar == "RoadStream"){
			FerrariEnzo.SetActive(false);
			Murcilago.SetActive(false);
			RoadStream.SetActive(true);
			CarName = "RoadStream";
			isLocked = CoinsCollected < RoadStreamCoins;
			CarStatus = isLocked ? "Get " + RoadStreamCoins + " Coins to unlock this Car" : "Top Speed 300 km/h";
		}
	}
	
	public virtual void Update() {
	// Turns half a degree per frame about world up, so the spin speed depends on the frame rate.
	SelectedCar.Rotate(Vector3.up*0.5f,Space.World);
	
	}
	
	public virtual void OnGUI() {
		
		// Both the width and the height of the title frame come from screen height (59 and 18
		// percent), placed 6 percent down.
		Rect TitleFrame_R = new Rect((0) * w,(6f * 0.01f) * h,(59f * 0.01f) * h,(18f * 0.01f) * h);
		GUI.BeginGroup(TitleFrame_R);
		
		int TitleFrame_Width = (int)(TitleFrame_R.width );
		int TitleFrame_Height = (int)(TitleFrame_R.height );
		GUI.DrawTexture(new Rect(0,0.5f*TitleFrame_Height,0.6f*TitleFrame_Width,0.6f*TitleFrame_Height),rightbarStyle);
		// MainGUI is one shared style that is changed before each label, so each label must set
		// its own size, colour and alignment. Sizes scale against a 480-pixel width using integer
		// maths: at 960 wide this gives 60.
		MainGUI.fontSize = 30 * Screen.width / 480;
		MainGUI.normal.textColor = Color.white;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect((0.15f*TitleFrame_Width),(0.2f*TitleFrame_Height),(0.6f * TitleFrame_Width),(0.2f * TitleFrame_Width)), CarName,MainGUI);
		
		MainGUI.fontSize = 40 * Screen.width / 480;
		MainGUI.normal.textColor = Color.yellow;
		GUI.Label(new Rect((0.3f*TitleFrame_Width),(0.2f*TitleFrame_Height),(0.6f * TitleFrame_Width),(0.2f * TitleFrame_Width)), CarStatus,MainGUI);
		GUI.EndGroup();
		
		
	
		// The coin frame takes the right 30 percent of the width. Its height is 9.9 percent of the
		// width, which keeps its aspect ratio on any resolution.
		Rect CoinsFrame_R = new Rect(w - 0.3f * w,(6f * 0.01f) * h,(30f * 0.01f) * w,(9.9f * 0.01f) * w);
		GUI.BeginGroup(CoinsFrame_R);
		
		int CoinsFrame_Width = (int)(CoinsFrame_R.width );
		int CoinsFrame_Height = (int)(CoinsFrame_R.height );
		
		GUI.DrawTexture(new Rect(0,0,(CoinsFrame_Width ),(CoinsFrame_Height )),rightbarStyle);
		
		GUI.DrawTexture(new Rect(CoinsFrame_Width*0.25f,
			   (0.2f * CoinsFrame_Height),
				(CoinsFrame_Height * 0.5f),
				(CoinsFrame_Height * 0.6f)),CoinsBarTex);
		
		
		
		MainGUI.fontSize = 20 * Screen.width / 480;
		MainGUI.normal.textColor = Color.white;
		MainGUI.alignment = TextAnchor.MiddleRight;
		// Concatenating with an empty string turns the integer total into label text.
		GUI.Label(new Rect(0.5f*CoinsFrame_Width,(0.1f*CoinsFrame_Height),(0.7f * CoinsFrame_Width),(0.26f * CoinsFrame_Width)),""+ CoinsCollected,MainGUI);
		
	
		GUI.EndGroup();
		
		
		//////Prev Button/////////////////////////
		if(GUI.Button(new Rect(0.005f * w,
					     0.4f * h,
						  (0.1f * w),
						  (0.11f * w)),"",PrevBtnStyle)){
			// Prev cycles Ferrari, RoadStream, Murcilago, Ferrari. The else-if chain allows one
			// step per click, because each branch changes PlayerCar, which later tests would read
			// again.
			if(GameControl.PlayerCar ==  "FerrariEnzo"){
				FerrariEnzo.SetActive(false);
				RoadStream.SetActive(true);
				GameControl.PlayerCar = "RoadStream";
				// The car is found again after its model is activated, because Find skips inactive
				// objects.
				SelectedCar = GameObject.Find(GameControl.PlayerCar).transform;
				CarName = "RoadStream";
					if( CoinsCollected >= RoadStreamCoins ){					
					    isLocked = false;
					   	CarStatus = "Top Speed 300 km/h";
					}else{					
					    isLocked = true;
					    CarStatus = "Get " + RoadStreamCoins + " Coins to unlock this Car";
					}
			}else if(GameControl.PlayerCar ==  "RoadStream"){
				RoadStream.SetActive(false);
				Murcilago.SetActive(true);
				GameControl.PlayerCar = "Murcilago";
				SelectedCar = GameObject.Find(GameControl.PlayerCar).transform;
				CarName = "Murcilago";
					if( CoinsCollected >= MurcilagoCoins ){
					    isLocked = false;
					    CarStatus = "Top Speed 280 km/h";
					}else{
					    isLocked = true;
					    CarStatus =  "Get " + MurcilagoCoins + " Coins to unlock this Car";
					}
			}else if(GameControl.PlayerCar ==  "Murcilago"){
				// The Ferrari has no coin threshold, so choosing it always clears the lock.
				isLocked = false;
				Murcilago.SetActive(false);
				FerrariEnzo.SetActive(true);
				GameControl.PlayerCar = "FerrariEnzo";
				SelectedCar = GameObject.Find(GameControl.PlayerCar).transform;
				CarName = "FerrariEnzo";
				CarStatus = "Top Speed 260 km/h";
			}
		}
		if(GUI.Button(new Rect(w - (0.1f * w) - (0.01f * w),
					(0.4f * h),
					(0.1f * w),
					(0.11f * w)),"",NextBtnStyle)){
			// Next cycles the other way: Ferrari, Murcilago, RoadStream, Ferrari.
			if(GameControl.PlayerCar ==  "FerrariEnzo"){
				FerrariEnzo.SetActive(false);
				Murcilago.SetActive(true);
				GameControl.PlayerCar = "Murcilago";
				SelectedCar = GameObject.Find(GameControl.PlayerCar).transform;
				CarName = "Murcilago";
					if( CoinsCollected >= MurcilagoCoins ){
						isLocked = false;
					    CarStatus = "Top Speed 280 km/h";
					}else{					
					    isLocked = true;
					    CarStatus = "Get " + MurcilagoCoins + " Coins to unlock this Car";
					}
			}else if(GameControl.PlayerCar ==  "Murcilago"){
				Murcilago.SetActive(false);
				RoadStream.SetActive(true);
				GameControl.PlayerCar = "RoadStream";
				SelectedCar = GameObject.Find(GameControl.PlayerCar).transform;
				CarName = "RoadStream";
					if( CoinsCollected >= RoadStreamCoins ){
						isLocked = false;
						CarStatus = "Top Speed 300 km/h";
					}else{
						isLocked = true;
						CarStatus = "Get " + RoadStreamCoins + " Coins to unlock this Car"; 
						}
			}else if(GameControl.PlayerCar == "RoadStream"){
					isLocked = false;
					RoadStream.SetActive(false);
					FerrariEnzo.SetActive(true);
					GameControl.PlayerCar = "FerrariEnzo";
					SelectedCar = GameObject.Find(GameControl.PlayerCar).transform;
					CarName = "FerrariEnzo";
					CarStatus = "Top Speed 260 km/h";	
			}
			
		}
		
		// The bottom bar spans the full width and the lowest 10 percent of the height. Child rects
		// inside the group are relative to it.
		Rect ButtonsFrame_R = new Rect((0) * w,h - 0.1f * h,(w),(10f) * 0.01f * h);
		
		GUI.BeginGroup(ButtonsFrame_R);
		int ButtonsFrame_Width = (int)(ButtonsFrame_R.width );
		int ButtonsFrame_Height = (int)(ButtonsFrame_R.height );
		
		if(GUI.Button(new Rect((0) * ButtonsFrame_Width,((0.1f * ButtonsFrame_Height)),(0.2f * ButtonsFrame_Width),(4.9f * 0.01f )* ButtonsFrame_Width),"",BackBtnStyle)){
			// Loads the first scene in the build list.
			Application.LoadLevel(0);
		}
		
		// This is rechecked in every OnGUI pass against the live coin total. While the current
		// car's threshold is unmet, the Play button is not drawn and the lock overlay stays.
		if(((GameControl.PlayerCar ==  "Murcilago" ) && (CoinsCollected < MurcilagoCoins)) || ((GameControl.PlayerCar ==  "RoadStream" ) && (CoinsCollected < RoadStreamCoins))){
			isLocked = true;
		}else{
			// Play sits in the right 27 percent of the bar. Its height is 6 percent of the bar
			// width.
			if(GUI.Button(new Rect(ButtonsFrame_Width- (0.27f * ButtonsFrame_Width),(0) * ButtonsFrame_Width,(0.27f * ButtonsFrame_Width),( 0.06f * ButtonsFrame_Width) ),"",StartBtnStyle)){
				isLocked = false;
				isLoading = true;
				// isLoading is set before the load call so that later OnGUI passes in this scene
				// draw the loading screen.
				Application.LoadLevel(2);
			}
		}
		
		GUI.EndGroup();
		
		// Drawn after the buttons so the lock image lies on top, centred on screen. Its height
		// uses width (0.4w) to keep the aspect ratio.
		if(isLocked){
			GUI.DrawTexture(new Rect( (w * 0.5f - (0.29f*w)*0.5f ),(h * 0.5f - (0.4f*w)*0.5f),(0.29f*w),(0.4f*w)),LockedTex);
		}
		if(isLoading){
			ShowLoading();
		}		
	}
	
	/// <summary>
	/// Covers the cached screen size with LoadingTex and centres a Loading label. Its font size
	/// comes from GameControl.GetFontSize.
	/// </summary>
	public virtual void ShowLoading() {
		GUI.DrawTexture(new Rect((0),(0),w,h),LoadingTex);
		MainGUI.fontSize = GameControl.GetFontSize(10);
		MainGUI.normal.textColor = Color.white;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect((0.5f*w - (0.5f*w*0.5f)),(0.5f*h-(0.1f*w)*0.5f),(0.5f * w),(0.1f * w)), "Loading...",MainGUI);
	}
}
