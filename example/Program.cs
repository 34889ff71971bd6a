// The editor's part: builds the two scenes in code, as the editor would, and runs a frame for each typed line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Begin() {
		// The array position is the level index, so Splash is level 0 and MovementTest level 1;
		// Load passes that number to OnLevelWasLoaded.
		Engine.Scenes = new (string, Action)[] { ("Splash", Splash), ("MovementTest", Arena) };
		Engine.Start("Splash");
	}

	static void Main() {
		Begin();
		// Runs one step per input line until input ends. The state is printed after every line, a
		// wait included, because continue still runs the loop's printing part.
		for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(Show())) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.FirstOrDefault() == "wait") {
				// "wait 1.5" runs round(1.5 / 0.02) = 75 frames with nothing pressed; a wait
				// without a number throws.
				Engine.Wait(float.Parse(words[1]));
				continue;
			}
			// A word such as Horizontal1=1 sets that axis, and the value stays for later frames
			// until it is set again.
			foreach (string[] axis in words.Select(w => w.Split('=')).Where(a => a.Length == 2))
				Engine.Axes[axis[0]] = float.Parse(axis[1]);
			// The remaining words name the buttons down in this frame, such as A1 or Start1.
			Engine.Frame(words.Where(w => !w.Contains('=')).ToArray());
		}
	}

	/* the level, players, the victory text, then markers, stars and the pause panel: the child objects */
	static string Show() => string.Join(" | ", Engine.All().Where(g => g.activeInHierarchy).Select(g =>
		g.GetComponent<Rigidbody2D>() is Rigidbody2D body ? (g.tag == "Untagged" ? g.name : g.tag) + " at " + g.transform.position + " moving " + body.velocity
		: g.GetComponent<Text>() is Text text ? (text.enabled ? text.text : null)
		: g.transform.parent != null ? g.name : null).Where(s => s != null).Prepend(Application.loadedLevelName));

	/// <summary>
	/// Markers, stars and the pause panel start as inactive children, so they show only once code
	/// activates them.
	/// </summary>
	static GameObject Hidden(string name, Component parent) {
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.SetActive(false);
		return g;
	}

	static GameObject MainCamera() {
		var g = new GameObject("Main Camera") { tag = "MainCamera" };
		g.AddComponent<Camera>();
		return g;
	}

	static GameObject[] SpawnPoints() => Enumerable.Range(0, 4).Select(i => {
		var g = new GameObject("Spawn" + i);
		// Spawn points sit at x = -6, -2, 2 and 6.
		g.transform.position = new Vector3(i * 4 - 6, 0, 0);
		return g;
	}).ToArray();

	/// <summary>
	/// Prefab keeps the player out of the scene, so it gets no frames of its own and only its
	/// clones play.
	/// </summary>
	static GameObject PlayerPrefab() {
		GameObject p = Engine.Prefab("Player");
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<Pusher>();
		p.AddComponent<XController>();
		p.AddComponent<CharacterMove>();
		return p;
	}

	static void Splash() {
		MainCamera();
		var menu = new GameObject("Menu").AddComponent<Menu>();
		menu.connected = Enumerable.Range(1, 4).Select(i => Hidden("marker" + i, menu)).ToArray();
		new GameObject("SoundFX").AddComponent<SoundFXPlayer>().clips =
			new[] { "pressA", "pressB", "pressSTART" }.Select(n => new AudioClip { name = "FightFX - " + n }).ToArray();
		new GameObject("Players").AddComponent<LoadOver>();
		var list = new GameObject("Abilities").AddComponent<AbilityList>();
		for (int i = 1; i <= 6; i++) {
			Ability a = Engine.Prefab("Ability" + i).AddComponent<Ability>();
			// Impulses run from (-2,1) and (-1,2) up to (3,6), so all six differ.
			a.impulse = new Vector2(i - 3, i);
			list.abilities.Add(a);
		}
		var start = new GameObject("SplashStart").AddComponent<SplashStart>();
		start.prefab_player = PlayerPrefab();
		start.spawnpoints = SpawnPoints().Select(g => g.transform).ToArray();
		start.abilityList = list;
		new GameObject("MatchSettings").AddComponent<MatchSettings>();
	}

	static void Arena() {
		MainCamera().AddComponent<EnableCameraDepthInForward>();
		var menu = new GameObject("Menu").AddComponent<Menu>();
		menu.pausePanel = Hidden("pause", menu);
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.player = PlayerPrefab();
		manager.spawnPoints = SpawnPoints();
		manager.playerPoints = Enumerable.Range(1, 4).Select(i => {
			var holder = new GameObject("Stars" + i).AddComponent<StarHolder>();
			// Each holder gets three hidden stars, named star1.1 to star4.3 across the four
			// holders.
			holder.Stars = Enumerable.Range(1, 3).Select(j => Hidden("star" + i + "." + j, holder)).ToArray();
			return holder;
		}).ToArray();
		var victory = new GameObject("Victory").AddComponent<Text>();
		// The victory text exists from the start but is disabled, so Show leaves it out until it
		// is enabled.
		victory.enabled = false;
		manager.victoryText = victory.gameObject;
	}
}
