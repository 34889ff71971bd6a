/*
 * Holds a box's three star slots and returns them through GetStars.
 */
using UnityEngine;

public class StarHolder : MonoBehaviour {

	public GameObject[] Stars = new GameObject [3];

	public GameObject[] GetStars{
		get{return Stars;
		}
	}
}
