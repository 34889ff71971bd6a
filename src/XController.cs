using UnityEngine;

public class XController : MonoBehaviour {

	public int _playerId;

	/* input names are the button followed by the player id, such as "A1" */
	public bool GetButtonDown (XButton button) {
		return Input.GetButtonDown(button.ToString() + _playerId);
	}
}
