// Stand-in for the Unity engine, not Unity itself: the engine's statics that the scripts call
// (Screen, Application, Input, GUI, Debug) and Host, the least of the engine's own machinery that
// lets them run: the scene list, the frame loop, the input of a frame and the screen buffer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		// The GUI boxes and buttons of the last frame, with their text.
		public static readonly List<string> Drawn = new List<string>();
		public static string Scene { get; private set; }
		public static bool Quitting { get; set; }

		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static string level;
		internal static Vector2? press;
		static readonly List<(MonoBehaviour script, IEnumerator routine, bool atEnd)> waiting = new List<(MonoBehaviour, IEnumerator, bool)>();
		static Color[] screen = new Color[0];
		static readonly Color background = new Color(49 / 255f, 77 / 255f, 121 / 255f), grey = new Color(128 / 255f, 128 / 255f, 128 / 255f);

		// Removes every object and builds the named scene.
		public static void Load(string name) {
			foreach (GameObject o in Objects.ToList()) Remove(o);
			waiting.Clear();
			Scene = name;
			level = null;
			Scenes[name]();
		}

		public static void Touch(Vector2 position, Vector2 delta, TouchPhase phase) {
			Input.touches = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
			Frame();
		}

		public static void Click(Vector2 position) {
			Input.mouseDown = true;
			Input.mousePosition = position;
			Frame();
		}

		public static void Frame() {
			if (screen.Length != Screen.width * Screen.height) screen = new Color[Screen.width * Screen.height];
			Touch[] touches = Input.touches;
			if (touches.Length > 0 && touches[0].phase == TouchPhase.Began) press = touches[0].position;
			else if (Input.mouseDown) press = Input.mousePosition;
			if (press != null) press = new Vector2(press.Value.x, Screen.height - press.Value.y);

			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts)
				if (!script.started && script.enabled) {
					script.started = true;
					Call(script, "Start");
				}
			foreach (MonoBehaviour script in scripts)
				if (script.started && script.enabled) Call(script, "Update");
			ResumeWaiting(false);

			Array.Fill(screen, background);
			Drawn.Clear();
			foreach (MonoBehaviour script in Scripts())
				if (script.started && script.enabled) Call(script, "OnGUI");
			ResumeWaiting(true);

			foreach (GameObject o in doomed) Remove(o);
			doomed.Clear();
			Input.touches = new Touch[0];
			Input.mouseDown = false;
			press = null;
			if (level != null) Load(level);
		}

		internal static Color Pixel(int x, int y) {
			return x >= 0 && y >= 0 && x < Screen.width && y < Screen.height ? screen[y * Screen.width + x] : Color.black;
		}

		// Fills a GUI rect (top left origin) with the texture scaled into it, or plain grey.
		internal static void Draw(Rect rect, Texture2D texture) {
			for (int x = Math.Max(0, (int)rect.x); x < Math.Min(Screen.width, (int)(rect.x + rect.width)); x++)
				for (int y = Math.Max(0, (int)rect.y); y < Math.Min(Screen.height, (int)(rect.y + rect.height)); y++)
					screen[(Screen.height - 1 - y) * Screen.width + x] = texture == null ? grey
						: texture.GetPixel((int)((x + 0.5f - rect.x) / rect.width * texture.width), (int)((rect.y + rect.height - y - 0.5f) / rect.height * texture.height));
		}

		internal static void Resume(MonoBehaviour script, IEnumerator routine) {
			try {
				if (routine.MoveNext()) waiting.Add((script, routine, routine.Current is WaitForEndOfFrame));
			} catch (Exception e) {
				Console.WriteLine(e);
			}
		}

		static void ResumeWaiting(bool atEnd) {
			var due = waiting.FindAll(w => w.atEnd == atEnd);
			waiting.RemoveAll(w => w.atEnd == atEnd);
			foreach (var w in due)
				if (w.script != null) Resume(w.script, w.routine);
		}

		static List<MonoBehaviour> Scripts() {
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		// An exception thrown by a script is printed and the frame goes on, as in Unity.
		static void Call(MonoBehaviour script, string method) {
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				m?.Invoke(script, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}

		static void Remove(GameObject o) {
			Objects.Remove(o);
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Application {
		public static string persistentDataPath;
		public static void LoadLevel(string name) { Host.level = name; }
		public static void Quit() { Host.Quitting = true; }
	}

	// One frame's input: a touch or a click of the left mouse button, bottom left origin.
	public static class Input {
		internal static Touch[] touches = new Touch[0];
		internal static bool mouseDown;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return GetMouseButtonDown(button); }
		public static Vector3 mousePosition { get; internal set; }
	}

	// Rects count from the top left. A box or button is drawn plain grey and recorded with its
	// text; a button or slider answers this frame's tap or click.
	public static class GUI {
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture2D image) { Host.Draw(position, image); }

		public static void Box(Rect position, string text) {
			Host.Draw(position, null);
			Host.Drawn.Add("Box \"" + text + "\"");
		}

		public static bool Button(Rect position, string text) {
			Host.Draw(position, null);
			Host.Drawn.Add("Button \"" + text + "\"");
			return Host.press != null && position.Contains(Host.press.Value);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			if (Host.press == null || !position.Contains(Host.press.Value)) return value;
			return leftValue + (Host.press.Value.x - position.x) / position.width * (rightValue - leftValue);
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
