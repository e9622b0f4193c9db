// A plain stand-in for Unity's engine: screen, time, input, saved preferences, the immediate-mode GUI
// (recorded as text, for the host to print), sound, application and device calls, and the player loop
// that a host calls to play frames. What a player would see or hear happen is written as a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		// A phone held sideways.
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Time
	{
		public static float time, deltaTime = 1f / 60, timeScale = 1;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Menu, UpArrow, DownArrow, LeftArrow, RightArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static KeyCode? key;
		internal static Vector3? tap;

		// The host presses a key, or taps a point in GUI pixels from the top left, for one frame.
		public static void Press(KeyCode k)
		{
			key = k;
		}

		public static void Tap(float x, float y)
		{
			tap = new Vector3(x, y, 0);
		}

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}

		// A tap counts as a key, as a touch does in Unity.
		public static bool anyKeyDown { get { return key != null || tap != null; } }

		internal static void EndFrame()
		{
			key = null;
			tap = null;
			GUI.tapTaken = false;
		}
	}

	// Kept as a phone keeps them: in a small text file in the working folder, read at first use.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static string GetString(string key)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value.ToString();
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
		}
	}

	// The renderer is text: what each frame draws is recorded with its name and rect.
	public static class GUI
	{
		public static GUISkin skin;
		public static readonly List<(string name, Rect rect)> drawn = new List<(string name, Rect rect)>();
		internal static bool tapTaken;

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(("texture " + image.name, position));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, text == "" ? style.name : text);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Button(position, image.name);
		}

		// True when this frame's tap falls inside; the first button hit takes the tap.
		public static bool Button(Rect position, string text)
		{
			drawn.Add(("button " + text, position));
			if (tapTaken || Input.tap == null || !position.Contains(Input.tap.Value))
				return false;
			return tapTaken = true;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	// No physics is simulated here.
	public static class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2) {}
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }
		public static bool isLoadingLevel { get; internal set; }

		// As in Unity, the level loads once the frame ends: the host clears the scene and builds this one.
		public static void LoadLevel(int index)
		{
			Console.WriteLine("load level " + index);
			loadedLevel = index;
			isLoadingLevel = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
		}
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0 }

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
			Handheld.style = style;
		}

		public static void StartActivityIndicator()
		{
			Console.WriteLine("activity indicator on (" + style + ")");
		}
	}

	public class AndroidJavaClass {}
	public class AndroidJavaObject {}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// What the host calls to run the game, as Unity's player loop does.
	public static class PlayerLoop
	{
		static readonly List<(float due, MonoBehaviour owner, string name, Action act)> timers = new List<(float due, MonoBehaviour owner, string name, Action act)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		internal static void After(float delay, MonoBehaviour owner, Action act, string name = null)
		{
			timers.Add((Time.time + delay, owner, name, act));
		}

		internal static bool Waiting(MonoBehaviour owner, string name)
		{
			return timers.Any(t => t.owner == owner && t.name == name);
		}

		// One frame: Start once on each new behaviour, Update, the due Invokes, OnGUI; then time moves on.
		public static void Frame()
		{
			foreach (MonoBehaviour b in Running<MonoBehaviour>())
				if (started.Add(b))
					b.Call("Start");
			foreach (MonoBehaviour b in Running<MonoBehaviour>())
				b.Call("Update");
			foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
			{
				timers.Remove(t);
				if (t.owner == null || GameObject.scene.Contains(t.owner.gameObject))
					t.act();
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Running<MonoBehaviour>())
				b.Call("OnGUI");
			foreach (GUITexture g in Running<GUITexture>())
				GUI.drawn.Add(("GUITexture " + g.gameObject.name, g.pixelInset));
			Input.EndFrame();
			Time.time += Time.deltaTime * Time.timeScale;
		}

		// Clears the scene, as a level load does.
		public static void Clear()
		{
			GameObject.scene.Clear();
			timers.Clear();
			started.Clear();
			GUI.drawn.Clear();
			Input.EndFrame();
			Application.isLoadingLevel = false;
		}

		static List<T> Running<T>() where T : Behaviour
		{
			return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).Where(b => b.enabled).ToList();
		}
	}
}
