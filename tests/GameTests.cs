/*
 * Plays the game's scenes as a user would and checks what they leave behind. Each test builds a
 * scene with Example.Load, then drives it with taps, key presses and whole frames. It then asserts
 * on the last frame's GUI records, the lines printed to the console, PlayerPrefs and transforms.
 * The engine classes keep their state in statics, so the constructor resets them, because xUnit
 * makes a fresh instance for each test while statics carry over.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene with the example's loader and plays it as a user would, from a clean engine.
public class GameTests
{
	/// <summary>
	/// Collects everything the engine and the game print, so Count can check how often a message
	/// appeared in this test.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Resets each static the scripts read: the scene, timers and started set, clock, time scale,
	/// preferences, screen size and player health. AdsManager's shared object is not reset, so
	/// tests read its counters as a baseline.
	/// </summary>
	public GameTests()
	{
		PlayerLoop.Clear();
		Time.time = 0;
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Screen.SetResolution(800, 480, true);
		PlayerProperties.playerHealth = 1000;
		Console.SetOut(output);
	}

	/// <summary>
	/// Plays frames until the clock reaches time. The clock only moves by deltaTime times
	/// timeScale, so this needs a nonzero timeScale. From 0, PlayUntil(2.5f) plays about 150
	/// frames.
	/// </summary>
	static void PlayUntil(float time)
	{
		while (Time.time < time)
			PlayerLoop.Frame();
	}

	/// <summary>
	/// Counts frames rather than clock time: 0.1 gives 6 frames and 2/60 gives 2, and this holds
	/// even with timeScale 0.
	/// </summary>
	static void Play(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60); i++)
			PlayerLoop.Frame();
	}

	// Taps the middle of the index-th button of that name that the last frame drew, and plays on a frame.
	static void Tap(string button, int index = 0)
	{
		// GUI.drawn holds only the last frame's records, because Frame clears it before OnGUI.
		// ElementAt throws if fewer such buttons were drawn.
		Rect r = GUI.drawn.Where(d => d.name == "button " + button).ElementAt(index).rect;
		Input.Tap(r.x + r.width / 2, r.y + r.height / 2);
		// Two frames. In the first, OnGUI meets the tap, which is cleared when the frame ends. The
		// second redraws, so GUI.drawn shows the result.
		Play(2 / 60f);
	}

	static void Press(KeyCode key)
	{
		// As with Tap, the key lasts one frame, and the second frame redraws.
		Input.Press(key);
		Play(2 / 60f);
	}

	static bool Drawn(string name)
	{
		return GUI.drawn.Any(d => d.name == name);
	}

	int Count(string line)
	{
		return output.ToString().Split('\n').Count(l => l == line);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.InRange(Vector3.Distance(expected, actual), 0, 0.01f);
	}

	[Fact]
	public void StartScreenOpeningSetsPreferencesAndPlayLoadsTheLevel()
	{
		// The asserts below expect the stored False to stay and yes to become True once the screen
		// opens.
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.SetString("SoundOn", "yes");
		Example.Load(0);
		Play(0.1f);
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Tap("play");
		Assert.Equal(1, Count("start screen plays buttonClick at volume 2"));
		Assert.Equal(1, Count("activity indicator on (Large)"));
		// The load stays pending because only a host such as Example.Main rebuilds the scene.
		Assert.True(Application.isLoadingLevel);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void StartScreenHelpClosesOnAnyKeyOrTap()
	{
		Example.Load(0);
		Play(0.1f);
		Tap("help");
		Assert.True(Drawn("texture texHelp"));
		Press(KeyCode.Space);
		Assert.False(Drawn("texture texHelp"));
		Tap("help");
		// This tap misses the help button yet is expected to close help, since Input.anyKeyDown
		// counts taps.
		Input.Tap(5, 5);
		Play(2 / 60f);
		Assert.False(Drawn("texture texHelp"));
	}

	[Fact]
	public void StartScreenSettingsFlipMusicAndSound()
	{
		Example.Load(0);
		Play(0.1f);
		Tap("settings");
		Assert.True(Drawn("texture Dialogue"));
		// These names are texture names, as GUI.Button with a Texture records image.name. Each tap
		// swaps the button shown, so the next tap targets its opposite.
		Tap("Music_On_Btn");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal(0, AudioListener.volume);
		Tap("Music_Off_Btn");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal(1, AudioListener.volume);
		Tap("Sound_On_Btn");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Tap("Sound_Off_Btn");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Tap("cancel");
		Assert.False(Drawn("texture Dialogue"));
	}

	[Fact]
	public void StartScreenQuitPromptQuitsOrCloses()
	{
		Example.Load(0);
		Play(0.1f);
		Press(KeyCode.Escape);
		Assert.True(Drawn("texture texQuit"));
		// The prompt's two buttons have empty style names, so both record as a nameless button:
		// the first quits and the second closes. Quit only prints, so the scene keeps running.
		Tap("", 0);
		Assert.Equal(1, Count("quit"));
		Tap("", 1);
		Assert.False(Drawn("texture texQuit"));
		Assert.True(Drawn("button play"));
	}

	[Fact]
	public void MenuOpeningSetsPreferencesTimeAndShowsAdsOnceAfterASecond()
	{
		PlayerPrefs.SetString("MusicOn", "yes");
		PlayerPrefs.SetString("SoundOn", "False");
		// Play counts frames, so it runs with the clock stopped, and the menu is expected to
		// restore timeScale to 1.
		Time.timeScale = 0;
		// The shared AdsManager outlives each test, so counts are compared with this baseline.
		int interstitials = AdsManager.SharedObject().interstitialsShown;
		Example.Load(1);
		Play(0.9f);
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(interstitials, AdsManager.SharedObject().interstitialsShown);
		Play(2);
		Assert.Equal(interstitials + 1, AdsManager.SharedObject().interstitialsShown);
		Assert.True(AdsManager.SharedObject().bannerShown);
		Assert.Equal(1, Count("ad: banner shown"));
	}

	[Fact]
	public void MenuButtonsOpenPickerStoreAndSwitchSoundAndMusic()
	{
		Example.Load(1);
		Play(0.1f);
		Tap("more apps");
		Assert.Equal(1, Count("open https://play.google.com/store/apps/developer?id=Sample+Studio"));
		Tap("sound on");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Tap("sound off");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		AudioSource music = GameObject.Find("main menu").GetComponent<AudioSource>();
		// Music is expected to follow MusicOn while the menu runs, within the three frames of
		// Play(0.05f).
		PlayerPrefs.SetString("MusicOn", "False");
		Play(0.05f);
		Assert.False(music.enabled);
		PlayerPrefs.SetString("MusicOn", "True");
		Play(0.05f);
		Assert.True(music.enabled);
		Tap("play");
		Assert.True(Drawn("button level 1"));
	}

	[Fact]
	public void MenuLevelPickerLoadsUnlockedLevelsOnly()
	{
		Example.Load(1);
		Play(1.1f);
		Tap("play");
		// With no unlock keys saved, seven level buttons draw as locked, and tapping two of them
		// starts no load.
		Assert.Equal(7, GUI.drawn.Count(d => d.name == "button locked"));
		Tap("locked", 0);
		Tap("locked", 1);
		Assert.False(Application.isLoadingLevel);
		Tap("level 1");
		Assert.Equal(1, PlayerPrefs.GetInt("levelnummm"));
		Assert.False(AdsManager.SharedObject().bannerShown);
		Assert.Equal(2, Application.loadedLevel);
		// Each unlock key frees one button, so seven locked drop to five. Level n is expected to
		// store n and load build index n + 1.
		PlayerPrefs.SetInt("unlockleveltwoo", 1);
		PlayerPrefs.SetInt("unlocklevelthreee", 1);
		foreach (int level in new[] { 2, 3 })
		{
			// Reloading clears the scene and the pending-load flag through PlayerLoop.Clear.
			Example.Load(1);
			Play(0.1f);
			Tap("play");
			Assert.Equal(5, GUI.drawn.Count(d => d.name == "button locked"));
			Tap("level " + level);
			Assert.Equal(level, PlayerPrefs.GetInt("levelnummm"));
			Assert.Equal(level + 1, Application.loadedLevel);
		}
	}

	[Fact]
	public void MenuEscapeLeavesPickerOrTogglesQuitPrompt()
	{
		Example.Load(1);
		Play(0.1f);
		Tap("play");
		Press(KeyCode.Escape);
		Assert.True(Drawn("button play"));
		// Setting returnfrommenu reopens the picker without a tap, and the next Escape sets it
		// back to 0.
		PlayerPrefs.SetInt("returnfrommenu", 1);
		Play(0.05f);
		Assert.True(Drawn("button level 1"));
		Press(KeyCode.Escape);
		Assert.Equal(0, PlayerPrefs.GetInt("returnfrommenu"));
		Assert.True(Drawn("button play"));
		Press(KeyCode.Escape);
		Assert.True(Drawn("texture texQuit"));
		Tap("quit yes");
		Assert.Equal(1, Count("quit"));
		Tap("quit no");
		Assert.False(Drawn("texture texQuit"));
	}

	[Fact]
	public void TankTurnsDrainsAndFiresBursts()
	{
		Example.Load(2);
		// Health high enough to last the test. At the 2.5 drained per frame asserted below, 1000
		// would run out after 400 frames, about 6.7 s, and the tank holds fire at 0.
		PlayerProperties.playerHealth = 10000;
		GameObject damage = GameObject.Find("damage");
		// Hidden so the first frame can show it being made visible while the player, 20 units
		// away, is within attackDist 30.
		damage.SetActive(false);
		PlayerLoop.Frame();
		Assert.True(damage.activeSelf);
		Assert.Equal(10000 - 2.5f, PlayerProperties.playerHealth);
		PlayUntil(2.5f);
		Assert.Equal(5, Count("bullet(Clone) made"));
		Assert.Equal(5, Count("tank plays enemyAudio"));
		Assert.Equal(0, Count("bullet(Clone) destroyed"));
		PlayUntil(2.55f);
		Assert.Equal(1, Count("bullet(Clone) destroyed"));
		Transform tank = GameObject.Find("tank").transform;
		// After turning toward the player at the origin from Example's Euler(270, 0, 0), the
		// tank's local Y points along -X and its local Z points up.
		Near(new Vector3(-1, 0, 0), tank.TransformDirection(new Vector3(0, 1, 0)));
		Near(new Vector3(0, 1, 0), tank.TransformDirection(new Vector3(0, 0, 1)));
		GameObject bullet = GameObject.Find("bullet(Clone)");
		Near(new Vector3(18, 0, 0), bullet.transform.position);
		// The clone starts at bulletPosition and moves at 170 along -X, toward the player.
		Near(new Vector3(-170, 0, 0), bullet.GetComponent<Rigidbody>().velocity);
		PlayUntil(9.95f);
		Assert.Equal(15, Count("bullet(Clone) made"));
		PlayUntil(10.05f);
		Assert.Equal(16, Count("bullet(Clone) made"));
	}

	[Fact]
	public void TankHoldsFireOutOfRangeDeadPausedOrWhileFlagged()
	{
		Example.Load(2);
		GameObject damage = GameObject.Find("damage");
		Transform player = GameObject.Find("Player").transform;
		// Each call shows the damage object, plays one second, then expects it hidden, health
		// unchanged and no bullet made. The bullet count is cumulative, because output is never
		// cleared.
		Action<float> holdsFire = health =>
		{
			damage.SetActive(true);
			Play(1);
			Assert.False(damage.activeSelf);
			Assert.Equal(health, PlayerProperties.playerHealth);
			Assert.Equal(0, Count("bullet(Clone) made"));
		};
		// 80 units from the tank at x 20, well beyond attackDist 30.
		player.position = new Vector3(100, 0, 0);
		holdsFire(1000);
		player.position = new Vector3(0, 0, 0);
		player.gameObject.GetComponent<PlayerRotation>().isPause = true;
		holdsFire(1000);
		player.gameObject.GetComponent<PlayerRotation>().isPause = false;
		PlayerProperties.playerHealth = 0;
		holdsFire(0);
		PlayerProperties.playerHealth = 1000;
		// While this flag is set the tank holds fire. It is still 1 after 4.9 s of play and 0 by
		// 5.1 s, after which health drains again.
		PlayerPrefs.SetInt("tankbloodtexture", 1);
		holdsFire(1000);
		Play(3.9f);
		Assert.Equal(1, PlayerPrefs.GetInt("tankbloodtexture"));
		Play(0.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("tankbloodtexture"));
		Assert.True(PlayerProperties.playerHealth < 1000);
	}

	[Fact]
	public void JoystickFollowsTheScreenSize()
	{
		Example.Load(2);
		PlayerLoop.Frame();
		// The inset is expected to follow on the next frame. For 1280 by 720 it is a square of
		// about 278 (1280 / 4.61) at about (-129, -108).
		Screen.SetResolution(1280, 720, true);
		PlayerLoop.Frame();
		Rect inset = GameObject.Find("joystick").GetComponent<GUITexture>().pixelInset;
		Assert.Equal(new Rect(-1280 / 9.92f, -720 / 6.691f, 1280 / 4.61f, 1280 / 4.61f), inset);
	}
}
