using UnityEngine;
using System.Collections;

public class timedLife : MonoBehaviour {

	public float Seconds;
	// Use this for initialization
	void Start () {
		StartCoroutine ("Life");
	}
	
	IEnumerator Life () {
		// Destroys the object three seconds after Start.
		yield return new WaitForSeconds (3);
		Destroy(gameObject);
	}
}
