/*
 * Each menu scene's buttons must load the scene they name or quit the game, whether tapped or
 * clicked at their centres. Taps and clicks off every button must leave the scene as it was.
 * Between checks, Program.Load rebuilds the menu.
 */
using UnityEngine;
using Xunit;

// The buttons stand at (400, 336), (400, 240), (400, 144) on the 800 x 480 screen.
public class MenuTests {
	[Fact]
	public void MenuButtonsLoadTheirScenes() {
		Play.Start("menuScene");
		// 600 is 200 pixels right of the buttons' centre, beyond the 96-pixel half width, and
		// (100, 100) is below and left of all buttons.
		Play.Type("tap 600 336", "click 100 100");
		Assert.Equal("menuScene", Host.Scene);
		Play.Type("tap 400 336");
		Assert.Equal("scene1", Host.Scene);
		Program.Load("menuScene");
		Play.Type("click 400 240");
		Assert.Equal("Galerija", Host.Scene);
		Program.Load("menuScene");
		Play.Type("tap 400 144");
		Assert.Equal("exitMenuScene", Host.Scene);
	}

	[Fact]
	public void ExitMenuGoesBackOrQuits() {
		Play.Start("exitMenuScene");
		Play.Type("tap 400 144");
		Assert.Equal("exitMenuScene", Host.Scene);
		Play.Type("click 400 240");
		Assert.Equal("menuScene", Host.Scene);
		Program.Load("exitMenuScene");
		Play.Type("tap 400 336");
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void GameOverGoesBackToTheMenu() {
		Play.Start("gameOverScene");
		Play.Type("tap 400 240");
		Assert.Equal("gameOverScene", Host.Scene);
		Play.Type("tap 400 336");
		Assert.Equal("menuScene", Host.Scene);
	}
}
