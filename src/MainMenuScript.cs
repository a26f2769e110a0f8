/*
 * Draws the main menu every GUI frame with Unity's immediate-mode GUI: a sound toggle, play, rate,
 * more-apps, share and exit buttons, and a loading overlay. Start loads textures from Resources
 * into the button styles and builds screen-proportional rectangles, so it must run before OnGUI
 * reads them. OnGUI stretches the background, calls MapMenu, then draws ShowLoading on top once
 * isLoading is set. The toggle's state is written to GameControl's VolumeOn every frame, and Play
 * sets isLoading and loads scene index 1.
 */
using UnityEngine;
[System.Serializable]
public class MainMenuScript : MonoBehaviour
{
    private int w;
    private int h;
    public GUITexture BackgroundTexture;
    private Texture ShareTex;
    private Texture TitleTex;
    private Texture LoadingTex;
    private bool showShare = false;
    public GUIStyle MainGUI;
    public GUIStyle AboutMoreAppsStyle;
    public GUIStyle BackButtonStyle;
    public GUIStyle PlayBtnStyle;
    public GUIStyle ShareBtnStyle;
    public GUIStyle RateBtnStyle;
    public GUIStyle MoreAppsStyle;
    public GUIStyle ExitBtnStyle; 
    public GUIStyle SoundBtnStyle;   
    private bool firstStart = true;
    private bool isLoading = false;
    private Texture2D linesStyle;
    private LTRect AboutWindowRect;
    private LTRect LevelButton;
    private LTRect SoundBtnRect;
    private LTRect TileRect;
    private LTRect PlayBtnRect;
    private LTRect ShareBtnRect;
    private LTRect RateBtnRect;
    private LTRect MoreAppsBtnRect;
    private LTRect ExitBtnRect;
    private LTRect linesRect;
    private Texture SoundOn;
    private Texture SoundOff;
    public bool sound;
    public void Start ()
    {
		AdsManager.ShowBanner();
		AdsManager.ShowAdmobInterstitial();
        // Screen size is read once here, so rectangles built from w and h do not follow later
        // resolution or orientation changes.
        w = Screen.width;
        h = Screen.height;
        // Sound starts on each time this menu starts, so the first MapMenu call writes VolumeOn as
        // true.
        sound = true;
        ShareTex = Resources.Load("Share") as Texture;
        TitleTex = Resources.Load("Title") as Texture;
        LoadingTex = Resources.Load("LoadingBg") as Texture;
        SoundOn = Resources.Load("btnSound") as Texture;
        SoundOff = Resources.Load("btnSoundPressed") as Texture;
        // Each style gets its pressed image for hover and active so the button swaps image while
        // touched; the casts throw if a loaded asset is not a Texture2D.
        AboutMoreAppsStyle.normal.background = (Texture2D)Resources.Load("moreApps");
        AboutMoreAppsStyle.hover.background = (Texture2D)Resources.Load("moreAppsPressed");
        AboutMoreAppsStyle.active.background = (Texture2D)Resources.Load("moreAppsPressed");
        BackButtonStyle.normal.background = (Texture2D)Resources.Load("BackOff");
        BackButtonStyle.hover.background = (Texture2D)Resources.Load("BackOn");
        BackButtonStyle.active.background = (Texture2D)Resources.Load("BackOn");    
        PlayBtnStyle.normal.background = (Texture2D)Resources.Load("btnPlay");
        PlayBtnStyle.hover.background = (Texture2D)Resources.Load("btnPlayPressed");
        PlayBtnStyle.active.background = (Texture2D)Resources.Load("btnPlayPressed");
        ShareBtnStyle.normal.background = (Texture2D)Resources.Load("btnShare");
        ShareBtnStyle.hover.background = (Texture2D)Resources.Load("btnSharePressed");
        ShareBtnStyle.active.background = (Texture2D)Resources.Load("btnSharePressed");
        RateBtnStyle.normal.background = (Texture2D)Resources.Load("btnRate");
        RateBtnStyle.hover.background = (Texture2D)Resources.Load("btnRatePressed");
        RateBtnStyle.active.background = (Texture2D)Resources.Load("btnRatePressed");
        MoreAppsStyle.normal.background = (Texture2D)Resources.Load("btnMoreApps");
        MoreAppsStyle.hover.background = (Texture2D)Resources.Load("btnMoreAppsPressed");
        MoreAppsStyle.active.background = (Texture2D)Resources.Load("btnMoreAppsPressed");
        // Only the normal state is set here because MapMenu replaces it every frame with SoundOn
        // or SoundOff.
        SoundBtnStyle.normal.background = (Texture2D)Resources.Load("btnSound");
        ExitBtnStyle.normal.background = (Texture2D)Resources.Load("btnExit");
        ExitBtnStyle.active.background = (Texture2D)Resources.Load("btnExit");
        linesStyle = (Texture2D)Resources.Load("lines");
        AboutWindowRect = new LTRect(0 ,0 ,w, h);
        // Sizes scale with screen width: on 1280x720 this rect sits at (1152, 21.6) and is 76.8 by
        // 64.
        SoundBtnRect = new LTRect(0.9f * w, 0.03f * h, 0.06f * w, 0.05f * w);
        TileRect = new LTRect( 0 * w, 0.075f * h, 0.55f * w, 0.206f * h);
        // Full-width strip whose height is a quarter of the width, anchored to the bottom: on
        // 1280x720 it is 320 high with its top at 400.
        LevelButton = new LTRect(0, h - 0.25f * w, w, 0.25f * w);
		ExitBtnRect = new LTRect (0.05f * w, 0.05f * h, 0.09f * w, 0.09f * w);
		ShareBtnRect = new LTRect (0.01f * w, h - 0.07f * w, 0.06f * w, 0.06f * w);
    }
    public void OnGUI()
    {
		// Reset every frame so the background always covers the current screen.
		BackgroundTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
        MapMenu();
        // Drawn after MapMenu so the overlay covers the menu buttons.
        if (isLoading)
        ShowLoading();
        
    }


