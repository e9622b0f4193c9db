/*
 * Draws a title screen with Unity's immediate-mode GUI. Start sets the music and sound preferences
 * to exactly "True" or "False", as the main menu does. Update instead applies the music preference
 * to the global AudioListener.volume, which mutes or restores all audio. OnGUI picks a view from
 * isQuit, isSetting and isHelp: a quit prompt, a settings dialog with music and sound toggles, a
 * full-screen help image, or the play, help and settings buttons. Play shows the Android activity
 * indicator and loads scene 2.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayButton : MonoBehaviour {

	private Texture missionBtn,musicOnText, musicOffText, texShare, texApp , texSoundOn , texSoundOff, texQuit, texTryMe, texDialogue, texCancel, texHelp;
	public Texture BG;
	public GUISkin mySkin;
	private float SW,SH;
	private bool  isQuit ;
	private bool istexTryMe ;
	public bool isSetting , isHelp;
	public AudioClip buttonClick;
	private Rect rectTryMe;

	/// <summary>
	/// Screen size is read once at construction, so layouts that use SW and SH do not follow later
	/// resolution changes.
	/// </summary>
	public PlayButton () 
	{				
		SW = Screen.width;
		SH = Screen.height;
		istexTryMe = true;
		rectTryMe = new Rect(0,Screen.height - Screen.height*0.256f ,Screen.height*0.256f,Screen.height*0.256f);
	}

	// Use this for initialization
	public virtual void Start () 
	{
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
		LoadMyResources();
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			isQuit=!isQuit;
		if(PlayerPrefs.GetString("MusicOn") =="True")
		{
			AudioListener.volume = 1.0f;
		}
		if(PlayerPrefs.GetString("MusicOn") =="False")
		{
			AudioListener.volume = 0.0f;
		}
	}
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), BG);

		// Any key press or Escape closes help; this is checked before drawing, so help disappears
		// in the same frame.
		if(isHelp)
		if(Input.anyKeyDown || Input.GetKeyDown(KeyCode.Escape))
		{
			isHelp = false;
		}

		if(!isQuit)
		{
			if(!isSetting && !isHelp)
			{
				// Each button's width and height come from screen height and its position from
				// screen width, so the buttons keep their shape on any aspect ratio.
				if(GUI.Button(new Rect (SW*0.41f, SH*0.55f, SH*0.3f, SH*0.1f),"",mySkin.customStyles[0]))
				{
					if(PlayerPrefs.GetString("SoundOn") =="True")
						audio.PlayOneShot(buttonClick,2);
					StartCoroutine(Load());
					Application.LoadLevel(2);		
				}

				//help Button
				if(GUI.Button(new Rect(SW*0.16f, SH*0.55f, SH*0.3f, SH*0.1f),"",mySkin.customStyles[6]))
				{
					if(PlayerPrefs.GetString("SoundOn") =="True")
						audio.PlayOneShot(buttonClick,2);
					isHelp =true;
				
				}			

				//settings
				if(GUI.Button(new Rect(SW*0.66f, SH*0.55f, SH*0.3f, SH*0.1f),"",mySkin.customStyles[3]))
				{
					if(PlayerPrefs.GetString("SoundOn") =="True")
						audio.PlayOneShot(buttonClick,2);
					isSetting =true;
				}
			
			}
			else if(isSetting)
			{
				GUI.DrawTexture(new Rect(0,0,SW, SH), BG);
				
				//main BG
				GUI.DrawTexture (new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.421f),texDialogue);
				// The cancel button closes the dialog and returns to the main buttons on the next
				// OnGUI call.
				if(GUI.Button(new Rect(SW*0.72f, SH*0.255f, SH*0.09f, SH*0.09f),texCancel, mySkin.customStyles[5]))
					isSetting = false;
				//// Music On Off
				if(PlayerPrefs.GetString("MusicOn") =="True")
				{
					// The texture shows the current music state, and a click flips the stored
					// value; Update applies the new volume on its next call.
					if(GUI.Button(new Rect(SW*0.3f, SH*0.48f, SH*0.3f, SH*0.1f), musicOnText, mySkin.customStyles[5]))
					{
						PlayerPrefs.SetString("MusicOn","False");
						PlayerPrefs.Save();
					}
				}
				else
				{
					if(GUI.Button(new Rect(SW*0.3f, SH*0.48f, SH*0.3f, SH*0.1f), musicOffText, mySkin.customStyles[5]))
					{
						// Played without the SoundOn check while music is being switched on.
						audio.PlayOneShot(buttonClick,2);
						PlayerPrefs.SetString("MusicOn","True");
						PlayerPrefs.Save();
					}	
				}

				//// Sound On off

				if(PlayerPrefs.GetString("SoundOn") =="True")
				{
					// Same toggle pattern for the sound-effects preference, which other buttons
					// check before playing clicks.
					if(GUI.Button(new Rect(SW*0.53f, SH*0.48f, SH*0.3f, SH*0.1f), texSoundOn, mySkin.customStyles[5]))
					{
						PlayerPrefs.SetString("SoundOn","False");
						PlayerPrefs.Save();
					}
				}
				else
				{
					if(GUI.Button(new Rect(SW*0.53f, SH*0.48f, SH*0.3f, SH*0.1f), texSoundOff, mySkin.customStyles[5]))
					{
						audio.PlayOneShot(buttonClick,2);
						PlayerPrefs.SetString("SoundOn","True");
						PlayerPrefs.Save();
					}	
				}
			}
			else if(isHelp)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), texHelp);
			}

		}
		else
		{
			GUI.DrawTexture(new Rect(0,0,SW, SH), BG);
			GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f ,SW*0.5f, SH*0.421f), texQuit);
			
			// Both quit buttons use the default style with no content; the left one exits and the
			// right one returns to the menu.
			if(GUI.Button(new Rect(SW*0.269f, SH*0.33f+SH*0.28f,SH*0.15f, SH*0.08f),""))
			{
				Application.Quit();	
			}
			if(GUI.Button (new Rect(SW*0.65f, SH*0.33f+SH*0.28f,SH*0.15f, SH*0.08f),""))
			{
				isQuit = false;
			} 
		}
	}

	/// <summary>
	/// Each cast keeps whatever Resources.Load returns for the named asset; a missing asset leaves
	/// the field null and GUI draws nothing for it.
	/// </summary>
	public virtual void LoadMyResources()
	{
		missionBtn = (Texture) Resources.Load("Play",typeof(Texture));
		musicOnText = (Texture) Resources.Load("Music_On_Btn",typeof(Texture));
		musicOffText = (Texture) Resources.Load("Music_Off_Btn",typeof(Texture));
		texShare = (Texture) Resources.Load("Share_Btn",typeof(Texture));
		texApp = (Texture) Resources.Load("more_apps_btn",typeof(Texture));
		texSoundOn = (Texture) Resources.Load("Sound_On_Btn",typeof(Texture)); 
		texSoundOff = (Texture) Resources.Load("Sound_Off_Btn",typeof(Texture));
		texQuit = (Texture) Resources.Load("texQuit",typeof(Texture));
		texTryMe=(Texture) Resources.Load("texTryMe",typeof(Texture));
		texDialogue=(Texture) Resources.Load("Dialogue",typeof(Texture));
		texCancel=(Texture) Resources.Load("cancel",typeof(Texture));
		texHelp =(Texture) Resources.Load("texHelp",typeof(Texture));
	}

	/// <summary>
	/// Starts a large activity indicator and yields once; the caller starts the scene load right
	/// after this coroutine.
	/// </summary>
	public virtual IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (0);
	}





}
