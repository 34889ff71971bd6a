using UnityEngine;
using System.Collections;

public class timedLife : MonoBehaviour {

	public float Seconds;
	// Use this for initialization
	void Start () {
		StartCoroutine ("Life");
	}
	
	IEnumerator Life () {
		// Destroys the object Seconds after Start.
		yield return new WaitForSeconds (Seconds);
		Destroy(gameObject);
	}
}
