/*
 * Survives scene loads and counts players added with Fire1; in MovementTest the first Fire1
 * instead spawns that many through GameManager, and Fire2 elsewhere loads MovementTest.
 */
using UnityEngine;

public class MatchSettings : MonoBehaviour {
	
	int _players;	
	bool _spawned;
	
	private void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	
	private void Update() {
		if (Input.GetButtonUp("Fire1")) {
			if (Application.loadedLevelName == "MovementTest" && !_spawned)
			{
				_spawned = true;
				GameObject.Find("GameManager").GetComponent<GameManager>().Initialize(_players);
			}
			else
				AddPlayer();
		}
		if (Application.loadedLevelName != "MovementTest" && Input.GetButtonUp("Fire2")) {
			Application.LoadLevel("MovementTest");
		}
	}

	private void AddPlayer() {
		// The cap keeps the count passed to Initialize at 0, 1 or 2.
		if (_players < 2) { _players++; }
	}

	private void Start() {
		if (Application.loadedLevelName != "MovementTest") {
			_spawned = false;
			_players = 0;
		}
	}
}
