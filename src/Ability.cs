using UnityEngine;

/// <summary>
/// Pushes its player by impulse when the player's controller presses Button.
/// </summary>
public class Ability : MonoBehaviour {

	public XButton Button;
	public Vector2 impulse;

	void Update () {
		if (GetComponent<XController>().GetButtonDown(Button))
			GetComponent<Pusher>().ApplyImpulse(impulse);
	}
}
