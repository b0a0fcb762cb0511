// The host's part of the game, in place of the Unity editor and player: builds the scenes the
// scripts load by name and sets what the inspector set, then runs frames on commands typed on
// standard input. It holds no game logic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Program.Main and the tests share this class: Setup fills Host.Scenes, Load builds a scene by
/// name, and Command turns one typed line into frames of the Host loop.
/// </summary>
public static class Program {
	/// <summary>
	/// The last scene name that Report printed, so "loaded NAME" appears once for each change of
	/// scene; it starts null, so the first Load always prints.
	/// </summary>
	static string shown;

	public static void Main(string[] args) {
		// Setup must come first, since Host.Load runs the builder stored under the name, and a
		// name that Setup never stored makes the dictionary lookup throw KeyNotFoundException.
		Setup(800, 480, Path.GetFullPath("persistentData"));
		Load(args.Length > 0 ? args[0] : "menuScene");
		string line;
		while (!Host.Quitting && (line = Console.ReadLine()) != null) Command(line);
		// Printed only when a script called Application.Quit; when standard input ends, the loop
		// just stops.
		if (Host.Quitting) Console.WriteLine("quit");
	}

	public static void Setup(int width, int height, string dataPath) {
		// Reset here because the tests call Setup again for each scene they start, and a flag left
		// from an earlier quit would stop Main's loop and "wait" at once.
		Host.Quitting = false;
		Screen.width = width;
		Screen.height = height;
		Directory.CreateDirectory(Application.persistentDataPath = dataPath);
		// Buttons are built in the order given, top first, and the type argument picks the script
		// for that menu.
		Host.Scenes["menuScene"] = () => Menu<MenuScript>("IgrajButton", "GalerijaButton", "IzhodButton");
		Host.Scenes["exitMenuScene"] = () => Menu<ExitMenuScript>("DaButton", "NeButton");
		Host.Scenes["gameOverScene"] = () => Menu<gameOverScript>("DaButton");
		Host.Scenes["scene1"] = Scene1;
		Host.Scenes["Galerija"] = () => {
			Galerija galerija = new GameObject("Galerija").AddComponent<Galerija>();
			galerija.naprejButton = White();
			galerija.nazajButton = White();
		};
		Host.Scenes["DCTDekodiranje"] = () => new GameObject("DCTDekodiranje").AddComponent<DCTDekodiranje>();
	}

	public static void Load(string scene) {
		// The builder runs now, but no script's Start runs until the first Frame.
		Host.Load(scene);
		Report();
	}