    public void MapMenu()
    {
        sound = GUI.Toggle(SoundBtnRect.rect, sound, string.Empty, SoundBtnStyle);
        if (sound)
        {
            SoundBtnStyle.normal.background = (Texture2D)SoundOn;
            GameControl.GetInstance().VolumeOn = true;
        }
        else
        {
            SoundBtnStyle.normal.background = (Texture2D)SoundOff;
            GameControl.GetInstance().VolumeOn = false;
        }
        float _w;
        float _h;
        // Forces full opacity before drawing the group.
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
        // Inside the group, coordinates are relative to LevelButton's top-left; with a 1280-wide
        // strip (_h 320), PlayBtnRect is at (806.4, 96), 422.4 by 153.6.
        GUI.BeginGroup(LevelButton.rect);
        _w = LevelButton.rect.width;
        _h = LevelButton.rect.height;
        linesRect = new LTRect(0.06f*_w, 0.08f*_h, 0.8f*_w, 0.8f*_h);
        PlayBtnRect = new LTRect(0.63f* _w, 0.3f * _h, 0.33f* _w, 0.12f * _w);
        RateBtnRect = new LTRect(0.1f * _w, 0, 0.2f * _w, 0.06f * _w);
        MoreAppsBtnRect = new LTRect(0.1f * _w, 0.25f * _h, 0.2f * _w, 0.06f * _w);
        ShareBtnRect = new LTRect(0.1f * _w, 0.5f * _h, 0.2f * _w, 0.06f * _w);       
        GUI.DrawTexture(linesRect.rect, linesStyle);
        if (GUI.Button(PlayBtnRect.rect, string.Empty, PlayBtnStyle))
        {
            // Set before the scene load so the loading overlay draws while this menu is still on
            // screen.
            isLoading = true;
            Application.LoadLevel( 1 );
        }
        if (GUI.Button(RateBtnRect.rect, string.Empty, RateBtnStyle))
        {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.turbospeedracing.free");
        }
        if (GUI.Button(MoreAppsBtnRect.rect, string.Empty, MoreAppsStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");          
        }
		if (GUI.Button(ShareBtnRect.rect, string.Empty, ShareBtnStyle))
		{
		}
		// Must pair with BeginGroup; the exit button below uses screen coordinates, not group
		// ones.
		GUI.EndGroup();
		if (GUI.Button(ExitBtnRect.rect, string.Empty, ExitBtnStyle)) {
			Application.Quit();		
		}

    }
    public void ShowLoading()
    {
        GUI.DrawTexture(new Rect(0, 0, w, h), LoadingTex);
        // The shared style is reconfigured on each call, so its settings persist into any later
        // use of MainGUI.
        MainGUI.fontSize = GameControl.GetFontSize(10);
        MainGUI.normal.textColor = Color.white;
        MainGUI.alignment = TextAnchor.MiddleCenter;
        // Centres a label half the screen wide and 0.1w high: on 1280x720 it is at (320, 296), 640
        // by 128.
        GUI.Label(new Rect(0.5f * w - 0.5f * w * 0.5f, 0.5f * h - 0.1f * w * 0.5f, 0.5f * w, 0.1f * w), "Loading...", MainGUI);
    }
}
