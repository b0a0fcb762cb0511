/*
 * These tests play the tower scene through typed taps, drags and waits, then check the main
 * script's fields, tagged object counts and the GUI boxes of the last frame. Facts that run
 * thousands of frames start on a 160 × 96 screen, so each frame fills fewer pixels. Other facts
 * call the path search directly and walk its result cell by cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Taps on the 800 x 480 screen (bottom left origin): building mode (20, 40), fire (20, 100),
// stone (20, 160), ice (20, 215), camera (20, 270), cancel (20, 330), confirm (20, 385), music
// slider (50, 460), towers' slider (40, 420), gallery icon (660, 40). With the main camera at
// its start, a map tap at (200, 264) picks cell (10, 7), beside the path; (125, 264) picks
// (10, 8), on the path; (466, 168) picks (8, 5), a stone.
public class Scene1Tests {
	[Fact]
	public void StartDrawsTheMapFindsThePathAndSpawnsTheFirstWave() {
		Play.Start("scene1");
		Play.Type("wait 2");
		int[,] teren = Play.Get<int[,]>(Play.Script<GlavnaSkripta>(), "teren");
		// Cells holding -3 must each have two kamen clones, and cells holding -2 one kockaaaa
		// clone.
		Assert.Equal(2 * teren.Cast<int>().Count(t => t == -3), Host.Objects.Count(o => o.name == "kamen(Clone)"));
		Assert.Equal(teren.Cast<int>().Count(t => t == -2), Host.Objects.Count(o => o.name == "kockaaaa(Clone)"));
		Assert.Equal(20, Play.Count("TagMonster"));
		List<Vector2> pot = Play.Script<MonsterGOScript>().naj_pot;
		// Path points are 40 units per cell: 280 = 7 × 40 and 320 = 8 × 40 match the entry cell
		// (0, 7) and the exit cell (19, 8) used at the end of this class.
		Assert.Equal((1f, 280f), (pot.First().x, pot.First().y));
		Assert.Equal((800f, 320f), (pot.Last().x, pot.Last().y));
		Assert.Equal("Box \"100\" Box \"1\" Box \"1000\"", Play.Drawn());
	}

	[Fact]
	public void MonstersThatReachTheExitCostALifeEachAndTheNextWaveComes() {
		Play.Start("scene1", 160, 96);
		Play.Type("wait 2");
		MonsterGOScript monster = Play.Script<MonsterGOScript>();
		Vector3 start = monster.transform.position;
		Play.Type("wait 20");
		Assert.NotEqual(start.x, monster.transform.position.x);
		Assert.True(Play.Until(() => Play.Drawn().Contains("Box \"2\""), 8000));
		// All 20 monsters reaching the exit take the first box from 100 to 80, one each, and the
		// second box moves to 2.
		Assert.Equal("Box \"80\" Box \"2\" Box \"1000\"", Play.Drawn());
		Assert.Equal(20, Play.Count("TagMonster"));
	}

	[Fact]
	public void ATowerPlacedOnAFreeCellCostsItsPointsAndTheNextPathGoesAroundIt() {
		Play.Start("scene1");
		// This enters building mode, picks the fire tower, picks cell (10, 7) and confirms.
		Play.Type("wait 1", "tap 20 40", "tap 20 100", "tap 200 264", "tap 20 385", "wait 1");
		GameObject tower = GameObject.FindGameObjectsWithTag("TagFireTower").Single();
		Assert.Equal((0.5f, 1.5f), (tower.transform.position.x, tower.transform.position.z));
		// Placing the tower takes 50 from the 1000 points.
		Assert.Contains("Box \"950\"", Play.Drawn());
		// Destroy removes the monsters at the end of the next frame, so a new wave comes and takes
		// a path planned with the tower in place.
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("TagMonster")) UnityEngine.Object.Destroy(monster);
		Play.Type("wait 2");
		List<Vector2> pot = Play.Script<MonsterGOScript>().naj_pot;
		Assert.Contains(pot, p => p.y == 9 * 40);
		// The new path drops to row 9 and leaves row 8 free where x is from 360 to 440, the cells
		// 9 to 11 beside the tower.
		Assert.DoesNotContain(pot, p => p.y == 8 * 40 && p.x >= 9 * 40 && p.x <= 11 * 40);
	}

	[Fact]
	public void PlacementIsRefusedOnThePathAndOnAStone() {
		Play.Start("scene1");
		GlavnaSkripta glavna = Play.Script<GlavnaSkripta>();
		// One water tower is chosen, then confirmed once over path cell (10, 8) and once over
		// stone cell (8, 5). Both confirmations are refused, so building mode stays on and the
		// points stay at 1000.
		Play.Type("wait 1", "tap 20 40", "tap 20 215", "tap 125 264", "tap 20 385", "tap 466 168", "tap 20 385", "wait 1");
		Assert.Equal(1, Play.Count("TagWaterTower"));
		Assert.True(Play.Get<bool>(glavna, "postavljanje_stolpa"));
		int[,] teren = Play.Get<int[,]>(glavna, "teren");
		Assert.Equal((0, -3), (teren[10, 8], teren[8, 5]));
		Assert.Contains("Box \"1000\"", Play.Drawn());
	}

	[Fact]
	public void CancelRemovesTheUnplacedTowerAndTheCameraButtonLeavesBuildingMode() {
		Play.Start("scene1");
		Play.Type("wait 1", "tap 20 40", "tap 20 160", "wait 1");
		Assert.Equal(1, Play.Count("TagStoneTower"));
		Assert.Equal("Main Camera", Camera.main.name);
		Play.Type("tap 20 330", "wait 1");
		Assert.Equal(0, Play.Count("TagStoneTower"));
		// The camera button disables the main camera, so Camera.main falls to the secondary one.
		// After that, the fire button no longer makes a tower.
		Play.Type("tap 20 270", "wait 1");
		Assert.Equal("Secondary Camera", Camera.main.name);
		Play.Type("tap 20 100", "wait 1");
		Assert.Equal(0, Play.Count("TagFireTower"));
	}

	[Fact]
	public void ATowerShootsAMonsterInRangeThatDiesWithItsExplosionAndPoints() {
		Play.Start("scene1");
		Play.Type("wait 1", "tap 20 40", "tap 20 100", "tap 200 264", "tap 20 385");
		GlavnaSkripta glavna = Play.Script<GlavnaSkripta>();
		Assert.True(Play.Until(() => glavna.skupne_tocke > 950, 3000));
		// A single kill adds 20, 30 or 40 points to the 950 left after building.
		Assert.Contains(glavna.skupne_tocke - 950, new[] { 20, 30, 40 });
		Assert.Contains(Host.Objects, o => o.name.StartsWith("eksplozija"));
	}

	[Fact]
	public void TheSlidersSetTheMusicAndTheTowersVolume() {
		Play.Start("scene1");
		Play.Type("wait 1", "tap 20 40", "tap 20 160", "tap 200 264", "tap 20 385", "tap 50 460");
		GlavnaSkripta glavna = Play.Script<GlavnaSkripta>();
		Assert.Equal(25 / 38.4f, glavna.audio.volume, 4);
		Play.Type("tap 40 420", "wait 1");
		// The towers' slider changes only the tower's source, and the music keeps the volume the
		// first slider set.
		Assert.Equal(15 / 38.4f, GameObject.FindGameObjectsWithTag("TagStoneTower").Single().audio.volume, 4);
		Assert.Equal(25 / 38.4f, glavna.audio.volume, 4);
	}

	[Fact]
	public void ADragInBuildingModePansTheMainCameraWithinItsBounds() {
		Play.Start("scene1");
		Play.Type("wait 1", "drag 400 240 0 -100");
		Assert.Equal((-11.6f, -0.37f), (Camera.main.transform.position.x, Camera.main.transform.position.z));
		Play.Type("tap 20 40", "wait 1", "drag 400 240 50 -100");
		Assert.Equal(1f, Camera.main.transform.position.x, 4);
		Assert.Equal(0.5f, Camera.main.transform.position.z, 4);
		Play.Type("drag 400 240 1000 -1000");
		// An oversized drag stops at the pan bounds, x 5.5 and z 3.5, with the height staying at
		// 10.
		Assert.Equal((5.5f, 10f, 3.5f), (Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z));
	}

	[Fact]
	public void TheLastLifeLostEndsTheGameAndTheGalleryIconGoesToTheMenu() {
		Play.Start("scene1", 160, 96);
		Play.Type("wait 1");
		// With one life left, the first monster to reach the exit ends the game.
		Play.Script<GlavnaSkripta>().zivljenja = 1;
		Assert.True(Play.Until(() => Host.Scene == "gameOverScene", 3000));
		Play.Start("scene1");
		Play.Type("wait 1", "tap 660 40");
		Assert.Equal("menuScene", Host.Scene);
	}

	[Fact]
	public void ThePathJoinsEntryToExitThroughFreeCellsAroundATower() {
		Play.Start("scene1");
		Play.Type("wait 1");
		GlavnaSkripta glavna = Play.Script<GlavnaSkripta>();
		int[,] teren = Play.Get<int[,]>(glavna, "teren");
		// The same checks run twice, first on the plain map and then with a tower beside the path.
		foreach (bool tower in new[] { false, true }) {
			// A tower at (6, 9) raises the cost of the path's cells (5..7, 8); a free way goes below it.
			if (tower) glavna.nastavi_okolico_stolpa(6, 9);
			Assert.Equal(1, glavna.Dijkstra(0, 7));
			// The path list does not hold the entry cell, so the entry is put in front. Each later
			// cell must then be one orthogonal step from the one before it and hold 0, a free
			// cell.
			List<(int x, int y)> cells = new[] { (0, 7) }.Concat(glavna.idealna_pot_za_monsterja(19, 8).Select(c => (c.x, c.y))).ToList();
			Assert.Equal((19, 8), cells.Last());
			for (int i = 1; i < cells.Count; i++) {
				Assert.Equal(1, Math.Abs(cells[i].x - cells[i - 1].x) + Math.Abs(cells[i].y - cells[i - 1].y));
				Assert.Equal(0, teren[cells[i].x, cells[i].y]);
			}
		}
	}
}
