// A short example that does the engine's part for the game's scripts, as Unity would: it builds each
// scene in code with the values the inspector would hold, takes typed input and plays frames at 60 a
// second, and prints the screen when it changes.
using System;
using System.Linq;
using UnityEngine;

public static class Example
{
	static Transform tank;

	public static void Main(string[] args)
	{
		Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
		Load(Application.loadedLevel);
		string shown = "";
		for (string line = ""; line != null; line = Console.ReadLine())
		{
			int frames = 1;
			try
			{
				frames = Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("unknown line: " + line);
			}
			for (int i = 0; i < frames; i++)
			{
				PlayerLoop.Frame();
				if (Application.isLoadingLevel)
					Load(Application.loadedLevel);
			}
			string screen = string.Concat(GUI.drawn.Select(d => "  " + d.name + " at " + Show(d.rect) + "\n"));
			if (tank != null)
				screen += "  player health " + PlayerProperties.playerHealth + ", tank rotation " + tank.rotation.eulerAngles.y.ToString("0") + " about Y\n";
			if (screen != shown)
				Console.Write("screen:\n" + (shown = screen));
		}
		PlayerPrefs.Save();
	}

	// Sets up this frame's input; gives the number of frames to play, one more after a tap or key so
	// that the screen printed shows what it did.
	static int Command(string[] words)
	{
		switch (words.Length == 0 ? "" : words[0])
		{
			case "":
				return 1;
			case "tap":
				Input.Tap(float.Parse(words[1]), float.Parse(words[2]));
				return 2;
			case "key":
				Input.Press(Enum.Parse<KeyCode>(words[1]));
				return 2;
			case "wait":
				return Math.Max(1, (int)Math.Round(float.Parse(words[1]) * 60));
			case "size":
				Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), true);
				return 1;
		}
		throw new FormatException();
	}

	static string Show(Rect r)
	{
		return "(" + r.x.ToString("0") + ", " + r.y.ToString("0") + ", " + r.width.ToString("0") + ", " + r.height.ToString("0") + ")";
	}

	// Clears the scene and builds the one of this build index, as loading it would.
	public static void Load(int level)
	{
		PlayerLoop.Clear();
		tank = null;
		if (level == 0)
		{
			GameObject start = new GameObject("start screen");
			start.AddComponent<AudioSource>();
			PlayButton play = start.AddComponent<PlayButton>();
			play.BG = Asset<Texture>("BG");
			play.mySkin = Skin("play", "", "", "settings", "", "dialog button", "help");
			play.buttonClick = Asset<AudioClip>("buttonClick");
		}
		else if (level == 1)
		{
			GameObject main = new GameObject("main menu");
			main.AddComponent<AudioSource>().clip = Asset<AudioClip>("music");
			Menu menu = main.AddComponent<Menu>();
			menu.title = Asset<Texture>("title");
			menu.texQuit = Asset<Texture>("texQuit");
			menu.texMenu = Asset<Texture>("texMenu");
			menu.mySkin = Skin("", "play", "", "more apps", "", "quit yes", "quit no", "", "sound on", "sound off", "", "level 1", "locked", "level 2", "level 3");
			menu.buttonClick = Asset<AudioClip>("buttonClick");
			new GameObject("ads").AddComponent<AdvertisementManager>();
		}
		else if (level >= 2 && level <= 4)
		{
			GameObject player = new GameObject("Player");
			GameObject tankObject = new GameObject("tank");
			tank = tankObject.transform;
			tank.position = new Vector3(20, 0, 0);
			tank.rotation = Quaternion.Euler(270, 0, 0);
			MiniTankAI ai = tankObject.AddComponent<MiniTankAI>();
			ai.enemyAudio = tankObject.AddComponent<AudioSource>().clip = Asset<AudioClip>("enemyAudio");
			tankObject.AddComponent<Collider>();
			GameObject bullet = Asset<GameObject>("bullet");
			bullet.AddComponent<Rigidbody>();
			bullet.AddComponent<Collider>();
			ai.bullet = bullet.transform;
			ai.bulletPosition = new GameObject("bulletPosition").transform;
			ai.bulletPosition.position = new Vector3(18, 0, 0);
			ai.damageGo = new GameObject("damage");
			ai.playerForDist = player.transform;
			ai.SPlayerRotation = player.AddComponent<PlayerRotation>();
			ai.playerObject = player.AddComponent<PlayerProperties>();
			ai.attackDist = 30;
			GameObject joystick = new GameObject("joystick");
			joystick.AddComponent<joystickbg>().joystick = joystick.AddComponent<GUITexture>();
		}
		else
			Console.WriteLine("there is no scene " + level);
	}

	static T Asset<T>(string name) where T : UnityEngine.Object
	{
		return (T)Resources.Load(name, typeof(T));
	}

	static GUISkin Skin(params string[] styles)
	{
		return new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
	}
}
