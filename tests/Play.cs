// Drives the game as a player would: scenes built by the example, commands typed to it, frames
// run by the Unity stand-in. Its state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	// Sets the screen and a fresh persistentData folder, loads the scene, returns the folder.
	public static string Start(string scene, int width = 800, int height = 480) {
		string data = Directory.CreateTempSubdirectory("game").FullName;
		Program.Setup(width, height, data);
		Program.Load(scene);
		return data;
	}

	public static void Type(params string[] commands) {
		foreach (string command in commands) Program.Command(command);
	}

	// Runs frames until the condition holds, at most the given number.
	public static bool Until(Func<bool> condition, int frames) {
		for (int i = 0; i < frames && !condition(); i++) Host.Frame();
		return condition();
	}

	public static T Script<T>() where T : MonoBehaviour {
		return Host.Objects.Select(o => o.GetComponent<T>()).First(s => (object)s != null);
	}

	public static T Get<T>(object owner, string field) {
		return (T)owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	public static int Count(string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	// The boxes and buttons the last frame drew.
	public static string Drawn() {
		return string.Join(" ", Host.Drawn);
	}

	// The last frame's screen.
	public static Texture2D Screen() {
		Texture2D screen = new Texture2D(UnityEngine.Screen.width, UnityEngine.Screen.height);
		screen.ReadPixels(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), 0, 0);
		return screen;
	}

	// The mean difference of the colour channels, over rows from y0 up to y1.
	public static double Difference(Texture2D a, Texture2D b, int y0, int y1) {
		double sum = 0;
		for (int x = 0; x < a.width; x++)
			for (int y = y0; y < y1; y++) {
				Color p = a.GetPixel(x, y), q = b.GetPixel(x, y);
				sum += Math.Abs(p.r - q.r) + Math.Abs(p.g - q.g) + Math.Abs(p.b - q.b);
			}
		return sum * 255 / (3.0 * a.width * (y1 - y0));
	}
}
