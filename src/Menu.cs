/*
 * Scene UI reached through the static instance set in Awake. It toggles per-slot connection
 * markers, shows a player's points as stars, and handles pausing and restarting.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public static Menu instance;
	/* one marker per controller slot, shown while that slot is connected */
	public GameObject[] connected;
	public GameObject pausePanel;
	private StarHolder[] stars;

	void Awake () {
		instance = this;
	}

	public void ConnectedPlayer (int i) {
		connected[i].SetActive(true);
	}

	public void DisconnectedPlayer (int i) {
		connected[i].SetActive(false);
	}

	public void SetStars (StarHolder[] holders) {
		stars = holders;
	}

	public void DisplayMessage (int player, int points) {
		// SetStars must run first. With 2 points and three stars, the first two show and the third
		// hides.
		GameObject[] s = stars[player].GetStars;
		for (int i = 0; i < s.Length; i++)
			s[i].SetActive(i < points);
	}

	public void TogglePaus () {
		pausePanel.SetActive(!pausePanel.activeSelf);
	}

	public void Restart () {
		pausePanel.SetActive(false);
		Application.LoadLevel(Application.loadedLevelName);
	}
}
