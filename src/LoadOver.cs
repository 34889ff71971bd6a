/*
 * Survives scene loads and reactivates every listed player object once a new level has loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadOver : MonoBehaviour {
	
	public List< GameObject > players = new List<GameObject>();
	
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
	
	public void OnLevelWasLoaded (int level) {
		foreach(GameObject g in players)
		{
			g.SetActive(true);
		}
	}
}
