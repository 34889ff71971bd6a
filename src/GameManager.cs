using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Spawns the players and keeps score; the first player to reach three points wins.
/// </summary>
public class GameManager : MonoBehaviour {
	
	/* the prefab for every player character*/
	public GameObject player;
	/* each spawn point refere to each player sequentialy and should be well placed in each column */
	public GameObject[] spawnPoints;
	/* each star should be attached in each box, wich it will fill up to three in a row */
	public StarHolder[] playerPoints;
	/* Global Variables */
	public List <GameObject> ActivePlayers = new List<GameObject>();
	/* this victoryText will be a general-one seen by all players*/
	public GameObject victoryText;
	private Text text;
	private int [] Points = new int[4];
	private int _victoryPoints = 3;
	
	
	private void Start() {
		text = victoryText.GetComponent<Text>();
		Menu.instance.SetStars(playerPoints);
	}

	/// <summary>
	/// Player ids are 1-based, so spawn point i gets id i+1. Needs at least as many spawn points as
	/// players.
	/// </summary>
	public void Initialize(int players) {
		for (int i = 0; i < players; i++) {
			var p = Instantiate(player, spawnPoints[i].transform.position, Quaternion.identity) as GameObject;
			p.name = "Player" + i;
			p.GetComponentInChildren<CharacterMove> ().SetID (i+1);
			ActivePlayers.Add(p);
			p.GetComponentInChildren<CharacterMove>().GameStart();
		}
	}

	/// <summary>
	/// A positive hit is the 1-based id of the scorer, who gains a point (hit 2 raises Points[1]).
	/// Otherwise the given player loses one point, never going below zero.
	/// </summary>
	public void UpdatePlayerPoints(int player, int hit) {
		if(hit > 0) {
			int i = hit - 1;
			Points[i] ++;
			Menu.instance.DisplayMessage (i, Points[i]);
			// Checks for equality, so the win fires once, on the exact third point.
			if (Points[i] == _victoryPoints) 
			{
				text.enabled = true;
				text.text = "Player " + (i+1).ToString ()+ " has Won!";
				Menu.instance.TogglePaus();
				for(int p = 0; p < ActivePlayers.Count; p++)
				{
					ActivePlayers[p].GetComponentInChildren<CharacterMove>().GameOver();
				}	
				StartCoroutine(Restart());
			}
		}
		else {
			int t = player - 1;
			if(Points[t] > 0) {
				Points[t]--;
				Menu.instance.DisplayMessage (t, Points[t]);
				if(Points[t] <= 0) {		
					Menu.instance.DisplayMessage (t,Points[t]);
				}
			}
		}
	}

	private IEnumerator Restart() {
		yield return new WaitForSeconds(3);
		Menu.instance.Restart();
	}

	public Vector3 SpawnPosition() {
		// The integer Range excludes 4, so it picks index 0 to 3; needs four spawn points.
		return spawnPoints[Random.Range(0,4)].transform.position;
	}
}
