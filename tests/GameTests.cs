/*
 * Drives the example scenes through the stub engine by feeding frames with pressed buttons and set
 * axes, then checks the game state. It covers joining and starting on the splash screen, spawning,
 * scoring and restarting in the arena, and single parts such as timed life, pushing, ground
 * sensing and camera depth. Every test that needs scenes rebuilds them with Program.Begin, which
 * clears the shared engine state; the Pusher and GroundSensor tests work on bare objects instead.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplashTests {
	[Fact]
	public void JoiningLeavingAndStartingWithNobodyIn() {
		Program.Begin();
		var sound = new StringWriter();
		Console.SetOut(sound);
		// The console is captured before the first frame because the stub's PlayClipAtPoint writes
		// clip names there, and the test checks their order. Slot 2 leaves on B2 while slot 1
		// stays joined.
		Engine.Frame("Start1");
		Engine.Frame("A1", "A2");
		Engine.Frame("B2");
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(new[] { true, false, false, false }, Menu.instance.connected.Select(m => m.activeSelf));
		Assert.Matches("pressSTART.*\n.*pressA.*\n.*pressA.*\n.*pressB", sound.ToString());
	}

	[Fact]
	public void StartCarriesPlayersWithFourAbilitiesThatPushThem() {
		Program.Begin();
		// Slots 1 and 3 join, Start1 starts, and the A1 in the third frame fires player 1's first
		// ability. Its velocity then equals that ability's impulse, while player 3 stays at zero.
		Engine.Frame("A1", "A3");
		Engine.Frame("Start1");
		Engine.Frame("A1");
		var players = Engine.All().Where(g => g.activeInHierarchy && g.GetComponent<XController>() != null).ToList();
		Assert.Equal(new[] { "Player_1", "Player_3" }, players.Select(p => p.tag));
		var abilities = players[0].comps.OfType<Ability>().ToList();
		Assert.Equal(new[] { XButton.A, XButton.B, XButton.X, XButton.Y }, abilities.Select(a => a.Button));
		Assert.Equal(4, abilities.Select(a => a.impulse).Distinct().Count());
		Assert.Equal(new[] { abilities[0].impulse, Vector2.zero }, players.Select(p => p.GetComponent<Rigidbody2D>().velocity));
	}

	[Fact]
	public void SplashStartNeedsFourSpawnPoints() {
		Program.Begin();
		// With three spawn points instead of four, the very first frame is expected to throw.
		GameObject.Find("SplashStart").GetComponent<SplashStart>().spawnpoints = new Transform[3];
		Assert.Throws<NotImplementedException>(() => Engine.Frame());
	}
}

public class ArenaTests {
	/* adds three players (two count), loads the arena, then presses Fire1 twice there */
	static GameManager Arena() {
		Program.Begin();
		// An empty string is a frame in which no button is down.
		foreach (string button in new[] { "Fire1", "Fire1", "Fire1", "Fire2", "", "Fire1", "", "Fire1", "" })
			Engine.Frame(button);
		return GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	static float[] SpeedsWithHorizontal1(GameManager manager) {
		// The axis stays set in Engine.Axes, so only the player reading Horizontal1 moves, at
		// speed 5 × 1 = 5; the other reads 0.
		Engine.Axes["Horizontal1"] = 1;
		Engine.Frame();
		return manager.ActivePlayers.Select(p => p.GetComponent<Rigidbody2D>().velocity.x).ToArray();
	}

	[Fact]
	public void MatchSettingsSpawnsTwoPlayersOnceMovedByTheirOwnAxis() {
		GameManager manager = Arena();
		Assert.Equal(new[] { "Player0", "Player1" }, manager.ActivePlayers.Select(p => p.name));
		// The second player stands on the second spawn point, at (-2, 0, 0).
		Assert.Equal(manager.spawnPoints[1].transform.position, manager.ActivePlayers[1].transform.position);
		Assert.Equal(new[] { 5f, 0f }, SpeedsWithHorizontal1(manager));
	}

	[Fact]
	public void ThirdPointWinsAndANewMatchStartsThreeSecondsLater() {
		GameManager manager = Arena();
		GameObject[] stars = manager.playerPoints[1].Stars;
		// After these five calls, the second star holder shows two of its three stars.
		foreach (int hit in new[] { 2, 0, 0, 2, 2 }) manager.UpdatePlayerPoints(2, hit);
		Assert.Equal(new[] { true, true, false }, stars.Select(s => s.activeSelf));
		// This call gives the win. The victory text turns on, the pause panel shows, and movement
		// stops even with the axis still at 1.
		manager.UpdatePlayerPoints(0, 2);
		Text text = manager.victoryText.GetComponent<Text>();
		Assert.Equal((true, "Player 2 has Won!", true), (text.enabled, text.text, Menu.instance.pausePanel.activeSelf));
		Assert.Equal(new[] { 0f, 0f }, SpeedsWithHorizontal1(manager));
		// 2.9 s is 145 frames, still before the 3 s mark, so the same manager remains. The extra
		// 0.2 s (10 frames) crosses it, so the scene reloads with a new manager and all stars
		// hidden.
		Engine.Wait(2.9f);
		Assert.Same(manager, GameObject.Find("GameManager").GetComponent<GameManager>());
		Engine.Wait(0.2f);
		GameManager next = GameObject.Find("GameManager").GetComponent<GameManager>();
		Assert.NotSame(manager, next);
		Assert.DoesNotContain(next.playerPoints.SelectMany(h => h.Stars), s => s.activeSelf);
	}

	[Fact]
	public void SpawnPositionPicksEachOfTheFourSpawnPoints() {
		GameManager manager = Arena();
		// Over 200 draws all four points should appear. Sorting by x gives -6, -2, 2 and 6, which
		// matches the spawn point order.
		var picked = Enumerable.Range(0, 200).Select(_ => manager.SpawnPosition()).Distinct().OrderBy(p => p.x);
		Assert.Equal(manager.spawnPoints.Select(s => s.transform.position), picked);
	}
}