	// tap X Y, drag X Y DX DY, click X Y, wait N, show, shot FILE; positions count from the bottom left.
	public static void Command(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Parsing with the invariant culture makes "1.5" read the same on any machine. A missing
		// word gives IndexOutOfRangeException and a bad number gives FormatException, and both end
		// at the usage line below.
		float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
		try {
			switch (word.Length > 0 ? word[0] : "") {
				// Each tap, drag or click runs exactly one frame. A tap is a Began touch with no
				// movement, the only phase that Host.Frame takes as a press for GUI buttons.
				case "tap": Host.Touch(new Vector2(Number(1), Number(2)), new Vector2(0, 0), TouchPhase.Began); break;
				// A Moved touch carries the drag distance but is not a press, so it can pan the
				// camera without hitting a GUI button.
				case "drag": Host.Touch(new Vector2(Number(1), Number(2)), new Vector2(Number(3), Number(4)), TouchPhase.Moved); break;
				case "click": Host.Click(new Vector2(Number(1), Number(2))); break;
				case "wait":
					// Number(1) is read on every pass, so "wait 2.5" runs 3 frames (i = 0, 1, 2).
					// The loop stops early once a script quits.
					for (int i = 0; i < Number(1) && !Host.Quitting; i++) {
						Host.Frame();
						// Reporting after each frame prints a scene change at the frame where it
						// happened, in order with any other output.
						Report();
					}
					break;
				case "show": Show(); break;
				case "shot": Shot(word[1]); break;
				case "": break;
				// An unknown command reuses the FormatException path to print the usage line. Any
				// other exception is not caught and leaves Command.
				default: throw new FormatException();
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("commands: tap X Y, drag X Y DX DY, click X Y, wait N, show, shot FILE");
		}
		// This prints a scene that a tap or click loaded, because that load happens at the end of
		// the command's frame.
		Report();
	}

	static void Report() {
		if (Host.Scene != shown) Console.WriteLine("loaded " + (shown = Host.Scene));
	}

	static void Show() {
		Console.WriteLine("scene " + Host.Scene);
		foreach (string drawn in Host.Drawn) Console.WriteLine("  " + drawn);
		// GroupBy keeps the order in which each tag first appears in Host.Objects.
		Console.WriteLine("  tags: " + string.Join(", ", Host.Objects.GroupBy(o => o.tag).Select(g => g.Key + " " + g.Count())));
	}

	static void Shot(string file) {
		Texture2D screen = new Texture2D(Screen.width, Screen.height);
		screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		// Binary PPM: an ASCII header of width, height and maximum value, then 3 bytes per pixel.
		List<byte> ppm = new List<byte>(System.Text.Encoding.ASCII.GetBytes("P6\n" + Screen.width + " " + Screen.height + "\n255\n"));
		// PPM rows run from the top, while texture row 0 is the bottom, so y counts down.
		for (int y = Screen.height - 1; y >= 0; y--)
			for (int x = 0; x < Screen.width; x++) {
				Color c = screen.GetPixel(x, y);
				// Channels from 0 to 1 scale to bytes. For example, 0.5 becomes 127.5, and
				// Math.Round takes it to the even 128.
				ppm.AddRange(new[] { (byte)Math.Round(c.r * 255), (byte)Math.Round(c.g * 255), (byte)Math.Round(c.b * 255) });
			}
		File.WriteAllBytes(file, ppm.ToArray());
	}

	// A menu: one orthographic camera looking along +z and a row of buttons with box colliders,
	// from the top: at screen (400, 336), (400, 240), (400, 144) on 800 x 480, each 192 x 48.
	static void Menu<T>(params string[] buttons) where T : MonoBehaviour, new() {
		NewCamera("Main Camera", true).transform.position = new Vector3(0, 0, -10);
		for (int i = 0; i < buttons.Length; i++) {
			GameObject button = new GameObject(buttons[i]);
			// With the camera's orthographic size of 5, 480 pixels span 10 units, or 48 pixels per
			// unit. Button i = 0 at y = 2 lands at 240 + 96 = 336, and i = 2 at y = -2 lands at
			// 144. The 4 × 1 collider is 192 × 48 pixels.
			button.transform.position = new Vector3(0, 2 - 2 * i, 0);
			button.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
		}
		new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static void Scene1() {
		GlavnaSkripta glavna = new GameObject("GlavnaSkripta") { tag = "TagGlavnaSkripta" }.AddComponent<GlavnaSkripta>();
		glavna.gameObject.AddComponent<AudioSource>();
		glavna.camera1 = NewCamera("Main Camera", true);
		glavna.camera1.gameObject.AddComponent<PremikanjeKamere>();
		glavna.camera2 = NewCamera("Secondary Camera", false);
		// Every public Texture2D field of the script gets its own white texture, so none is left
		// null.
		foreach (FieldInfo field in typeof(GlavnaSkripta).GetFields())
			if (field.FieldType == typeof(Texture2D)) field.SetValue(glavna, White());
		glavna.kamen = Prefab("kamen");
		glavna.kockaaaa = Prefab("kockaaaa");
		glavna.mob = Prefab("mob");
		glavna.tekst_GO = Prefab("tekst");
		// All three monster prefabs share these three explosion prefabs.
		GameObject[] eksplozije = { Prefab("eksplozija1"), Prefab("eksplozija2"), Prefab("eksplozija3") };
		glavna.MonsterKamniti = Monster("MonsterKamniti", 1, eksplozije);
		glavna.monsterOgnjeni = Monster("monsterOgnjeni", 2, eksplozije);
		glavna.MonsterVodni = Monster("MonsterVodni", 3, eksplozije);
		glavna.ognjeniStolp = Tower<TowerFireGOScript>("ognjeniStolp", "TagFireTower");
		glavna.kamnitiStolp = Tower<TowerStoneGOScript>("kamnitiStolp", "TagStoneTower");
		glavna.ledeniStolp = Tower<TowerWaterGOScript>("ledeniStolp", "TagWaterTower");
		glavna.DCTkodiraj = Prefab("DCTkodiraj");
		glavna.DCTkodiraj.AddComponent<DCTKodiranje>();
		glavna.DCTdekodiraj = Prefab("DCTdekodiraj");
		glavna.DCTdekodiraj.AddComponent<DCTDekodiranje>();
	}

	static Camera NewCamera(string name, bool enabled) {
		// Both cameras carry the MainCamera tag. Camera.main returns the first enabled one, so the
		// secondary camera becomes main only once the first is disabled.
		Camera camera = new GameObject(name) { tag = "MainCamera" }.AddComponent<Camera>();
		camera.enabled = enabled;
		return camera;
	}

	// A prefab is kept out of the scene until Instantiate clones it.
	static GameObject Prefab(string name, string tag = "Untagged") {
		GameObject prefab = new GameObject(name) { tag = tag };
		// The GameObject constructor has already added the object to Host.Objects. Removing it
		// keeps the frame loop from running its scripts and keeps tag searches from finding it;
		// clones made by Instantiate enter the scene again.
		Host.Objects.Remove(prefab);
		return prefab;
	}

	static GameObject Monster(string name, int tip, GameObject[] eksplozije) {
		GameObject prefab = Prefab(name, "TagMonster");
		MonsterGOScript monster = prefab.AddComponent<MonsterGOScript>();
		monster.tip = tip;
		monster.eksplozija1 = eksplozije[0];
		monster.eksplozija2 = eksplozije[1];
		monster.eksplozija3 = eksplozije[2];
		return prefab;
	}

	static GameObject Tower<T>(string name, string tag) where T : MonoBehaviour, new() {
		GameObject prefab = Prefab(name, tag);
		prefab.AddComponent<AudioSource>().clip = new AudioClip();
		// The three tower types share these field names but no common base type here, so the
		// fields are set through dynamic, and a missing field fails only at run time.
		dynamic tower = prefab.AddComponent<T>();
		// Each tower prefab gets a bullet prefab of its own.
		tower.Metek = Prefab("Metek");
		tower.Moc = 25f;
		tower.HitrostIzstrelka = 5f;
		tower.domet = 16f;
		return prefab;
	}

	// Missing art: a blank white texture.
	static Texture2D White() {
		// GetPixel clamps coordinates, so this single pixel fills any rect it is drawn into.
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, Color.white);
		return texture;
	}
}
