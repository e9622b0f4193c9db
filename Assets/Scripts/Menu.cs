/*
 * Drives the main menu screen with Unity's immediate-mode GUI. Start sets the music and sound
 * preferences to exactly "True" or "False", schedules the first ad display and loads textures from
 * Resources. Update follows those preferences each frame and handles Escape. OnGUI draws one of
 * three views, chosen by two flags: isQuit shows a quit prompt, chkforlevel shows the level grid,
 * and otherwise the main buttons are drawn. A level button stores its level number in PlayerPrefs,
 * hides the banner and loads the scene whose build index is one higher than that number.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class Menu : MonoBehaviour {

	// Private variables
	private Texture2D mainMenuBtnBG;
	private Texture missionBtn, helpBtn, helpText, startBtn, instructionBG, backText;
	public Texture musicOnText, musicOffText;
	private Texture texShare, texApp;
	public Texture texSoundOn , texSoundOff;
	private Texture texTitle, texBG;
	public Texture texQuit;
	private Texture texTryMe;
	public Texture texMenu;
	public Texture title;
	public AudioClip buttonClick;
	/// <summary>
	/// True while the level grid is shown instead of the main buttons; set by the play button or by
	/// a stored "returnfrommenu" of 1.
	/// </summary>
	private bool chkforlevel;
	/// <summary>
	/// Lets showAds act only on its first call for this instance.
	/// </summary>
	private bool firstTimeAdd = true;
	private bool  isQuit;
	public GUISkin mySkin;
	/// <summary>
	/// Screen size is captured once when the field is initialized; the title and quit prompt use
	/// these cached values, while most buttons read Screen on every call.
	/// </summary>
	private float SW = Screen.width, SH = Screen.height;
	Rect rectTryMe = new Rect(0,Screen.height - Screen.height*0.256f ,Screen.height*0.256f,Screen.height*0.256f);
	bool istexTryMe = true;
	[NonSerialized]
	private static bool flagforleadbolt=true;
	public GameObject MenuAudio;
	[NonSerialized]
	public static AndroidJavaClass pluginClass;
	[NonSerialized]
	public static AndroidJavaObject jObject;
	[NonSerialized]
	private static bool isMenuAds=true;
	// Use this for initialization
	public virtual void Start () 
	{

		
		// Invoke counts scaled time, so this one-second delay also depends on the timeScale reset
		// on the next line.
		Invoke("showAds",1);
		Time.timeScale=1;//when start is called then time activates so resume game will get activated
		// Any stored value other than "False", or a missing key, is rewritten as "True", so music
		// defaults to on and later checks only compare two strings.
		if(PlayerPrefs.GetString("MusicOn") =="False")
		{
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
		}

		if(PlayerPrefs.GetString("SoundOn") =="False")
		{
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();
		}

		
		//================================================================//
		LoadMyResources();
		
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Update decides where Escape goes: from the level picker it returns to the main menu,
		// otherwise it toggles the quit prompt.
		// A stored flag of 1 reopens the level picker. Escape clears the flag to 0 first, or it
		// would reopen the picker on every frame.
		if (PlayerPrefs.GetInt ("returnfrommenu") == 1) {
						chkforlevel = true;
				}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!chkforlevel)
				isQuit=!isQuit;
			if(chkforlevel)
			{
				PlayerPrefs.SetInt("returnfrommenu",0);
				chkforlevel=false;
			}
		}
		// The audio component follows the preference on every frame, so a change made anywhere
		// applies on the next Update.
		if(PlayerPrefs.GetString("MusicOn") =="True")
		{
			audio.enabled = true;
		}
		if(PlayerPrefs.GetString("MusicOn") =="False")
		{
			audio.enabled = false;
		}

	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;


		// The title is centred: with SW 800 the width is 536 and x is (800 - 536) / 2 = 132.
		GUI.DrawTexture(new Rect((SW - (SW*0.67f))/2,SH*0.07f,SW*0.67f, SH*0.3f), title);
		if(!isQuit)
		{
			if(!chkforlevel)
			{
				
				
				// Play only switches to the level grid; no scene is loaded here. The height is
				// based on screen width, so the button keeps a 3:1 shape.
				if(GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.55f,Screen.width*0.3f,Screen.width*0.1f),"",mySkin.customStyles[1]))
				{
					if(PlayerPrefs.GetString("SoundOn") =="True")
						audio.PlayOneShot(buttonClick,2);
					chkforlevel =true;
				}
				//More apps Button
				else if(GUI.Button(new Rect(Screen.width*0.78f,Screen.height*0.58f, Screen.width*0.2f, Screen.height*0.12f),"",mySkin.customStyles[3]))
				{
					if(PlayerPrefs.GetString("SoundOn") =="True")
						audio.PlayOneShot(buttonClick,2);
					
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");	
				}

				// The sound toggle uses the same rect in both states, and only its style changes.
				// Turning sound off plays no click.
				if(PlayerPrefs.GetString("SoundOn") =="True")
				{
					
					if(GUI.Button(new Rect(Screen.width*0.78f,Screen.height*0.43f, Screen.width*0.2f, Screen.height*0.12f),"",mySkin.customStyles[8]))
					{

						PlayerPrefs.SetString("SoundOn","False");
						PlayerPrefs.Save();
					}
				}
				else
				{
					
					if(GUI.Button(new Rect(Screen.width*0.78f,Screen.height*0.43f, Screen.width*0.2f, Screen.height*0.12f),"",mySkin.customStyles[9]))
					{
						// This click plays without the SoundOn check because sound is being
						// switched on.
						audio.PlayOneShot(buttonClick,2);
						PlayerPrefs.SetString("SoundOn","True");
						PlayerPrefs.Save();
					}
				}


				
			}
			else
			{
				
				// Level 1 is always open. Level n stores n in "levelnummm" and loads scene n + 1.
				if(GUI.Button(new Rect(Screen.width*0.13f,Screen.height*0.375f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[11]))
				{
								
					PlayerPrefs.SetInt("levelnummm",1);
					
					
					AdsManager.SharedObject().HideBanner();
				
					if(PlayerPrefs.GetString("SoundOn") =="True")
						audio.PlayOneShot(buttonClick,2);
					// Starts the Android activity indicator right before the blocking scene load,
					// so it shows while the load runs.
					StartCoroutine(Load());					
					Application.LoadLevel(2);
				}
				
				//-------level 2----//
				if(PlayerPrefs.GetInt("unlockleveltwoo")==1)
				{
					
					// Shown only when "unlockleveltwoo" is 1. Otherwise the same rect is drawn
					// with the locked style 12, which does nothing when clicked.
					if(GUI.Button(new Rect(Screen.width*0.34f,Screen.height*0.375f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[13]))
					{
						
						PlayerPrefs.SetInt("levelnummm",2);
						
						
						AdsManager.SharedObject().HideBanner();
					
						if(PlayerPrefs.GetString("SoundOn") =="True")
							audio.PlayOneShot(buttonClick,2);
						StartCoroutine(Load());					
						Application.LoadLevel(3);
					}
				}
				else
				{
					//lock level 2
					if(GUI.Button(new Rect(Screen.width*0.34f,Screen.height*0.375f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[12]))
					{

					}
				}
				
				//---level 3---//
				if(PlayerPrefs.GetInt("unlocklevelthreee")==1)
				{
					
					// Same unlock pattern as level 2, keyed on "unlocklevelthreee" and loading
					// scene 4.
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.375f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[14]))
					{
						
						PlayerPrefs.SetInt("levelnummm",3);
						
						
						AdsManager.SharedObject().HideBanner();
						
						if(PlayerPrefs.GetString("SoundOn") =="True")
							audio.PlayOneShot(buttonClick,2);
						StartCoroutine(Load());						
						Application.LoadLevel(4);
					}
				
					
				}
				else
				{
					//lock level 3
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.375f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[12]))
					{

					}
				}
				
				//---level 4---//
				if(GUI.Button(new Rect(Screen.width*0.76f,Screen.height*0.375f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[12]))
				{

				}

				//level 5
				if(GUI.Button(new Rect(Screen.width*0.13f,Screen.height*0.64f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[12]))
				{

				}

				//level 6
				if(GUI.Button(new Rect(Screen.width*0.34f,Screen.height*0.64f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[12]))
				{

				}

				//level 7
				if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.64f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[12]))
				{

				}

				//level 8
				if(GUI.Button(new Rect(Screen.width*0.76f,Screen.height*0.64f, Screen.width*0.12f, Screen.width*0.12f),"",mySkin.customStyles[12]))
				{

				}
				
			}
		}
		else
		{
			// The quit prompt covers the whole menu with texBG and centres texQuit at 70% by 60%
			// of the screen.
			GUI.DrawTexture(new Rect(0,0,SW, SH), texBG);
			GUI.DrawTexture(new Rect((SW - (SW*0.7f))/2	,(SH - (SH*0.6f))/2,SW*0.7f, SH*0.6f), texQuit);
			
			// Both buttons are squares sized from screen height. The left one exits the app; the
			// right one clears isQuit, as Escape does.
			if(GUI.Button(new Rect(SW*0.26f, SH*0.23f+SH*0.28f,SH*0.2f, SH*0.2f),"",mySkin.customStyles[5]))
			{
				if(PlayerPrefs.GetString("SoundOn") =="True")
					audio.PlayOneShot(buttonClick,2);
				Application.Quit();		
			}
			if(GUI.Button (new Rect(SW*0.27f+SW*0.35f, SH*0.23f+SH*0.28f,SH*0.2f, SH*0.2f),"",mySkin.customStyles[6]))
			{
				if(PlayerPrefs.GetString("SoundOn") =="True")
					audio.PlayOneShot(buttonClick,2);
				isQuit = false;
			}
		}
			
	}
	/// <summary>
	/// AdsManager.SharedObject() returns a shared ads object; the interstitial and banner are
	/// requested together only once per menu instance.
	/// </summary>
	public virtual void showAds()
	{
		if(firstTimeAdd == true)
		{
			AdsManager.SharedObject().ShowAdmobInterstitial();	
			AdsManager.SharedObject().ShowBanner();	
			
			firstTimeAdd=false;	
		}
	}
	/// <summary>
	/// Forwards to loadDisplayAd, which is empty here; both are virtual, so a subclass can supply
	/// the behaviour.
	/// </summary>
	public	virtual void onModuleFailedEvent()
	{
		
		loadDisplayAd();	
	}

	public virtual void  loadDisplayAd()
	{

	}
	
	public virtual void LoadMyResources()
	{
		// Each cast keeps whatever Resources.Load returns for the named asset; a missing asset
		// leaves the field null.
		mainMenuBtnBG = (Texture2D) Resources.Load("buttonsBg",typeof(Texture2D));
		missionBtn = (Texture) Resources.Load("Play_Btn",typeof(Texture));
		helpBtn = (Texture) Resources.Load("helpBtn",typeof(Texture));
		helpText = (Texture) Resources.Load("HelpScreen",typeof(Texture));
		instructionBG = (Texture) Resources.Load("instructionBG",typeof(Texture));
		texShare = (Texture) Resources.Load("Share_Btn",typeof(Texture));
		texApp = (Texture) Resources.Load("more_apps_btn",typeof(Texture));
		texTitle = (Texture) Resources.Load("texTitle",typeof(Texture));
		texBG = (Texture) Resources.Load("texBG",typeof(Texture));
		texTryMe=(Texture) Resources.Load("texTryMe",typeof(Texture));
	}
	
	/// <summary>
	/// Sets a large indicator style, starts it, then yields once; the caller loads the scene right
	/// after starting this coroutine.
	/// </summary>
	public virtual IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (0);
	}
}