public class PartsTests {
	[Fact]
	public void TimedLifeLivesItsSeconds() {
		Program.Begin();
		// One second is 50 frames. The object should still be found after 45 frames and gone after
		// 10 more.
		new GameObject("timed").AddComponent<timedLife>().Seconds = 1;
		Engine.Wait(0.9f);
		Assert.NotNull(GameObject.Find("timed"));
		Engine.Wait(0.2f);
		Assert.Null(GameObject.Find("timed"));
	}

	[Fact]
	public void PusherChangesVelocityByMass() {
		var body = new GameObject("body").AddComponent<Rigidbody2D>();
		var pusher = body.gameObject.AddComponent<Pusher>();
		body.mass = 2;
		// With mass 2, the impulse (2,4) gives (1,2). The force (100,0) adds 100 × 0.02 / 2 = 1 to
		// x, giving (2,2).
		pusher.ApplyImpulse(new Vector2(2, 4));
		Assert.Equal(new Vector2(1, 2), body.velocity);
		pusher.ApplyForce(new Vector2(100, 0));
		Assert.Equal(new Vector2(2, 2), body.velocity);
		pusher.SetVelocity(Vector2.zero);
		Assert.Equal(Vector2.zero, body.velocity);
	}

	[Fact]
	public void GroundSensorCountsOnlyGroundColliders() {
		var sensor = new GameObject("feet").AddComponent<GroundSensor>();
		int hits = 0, leaves = 0;
		sensor.OnHitGround += () => hits++;
		sensor.OnLeaveGround += () => leaves++;
		(int, int, bool) Send(string message, string tag) {
			sensor.gameObject.SendMessage(message, new GameObject(tag) { tag = tag }.AddComponent<Collider2D>());
			return (hits, leaves, sensor.IsOnGround);
		}
		// Wall contacts change nothing. Two ground entries count as one hit, and the sensor leaves
		// the ground only when the last ground contact exits.
		Assert.Equal((0, 0, false), Send("OnTriggerEnter2D", "Wall"));
		Send("OnTriggerEnter2D", "Ground");
		Send("OnTriggerEnter2D", "Ground");
		Assert.Equal((1, 0, true), Send("OnTriggerExit2D", "Ground"));
		Assert.Equal((1, 1, false), Send("OnTriggerExit2D", "Ground"));
		Assert.Equal((1, 1, false), Send("OnTriggerExit2D", "Wall"));
	}

	[Fact]
	public void CameraDepthSwitchesOnlyFromNone() {
		Program.Begin();
		Camera[] cameras = { new GameObject("none").AddComponent<Camera>(), new GameObject("normals").AddComponent<Camera>() };
		cameras[1].depthTextureMode = DepthTextureMode.DepthNormals;
		foreach (Camera c in cameras) c.gameObject.AddComponent<EnableCameraDepthInForward>();
		Engine.Frame();
		// Only a camera at None switches to Depth; DepthNormals is kept.
		Assert.Equal(new[] { DepthTextureMode.Depth, DepthTextureMode.DepthNormals }, cameras.Select(c => c.depthTextureMode));
	}
}
