/*
 * Sets a player's horizontal velocity each frame from its own axis and keeps the vertical
 * velocity; GameOver disables it and stops the body.
 */
using UnityEngine;

public class CharacterMove : MonoBehaviour {

	public float speed = 5;
	private int _id;

	public void SetID (int id) {
		_id = id;
	}

	public void GameStart () {
		enabled = true;
	}

	public void GameOver () {
		enabled = false;
		GetComponent<Pusher>().SetVelocity(Vector2.zero);
	}

	void Update () {
		// The axis name is "Horizontal" plus the id, such as Horizontal1.
		GetComponent<Pusher>().SetVelocity(new Vector2(Input.GetAxis("Horizontal" + _id) * speed, rigidbody2D.velocity.y));
	}
}
