/*
 * Runs the in-race screen of a bike game: each frame Update turns touches on the boost button into
 * a shared boost flag and holds the bike's speed, while OnGUI draws one of four screens picked by
 * GameState (HUD, pause, game over, loading). Start loads every texture and button style and
 * builds the LeanTween rectangles that OnGUI reads. A dialog opens by setting StartAnimation, so
 * its next draw launches slide and fade tweens whose end calls OnAnimEnd to freeze time or go back
 * to RUNNING. Coins and best scores are kept in PlayerPrefs, and coroutines post player and score
 * forms to an online score service and read its XML replies.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

[System.Serializable]
public class GameGUI: MonoBehaviour
{

	public GUIStyle MainGUI;
	
	/// <summary>
	/// Read once in Start, and every screen-relative rectangle in this class is built from these
	/// two values.
	/// </summary>
	int w,h; //width and height of screen
	
	
	/// <summary>
	/// Picks which screen OnGUI draws; the pause button, game-over path, OnAnimEnd and the restart
	/// and menu buttons change it.
	/// </summary>
	GameStates GameState= GameStates.RUNNING;
	
	GameObject target; //Player Bike
	
	string PlayerName = "Player 1"; //Default PlayerName
	
	/// <summary>
	/// These flags and lblString are set by CreatePlayer's reply handling: ShowDialog and lblString
	/// when the name is taken, MainDialog when the player was created.
	/// </summary>
	bool ShowDialog; //used to show dialogs
	bool MainDialog;
	bool PauseDialog;
	bool isLoading;
	string lblString = "Enter Name";
	
	/// <summary>
	/// Whole units per second, truncated from the bike's velocity magnitude in Update; it drives
	/// both the speed clamp and the speedometer needle angle.
	/// </summary>
	int currentSpeed; // used in HUD
	Texture2D LoadingTex;
	Texture2D DialogBgTex;
	Texture2D PauseDlgTex;
	Texture2D PauseBgTex;
	Texture2D BigFrameTex;
	Texture2D SmallFrameTex;
	Texture2D GameOverBgTex;
	Texture2D CoinsCollectedTex;
	Texture2D OverallTopScoreTex;
	
	Texture2D LeaderBoardsTex;
	Texture2D PlayerTopScoreTex;
	Texture2D PlayerScoreTex;
	Texture2D NameDlgTex;
	
	public GUIStyle ResumeBtnStyle;
	public GUIStyle MenuBtnStyle;
	public GUIStyle RestartBtnStyle;
	
	public GUIStyle GOMenuBtnStyle;
	public GUIStyle GORestartBtnStyle;
	public GUIStyle SubmitBtnStyle;
	public GUIStyle NameTfStyle;
	public GUIStyle LeaderBoardsStyle;
	public GUIStyle PauseBtnStyle;
	public GUIStyle CameraBtnStyle;
	//HUD elements
	public Texture2D BoostBtnTex;
	Texture2D SpeedMeterNeedle;
	Texture2D SpeedOMeter;
	Texture2D HudBg1;
	Texture2D HudBg2;
	Texture2D Life;

	public Rect BoostBtnRect;
	public Rect BarFrameRect;
	public Rect BarInnerRect;

	public Texture2D BoostBtnSelectedTex;
	public Texture2D BoostBarFrameTex;
	public Texture2D BoostBarRedTex;
	public Texture2D BoostBarBrownTex;
	public Texture2D BoostBarGreenTex;
	
	public GameObject mainCamera;
	public CameraSmoothFollow cameraScript;
	
	
	/// <summary>
	/// Checked with GameControl.life in BikeCrashed so the game-over steps there run only while it
	/// is false.
	/// </summary>
	float StartTime;
	bool CrashTimeNoted;
	
	/// <summary>
	/// LeanTween rectangles whose position and alpha are tweened over time; the dialogs read .rect
	/// on every draw, so they follow the running tween.
	/// </summary>
	LTRect DialogsBgRect;
	LTRect PauseDlgRect;
	LTRect GOBigFrameRect;
	LTRect GOSmallFrameRect;

	/// <summary>
	/// One-shot trigger: the next pause or game-over draw starts its opening tweens and clears it,
	/// so the tweens are not restarted on every OnGUI call.
	/// </summary>
	bool StartAnimation= true;
	/// <summary>
	/// Set by the Resume button so that the same draw starts the slide-out tween for the pause
	/// dialog.
	/// </summary>
	bool EndAnimation;
	
	bool ShowAds;
	

	

	public int BoostBarCount;

	
	//---------------------------------------------------
	
	public float t = 0.0f;
	public float ww = 0.0f;
	
	
	//-------------------------
	
	
	void Start(){
		
		// timeScale is global and survives level loads, and OnAnimEnd sets it to 0 when a dialog
		// finishes opening, so a new race has to restore it.
		Time.timeScale = 1;
		w = Screen.width;
		h = Screen.height;
		
		
		//gets a reference to the players bike
		target = GameObject.Find(GameControl.PlayerCar);
		
		
		

		// Resources.Load returns null for a missing asset, and the as-cast keeps that null rather
		// than throwing.
		SpeedMeterNeedle = Resources.Load("Needle") as Texture2D;
		SpeedOMeter = Resources.Load("SpeedMeter") as Texture2D;
		
		HudBg1 = Resources.Load("HUD1") as Texture2D;
		HudBg2 = Resources.Load("HUD2") as Texture2D;
		Life = Resources.Load("life") as Texture2D;
		
		PauseBtnStyle.normal.background = Resources.Load("Pause") as Texture2D;
		PauseBtnStyle.hover.background = Resources.Load("Pause") as Texture2D;
		PauseBtnStyle.active.background = Resources.Load("Pause") as Texture2D;
		
		CameraBtnStyle.normal.background = Resources.Load("Camera") as Texture2D;
		CameraBtnStyle.hover.background = Resources.Load("Camera") as Texture2D;
		CameraBtnStyle.active.background = Resources.Load("Camera") as Texture2D;
		LoadingTex = Resources.Load("LoadingBg") as Texture2D;
		DialogBgTex = Resources.Load("DialogBackground") as Texture2D;
		PauseDlgTex = Resources.Load("PauseDlgBg") as Texture2D;
		PauseBgTex = Resources.Load("PauseBg") as Texture2D;
		BigFrameTex = Resources.Load("BigFrameBg") as Texture2D;
		SmallFrameTex = Resources.Load("SmallFrameBg") as Texture2D;
		GameOverBgTex = Resources.Load("GameOverBg") as Texture2D;
		CoinsCollectedTex = Resources.Load("CoinsCollected") as Texture2D;
		OverallTopScoreTex = Resources.Load("OverallTopScore") as Texture2D;
		LeaderBoardsTex = Resources.Load("LeaderboardsTitle") as Texture2D;
		PlayerTopScoreTex = Resources.Load("PlayerTopScore") as Texture2D;
		PlayerScoreTex = Resources.Load("PlayerScore") as Texture2D;
		NameDlgTex = Resources.Load("PopupNameBg") as Texture2D;
		
		// Each button style shows its Off texture at rest and its On texture on hover and press.
		ResumeBtnStyle.normal.background = Resources.Load("ResumeOff") as Texture2D;
		ResumeBtnStyle.hover.background = Resources.Load("ResumeOn") as Texture2D;
		ResumeBtnStyle.active.background = Resources.Load("ResumeOn") as Texture2D;
		
		MenuBtnStyle.normal.background = Resources.Load("MenuOff") as Texture2D;
		MenuBtnStyle.hover.background = Resources.Load("MenuOn") as Texture2D;
		MenuBtnStyle.active.background = Resources.Load("MenuOn") as Texture2D;
		
		RestartBtnStyle.normal.background = Resources.Load("RestartOff") as Texture2D;
		RestartBtnStyle.hover.background = Resources.Load("RestartOn") as Texture2D;
		RestartBtnStyle.active.background = Resources.Load("RestartOn") as Texture2D;
		
		SubmitBtnStyle.normal.background = Resources.Load("SubmitOff") as Texture2D;
		SubmitBtnStyle.hover.background = Resources.Load("SubmitOn") as Texture2D;
		SubmitBtnStyle.active.background = Resources.Load("SubmitOn") as Texture2D;
		
		NameTfStyle.normal.background = Resources.Load("TextBg") as Texture2D;
		
		GOMenuBtnStyle.normal.background =Resources.Load("GOMenuOff") as Texture2D;
		GOMenuBtnStyle.hover.background =Resources.Load("GOMenuOn") as Texture2D;
		GOMenuBtnStyle.active.background =Resources.Load("GOMenuOn") as Texture2D;
		
		GORestartBtnStyle.normal.background =Resources.Load("GORestartOff") as Texture2D;
		GORestartBtnStyle.hover.background =Resources.Load("GORestartOn") as Texture2D;
		GORestartBtnStyle.active.background =Resources.Load("GORestartOn") as Texture2D;
		
		LeaderBoardsStyle.normal.background = Resources.Load("LeaderOff") as Texture2D;
		LeaderBoardsStyle.hover.background = Resources.Load("LeaderOn") as Texture2D;
		LeaderBoardsStyle.active.background = Resources.Load("LeaderOn") as Texture2D;
		//----------------
		//Boost Button
		BoostBtnRect = new Rect(0.8f*w, 0.65f*h, 0.2f*w, 0.2f*w);
		BarFrameRect = new Rect(0.8f*w, 0.65f*h, 0.1f*w, 0.4f*w);
		BarInnerRect = new Rect(0.8f*w, 0.65f*h, 0.2f*w, 0.2f*w);
		
		BoostBtnTex = Resources.Load("Boost") as Texture2D;
		BoostBtnSelectedTex = Resources.Load("BoostSelected") as Texture2D;
		BoostBarFrameTex = Resources.Load("BarFrame") as Texture2D;
		BoostBarRedTex = Resources.Load("BarRed") as Texture2D;
		BoostBarBrownTex = Resources.Load("BarBrown") as Texture2D;
		BoostBarGreenTex = Resources.Load("BarGreen") as Texture2D;
		//--------------
		
		mainCamera = GameObject.Find("Camera");
		// The camera mode button in ShowHUD changes height and distance on this component.
		cameraScript = (CameraSmoothFollow)(mainCamera.transform.GetComponent("CameraSmoothFollow"));
		
		
		//LeanTween Stuff-------------------------
		//Dialogs Background Panel
		DialogsBgRect = new LTRect(0, 0, w, h);
		// Starts just off the right edge (x = w) and is as wide as 0.98 of the screen height;
		// ShowPauseDialog slides it in until its right edge meets the screen's, for 1280x720 to x
		// = 574.4.
		PauseDlgRect = new LTRect(w, 0, 0.98f*h, h);
		
		
		// The big frame waits one screen height above the top and drops to y = 0; the small frame
		// waits off the right edge and slides in to x = 0.74h.
		GOBigFrameRect = new LTRect(0.1f*h, -h, 0.99f*h, h);
		GOSmallFrameRect = new LTRect(w, 0.2f*h, 0.67f*h, 0.6f*h);
		
		ShowAds = false;

		

		
	}
	
	
	
	/// <summary>
	/// Crash handling runs first, then speed is read and touches update the boost flag before that
	/// flag is used to set the speed for this frame.
	/// </summary>
	void Update(){
		//If the player fell
		if(GameControl.GetInstance().isCrashed)
		 	StartCoroutine(BikeCrashed());
		//gets current speed of bike
		currentSpeed = (int) target.rigidbody.velocity.magnitude;

		// Touch positions have their origin at the bottom left and GUI rectangles at the top left,
		// so y is flipped: on a 720-high screen a touch at y = 100 tests as 620.
		Touch[] myTouches = Input.touches;
        for(int i = 0;i<Input.touchCount;i++){
			// A touch still down inside the boost rectangle turns boost on; a touch ending or
			// cancelled anywhere turns it off, so with several touches the last one handled this
			// frame decides.
			if(myTouches[i].phase != TouchPhase.Ended && myTouches[i].phase != TouchPhase.Canceled){
						Vector2 touchpos = new Vector2( myTouches[i].position.x, Screen.height-myTouches[i].position.y );
						
											
						if (BoostBtnRect.Contains(touchpos)){
							GameControl.isBoosted = true;
						
						}
			}
			else if(myTouches[i].phase == TouchPhase.Ended || myTouches[i].phase == TouchPhase.Canceled)
			{
				GameControl.isBoosted =false;
			}
		}
		
		// Boost raises the target speed to TopSpeed; without boost, a bike going faster than
		// NormalSpeed is reset to NormalSpeed straight along z, which also drops any x and y
		// velocity.
		if(GameControl.isBoosted)
			GameControl.GetInstance().Speed = GameControl.GetInstance().TopSpeed;
		else if(currentSpeed > GameControl.GetInstance().NormalSpeed)
		{
			GameControl.GetInstance().Speed = GameControl.GetInstance().NormalSpeed;
			target.rigidbody.velocity = new Vector3(0,0,GameControl.GetInstance().NormalSpeed);
		}
	}
	
	//------------------
   
	 /**
	  * Co-routines in Unity is usually used for asynchronous operations that
	  * will be completed after a few frames of the game
	  * 
	  * 
	  * Use this to pause a game for a while then do 
	  * something after that
	  * 
	 */
	public IEnumerator BikeCrashed()
	{
		
		// Runs only once lives are used up: the game-over screen is armed with StartAnimation, and
		// life is put back to 3 for the next run.
		if(!CrashTimeNoted && GameControl.life == 0)
		{
			StartAnimation= true;
			GameState = GameStates.OVER;
			
			GameControl.life = 3;

			AdsManager.ShowHeyzapInterstitial();
		}
		// WaitForSeconds counts scaled time, so the audio pause comes one game second after the
		// crash is handled.
		yield return new WaitForSeconds(1);
		AudioListener.pause = true;
	}
	
	void OnGUI()
	{
		float alpha=1;
        // Alpha is forced back to full on every GUI pass before the current screen is drawn.
        Color color=GUI.color;
        color.a = alpha;
        GUI.color=color;
		
		switch(GameState)
		{
			
				//HUD GUI
				case GameStates.RUNNING: ShowHUD(); break;
				case GameStates.PAUSED: ShowPauseDialog(); break;
				case GameStates.OVER: ShowGameOverDialog(); break;
				case GameStates.LOADING: ShowLoading(); break;
			
		}
	
		
	}


	/// <summary>
	/// Runs on every OnGUI pass while GameState is OVER; the opening tweens start only on the first
	/// pass.
	/// </summary>
	public void ShowGameOverDialog()
	{
		
		if(StartAnimation)
		{
			StartAnimation=false;
			
			// The near-instant tween makes the backdrop transparent first, then after half a
			// second it fades back in over half a second.
			LeanTween.alpha(DialogsBgRect, 0, 0.001f);
			LeanTween.alpha(DialogsBgRect, 1, 0.5f).setDelay(0.5f);
			
			LeanTween.move(GOBigFrameRect, new Vector2(GOBigFrameRect.rect.x, 0), 1f).setEase(LeanTweenType.easeOutQuad);
			// The small frame's tween finishes with PAUSED, so OnAnimEnd freezes time once the
			// frames are in place while GameState stays OVER.
			LeanTween.move(GOSmallFrameRect, new Vector2(0.74f*h, GOSmallFrameRect.rect.y), 1f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object state) => OnAnimEnd((GameStates)state)).setOnCompleteParam(GameStates.PAUSED);
			
			
		}
		 
		// PlayerPrefs holds the stored best; with no key yet the best counts as 0.
		int bestScore = 0; int todaysScore = GameControl.score; //today's score
		if(PlayerPrefs.HasKey(GameControl.BEST_SCORE_KEY))
			bestScore =PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
		// After the first pass saves the new best, bestScore equals todaysScore, so the save and
		// the leaderboard post do not repeat on later frames.
		if (bestScore < todaysScore){
			
			PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY,todaysScore);
			PlayerPrefs.Save();
			
			if(CheckInternet()){ LeaderBoardsManager.Instance.PostScore(todaysScore);
			}
			
		}
		
		

		string score_collected = "" + GameControl.coins; //coins collected
		string todays_score = "" + todaysScore; // today's score
		// Shows the larger of this run's score and the stored best.
		string best_score = "" + ((bestScore <= todaysScore ? todaysScore:bestScore));
		string game_bestscore = "" + PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY);
		
		GUI.DrawTexture(new Rect(DialogsBgRect.rect), GameOverBgTex);
		
		// Rectangles inside a group are relative to the frame's current tweened position, and ww
		// and hh scale the contents to the frame's size.
		GUI.BeginGroup(new Rect(GOBigFrameRect.rect));
		int ww = (int)GOBigFrameRect.rect.width;
		int hh = (int)GOBigFrameRect.rect.height;
		GUI.DrawTexture(new Rect( 0 , 0, ww, hh), BigFrameTex);
		GUI.DrawTexture(new Rect( 0.24f*ww, 0.3f*hh, 0.4f*ww, 0.1f*hh ), CoinsCollectedTex);
		GUI.DrawTexture(new Rect( 0.39f*ww, 0.6f*hh, 0.38f*ww, 0.087f*hh ), LeaderBoardsTex);
		MainGUI.fontSize = GameControl.GetFontSize(25);
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0.3f*ww,0.4f*hh,0.35f*ww,0.1f*hh), ""+score_collected, MainGUI);
		
		if(GUI.Button(new Rect(0.52f*ww, 0.74f*hh, 0.2f*hh,0.08f*hh), "", LeaderBoardsStyle))
		{
			//Show Leaderboards
			LeaderBoardsManager.Instance.ShowScore();
			
		}
			
		
		
		// Coins are added to the saved total before game data is reset, then level 2 is loaded
		// again for a new run.
		if(GUI.Button(new Rect(0.46f*ww,0.9f*hh, 0.25f*ww,0.071f*hh ), "", GORestartBtnStyle))
		{
			Time.timeScale = 1;
			GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			
			Application.LoadLevel(2); //Restarts game
		}
		
		// Same steps as restart, but it loads level 1 instead.
		if(GUI.Button(new Rect(0.69f*ww,0.9f*hh, 0.25f*ww,0.071f*hh ), "", GOMenuBtnStyle))
		{
			if(!ShowAds)ShowAds = true;
			GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			
			Time.timeScale = 1;
			Application.LoadLevel(1);
			
		}
		GUI.EndGroup();
		
		
		// Offsets here are relative to the small frame's own position while it slides in.
		GUI.BeginGroup(new Rect(GOSmallFrameRect.rect));
		int www = (int)GOSmallFrameRect.rect.width;
		int hhh = (int)GOSmallFrameRect.rect.height;
		GUI.DrawTexture(new Rect( 0 , 0, www, hhh), SmallFrameTex);
		GUI.DrawTexture(new Rect( 0.34f*www, 0.25f*hhh, 0.45f*www, 0.13f*hhh ), PlayerScoreTex);
		GUI.DrawTexture(new Rect( 0.4f*www, 0.55f*hhh, 0.5f*www, 0.2f*hhh ), PlayerTopScoreTex);
		GUI.Label(new Rect(0.22f*ww,0.22f*hh,0.35f*ww,0.1f*hh), ""+todays_score, MainGUI);
		GUI.Label(new Rect(0.28f*ww,0.44f*hh,0.35f*ww,0.1f*hh), ""+best_score, MainGUI);
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Runs each OnGUI pass while GameState is PAUSED; the slide-in ends with PAUSED, which makes
	/// OnAnimEnd stop time.
	/// </summary>
	public void ShowPauseDialog()
	{
		if(StartAnimation)
		{
			StartAnimation=false;
			
			LeanTween.alpha(DialogsBgRect, 1, 0.5f);
			LeanTween.move(PauseDlgRect, new Vector2(w-0.98f*h,PauseDlgRect.rect.y), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object state) => OnAnimEnd((GameStates)state)).setOnCompleteParam(GameStates.PAUSED);
		}
		
		GUI.DrawTexture(new Rect(DialogsBgRect.rect), PauseBgTex);
		
		GUI.BeginGroup(new Rect(PauseDlgRect.rect));
		int ww = (int)PauseDlgRect.rect.width;
		int hh = (int)PauseDlgRect.rect.height;
		GUI.DrawTexture(new Rect( 0 , 0, ww, hh), PauseDlgTex);
		
		// Resume restores time at once so the slide-out tween can play, and brings sound back only
		// when volume is on.
		if(GUI.Button(new Rect(0.2f*ww, 0.3f*hh, 0.464f*ww,0.1f*ww ), "", ResumeBtnStyle))
		{
			Time.timeScale = 1;
			EndAnimation = true;
			
			if(GameControl.GetInstance().VolumeOn)
				AudioListener.pause =false;
		}
		if(GUI.Button(new Rect(0.26f*ww,0.43f*hh, 0.464f*ww,0.1f*ww ), "", MenuBtnStyle))
		{
			if(!ShowAds)
				ShowAds = true;
			Application.LoadLevel(1);
			GameState = GameStates.LOADING;
				
			GameControl.GetInstance().ResetGameData();
		}
		if(GUI.Button(new Rect(0.32f*ww,0.56f*hh, 0.464f*ww,0.1f*ww ), "", RestartBtnStyle))
		{
			
			Time.timeScale = 1;
			GameState = GameStates.LOADING;
			GameControl.GetInstance().ResetGameData();
			Application.LoadLevel(2); //Restarts game
		}
		GUI.EndGroup();
		
		// Handled after the buttons so a Resume press starts the slide-out in the same draw; its
		// end passes RUNNING, and OnAnimEnd then switches back to the HUD.
		if(EndAnimation)
		{
			EndAnimation=false;
			LeanTween.alpha(DialogsBgRect,0, 0.5f);
			LeanTween.move(PauseDlgRect, new Vector2(w, PauseDlgRect.rect.y), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object state) => OnAnimEnd((GameStates)state)).setOnCompleteParam(GameStates.RUNNING);
			
		}
		
	}
	
	/// <summary>
	/// Called when a dialog tween ends: RUNNING sets GameState back, PAUSED freezes time and shows
	/// an interstitial ad, and any other state does nothing.
	/// </summary>
	public void OnAnimEnd(GameStates state)
	{
		switch (state)
		{

			case GameStates.RUNNING: GameState = state;
			break;
			case GameStates.PAUSED: 
			Time.timeScale = 0;
			AdsManager.ShowLeadboltInterstial();
			break;
		}
	}
	
	/// <summary>
	/// Centres a label half the screen wide and a tenth as tall: on 1280x720 it is 640x128 at (320,
	/// 296).
	/// </summary>
	public void ShowLoading(){
		GUI.DrawTexture(new Rect(0, 0, w, h), LoadingTex);
		MainGUI.fontSize= GameControl.GetFontSize(10);
		MainGUI.normal.textColor = Color.white;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(w*0.5f-(w*0.5f)*0.5f, h*0.5f-(w*0.1f)*0.5f, w * 0.5f, w*0.1f), "Loading...", MainGUI);
	}
	
	/// <summary>
	/// Adds this run's coins to the stored total; PlayerPrefs.GetInt gives 0 for a missing key, so
	/// the first save stores just this run's coins.
	/// </summary>
	public void SaveCoins()
	{
		int temp = GameControl.coins + PlayerPrefs.GetInt(GameControl.COINS_KEY);
		PlayerPrefs.SetInt(GameControl.COINS_KEY, temp);
		PlayerPrefs.Save();
	}
	
	public void ShowHUD()
	{
		
		// Read once so the boost button texture matches the flag Update set this frame.
		bool boost;
		boost = GameControl.isBoosted;

		MainGUI.fontSize= GameControl.GetFontSize(25);
		MainGUI.fontStyle = FontStyle.Italic;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.DrawTexture(new Rect(0, 0, 0.25f*w,0.08f*w), HudBg1);
		GUI.DrawTexture(new Rect(w-0.29f*w, 0, 0.29f*w,0.08f*w), HudBg2);
		GUI.DrawTexture(new Rect(0.01f*w, 0.31f*h, 0.086f*w,0.07f*w), Life);
		
        GUI.Label(new Rect(0.01f*w, 0.015f*h, 0.19f*w,0.1f*h), ""+GameControl.score, MainGUI);
		GUI.Label(new Rect(0.81f*w, 0.015f*h, 0.16f*w,0.1f*h), ""+GameControl.coins, MainGUI);
		GUI.Label(new Rect(0*w, 0.35f*h, 0.1f*w,0.01f*h), ""+GameControl.life, MainGUI);

		// Pressing pause arms the pause dialog's opening tween, mutes audio and shows an ad; time
		// keeps running until that tween ends.
		if(GUI.Button(new Rect(w - 0.06f*w, 0.15f*h, 0.06f*w, 0.049f*w),"", PauseBtnStyle)){
			AdsManager.ShowLeadboltInterstial();
			AudioListener.pause =true;
			StartAnimation=true;
			
			GameState = GameStates.PAUSED;
			LeanTween.alpha(DialogsBgRect, 0, 0.5f);
			
		}
		//Camera Buttons
		if(GUI.Button(new Rect(0.02f*w, 0.15f*h, 0.06f*w, 0.05f*w),"", CameraBtnStyle)){
			
			// Each press cycles the view 8/20 to 5/0 to 15/15 and back to 8/20 by height and
			// distance; while crashed, or at any other height, a press gives 8/20.
			if(cameraScript.height==8 && !GameControl.GetInstance().isCrashed)
			{
				cameraScript.height=5;
				cameraScript.distance=0;
			}
			else if(cameraScript.height==5 && !GameControl.GetInstance().isCrashed)
			{
				cameraScript.height=15;
				cameraScript.distance=15;
			}
			else{
				cameraScript.height=8;
				cameraScript.distance=20;
			}
		}
		//BOOST Button
		if (boost){
			GUI.DrawTexture(BoostBtnRect, BoostBtnSelectedTex);
		}
			
		else{
			GUI.DrawTexture(BoostBtnRect, BoostBtnTex);
		}
		
		//---------SPEEDOMETER------------
		Rect RectSpeedOMeter = new Rect(0.03f*w, 0.65f*h, 0.32f*h, 0.32f*h);
		GUI.BeginGroup(RectSpeedOMeter);
		float wwSO = RectSpeedOMeter.width;
		float hhSO = RectSpeedOMeter.height;
		
		Rect SpeedOMeterRect = new Rect(0,0,hhSO, hhSO);
		GUI.DrawTexture(SpeedOMeterRect, SpeedOMeter ); // background
		
		Rect SpeedOMeterNeedleRect = new Rect(((0.5f*wwSO)-((0.06f*hhSO)*0.5f)), ((0.5f*hhSO) - (0.38f*hhSO)),0.06f*hhSO, 0.4f*hhSO);
		Vector2 SpeedOMeterCenter = new Vector2(0.5f*hhSO, 0.5f*hhSO);
		// The needle angle is speed times 0.78 minus 140 degrees: at 0 it is turned 140 degrees
		// anticlockwise, at 100 it is at -62, and at 180 it points almost straight up.
		GUIUtility.RotateAroundPivot(currentSpeed *  0.78f - 140, SpeedOMeterCenter);
		
		// This copy is taken after the rotation, so putting it back after the needle leaves
		// GUI.matrix rotated.
		Matrix4x4 matrixBackUp = GUI.matrix;
		//-----needle--------
		GUI.DrawTexture(SpeedOMeterNeedleRect, SpeedMeterNeedle ); // needle
		GUI.matrix = matrixBackUp;
		GUI.EndGroup();
		

	}
	
	/*
	 *	CreatePlayer simply creates a player but is only called once.
	 *	CreatePlayer also checks if the username already exists on the server
	 *	
	 * */
	public  IEnumerator CreatePlayer (string PName)
	{
		
		//POST Request
		string url = "https://api.scoreoid.com/v1/createPlayer";
		
		// Sends the player's name and current score as a form and asks for an XML reply.
		WWWForm form = new WWWForm();
		form.AddField( "api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", PName);
		form.AddField ("score", GameControl.score);
		form.AddField ("unique_id", "2");
		
		WWW www = new WWW( url, form );
		
		// The coroutine pauses here until the request finishes, with or without an error.
		yield return www;
		
		if (www.error == null)
		{
			//Request successful
			//Now let's store this username in PlayerPrefs
			XmlDocument xml = new XmlDocument();
			// With no resolver the parser does not fetch any external DTD or entity named in the
			// reply.
			xml.XmlResolver = null;
			xml.LoadXml( www.text );
			
			XmlNodeList NodesLst = xml.GetElementsByTagName("error");
			
			// An error element in the reply means the player was not created; only the exact
			// duplicate-name message gets a response, and any other error ends the coroutine
			// silently.
			if(NodesLst.Count > 0) //meaning there's an error
			{
				var Error = NodesLst[0].InnerText;
				
				
				
				if (Error.Equals("A player with that username already exists"))//Name exists
				{
					//Create UI for asking the player to enter a different name
					ShowDialog = true;
					lblString = PName + " already exists enter another name.";
					
				}
				
				
			}
			else
			{
				Debug.Log("Request Completed!: " + www.text);
				// Saves the name and a flag that the player now exists, then raises MainDialog.
				PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY, PName);
				PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 1);//Saves that the player exists.
				PlayerPrefs.Save();
				MainDialog= true;
			}
			
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	
	}
	
	
	/**
	 * 
	 * This function sends the current players score to the server
	 * */
	
	
	
	public IEnumerator SendScore(string PName)
	{
		Debug.Log ("Sending Score");
		
		
		
		string url = "https://api.scoreoid.com/v1/createScore";
		
		WWWForm form = new WWWForm();
		form.AddField( "api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", PName);
		form.AddField ("score", GameControl.score);
		

		
		WWW www = new WWW( url, form );
		
		yield return www;
		if (www.error == null)
		{
			Debug.Log("request completed!: "+ www.text );
				
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
		
		
   	}
	
	/// <summary>
	/// Asks for the player with a fixed username and only logs the reply.
	/// </summary>
	public IEnumerator GetPlayer()
	{

		
		string url = "https://api.scoreoid.com/v1/getPlayer";
		
		WWWForm form = new WWWForm();
		form.AddField( "api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		
		form.AddField("username", "DefaultPlayer");
		
		WWW www = new WWW( url, form );
		
		yield return www;
		if (www.error == null)
		{
			Debug.Log("request completed!: "+ www.text );
				
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
		
		
   	}
	
	public IEnumerator GetBestScore()
	{
		
		string url = "https://api.scoreoid.com/v1/getBestScores";
		
		WWWForm form = new WWWForm();
		form.AddField( "api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		// The reply is ordered by score and limited to one entry, so the first player and score
		// elements are the game's overall best.
		form.AddField("order_by", "score");
		form.AddField("limit", "1");
		
		WWW www = new WWW( url, form );
		
		yield return www;
		if (www.error == null)
		{
			Debug.Log("request completed!: "+ www.text );
			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.LoadXml( www.text );
			
			// A game with no scores yet answers with no player, and there is no best to store.
			if(xml.GetElementsByTagName("player").Count == 0) yield break;
			var game_player = xml.GetElementsByTagName("player")[0].Attributes.GetNamedItem("username").Value;
			// int.Parse throws if the score attribute is not a whole number, which ends the
			// coroutine before anything is stored.
			int game_bestscore = int.Parse(xml.GetElementsByTagName("score")[0].Attributes.GetNamedItem("score").Value);
			
			
			// The stored best score is the value ShowGameOverDialog reads from GAME_BESTSCORE_KEY.
			PlayerPrefs.SetString(GameControl.GAME_BESTSCORED_PLAYER_KEY, game_player);
			PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY, game_bestscore);
			PlayerPrefs.Save();
				
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
		
		
   	}
	
	public bool CheckInternet()
	{
		if(Network.player.ipAddress.ToString()!= "0.0.0.0")
			return true;
		else
			return false;
	}

	
}
