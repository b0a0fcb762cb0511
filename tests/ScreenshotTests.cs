/*
 * Drives the game through scripted taps and waits to test screenshots end to end: capturing,
 * saving or discarding, the saved file's header and numbering, browsing pictures in the gallery,
 * and showing them again at another screen size and in the decoder scene. Each picture is read
 * from the capturing component before saving, then measured against the rendered screen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Taps on the 800 x 480 screen (bottom left origin), where the HUD's grey boxes fill whole 8 x 8
// blocks: screenshot icon (660, 420), the area that allows the next screenshot (650, 360),
// Shrani (400, 330), Zavrzi (400, 240), building mode (20, 40); in the gallery: middle
// (400, 240), right (700, 240), left (100, 240), X (760, 470).
public class ScreenshotTests {
	// Takes a screenshot and saves it; returns the picture as captured.
	static Texture2D Capture(params string[] before) {
		Play.Type(before);
		Play.Type("tap 660 420", "wait 3");
		// The texture is read before Shrani is tapped; the cast to object makes this a plain
		// reference test rather than Unity's overloaded null comparison, and Last picks the most
		// recent capturing component.
		Texture2D captured = Host.Objects.Select(o => o.GetComponent<DCTKodiranje>()).Last(d => (object)d != null).slika;
		Play.Type("tap 400 330", "wait 1");
		return captured;
	}

	[Fact]
	public void AScreenshotIsSavedWithItsHeaderAndTheNextOneUnderTheNextNumber() {
		string data = Play.Start("scene1");
		Play.Type("wait 1", "tap 660 420", "wait 3");
		Assert.Contains("Button \"Shrani\" Button \"Zavrzi\"", Play.Drawn());
		Play.Type("tap 400 330", "wait 1");
		Assert.DoesNotContain("Shrani", Play.Drawn());
		byte[] file = File.ReadAllBytes(Path.Combine(data, "screen_0.DCT.bin"));
		// The header holds width and height as big-endian byte pairs: 3 * 256 + 32 = 800 and 1 *
		// 256 + 224 = 480.
		Assert.Equal(new byte[] { 3, 32, 1, 224, 5 }, file.Take(5));
		Assert.InRange(file.Length, 6, 800 * 480 * 3 / 4);
		// Without first tapping the area at (650, 360), the icon starts no new capture.
		Play.Type("tap 660 420", "wait 3");
		Assert.DoesNotContain("Shrani", Play.Drawn());
		Play.Type("tap 650 360", "tap 660 420", "wait 3", "tap 400 330", "wait 1");
		Assert.True(File.Exists(Path.Combine(data, "screen_1.DCT.bin")));
	}

	[Fact]
	public void ADiscardedScreenshotWritesNothing() {
		string data = Play.Start("scene1");
		Play.Type("wait 1", "tap 660 420", "wait 3", "tap 400 240", "wait 1");
		Assert.DoesNotContain("Zavrzi", Play.Drawn());
		Assert.Empty(Directory.GetFiles(data));
	}

	[Fact]
	public void TheGalleryShowsTheSavedScreenshotsAndMovesBetweenThem() {
		Play.Start("scene1");
		Texture2D[] pictures = { Capture("wait 1"), Capture("tap 650 360", "tap 20 40") };
		Program.Load("menuScene");
		Play.Type("tap 400 240", "wait 1");
		Assert.Equal("Galerija", Host.Scene);
		// Rows 50 to 450 lie between the gallery's own buttons.
		Func<int, bool> shows = i => Play.Difference(Play.Screen(), pictures[i], 50, 450) < 1;
		// The test does not assume which saved picture the gallery opens on, so it finds the first
		// one and expects the other after each move.
		int first = shows(0) ? 0 : 1;
		Assert.True(shows(first) && !shows(1 - first));
		// A right tap with no middle tap before it leaves the picture in place; with two pictures,
		// each move alternates between them.
		Play.Type("tap 700 240");
		Assert.True(shows(first));
		Play.Type("tap 400 240", "tap 700 240");
		Assert.True(shows(1 - first));
		Play.Type("tap 400 240", "tap 700 240");
		Assert.True(shows(first));
		Play.Type("tap 400 240", "tap 100 240");
		Assert.True(shows(1 - first));
		Play.Type("tap 760 470");
		Assert.Equal("menuScene", Host.Scene);
	}

	[Fact]
	public void AnEmptyGalleryAsksToWaitAndThrowsNothing() {
		Play.Start("Galerija");
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Redirecting the console catches exceptions written as text; finally restores it even if
		// a tap throws.
		Console.SetOut(output);
		try {
			Play.Type("wait 1", "tap 400 240", "tap 700 240", "tap 400 240", "tap 100 240");
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("Box \"Pocakajte trenutek\"", Play.Drawn());
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void APictureSavedAtAnotherScreenSizeIsShownWhole() {
		// On 400 x 240 the screenshot icon is at (335, 210) and Shrani at (200, 165).
		string data = Play.Start("scene1", 400, 240);
		Play.Type("wait 1", "tap 335 210", "wait 3");
		Texture2D captured = Play.Script<DCTKodiranje>().slika;
		Play.Type("tap 200 165", "wait 1");
		// Point scaling brings the 400 x 240 picture up to 800 x 480 to match the larger screen,
		// which reads the same data folder.
		TextureScale.Point(captured, 800, 480);
		Program.Setup(800, 480, data);
		Program.Load("Galerija");
		Play.Type("wait 1");
		Assert.InRange(Play.Difference(Play.Screen(), captured, 50, 450), 0, 1);
		Program.Load("DCTDekodiranje");
		Play.Type("wait 1");
		Assert.InRange(Play.Difference(Play.Screen(), captured, 0, 480), 0, 1);
	}

	[Fact]
	public void TheDecoderSceneShowsTheLastScreenshot() {
		Play.Start("scene1");
		Texture2D captured = Capture("wait 1");
		Program.Load("DCTDekodiranje");
		Play.Type("wait 1");
		Assert.InRange(Play.Difference(Play.Screen(), captured, 0, 480), 0, 1);
	}
}
