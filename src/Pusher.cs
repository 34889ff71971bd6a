/*
 * Lets other code move this object's 2D rigidbody by impulse, continuous force or direct velocity.
 */
using UnityEngine;

public class Pusher : MonoBehaviour {

	public void ApplyImpulse(Vector2 impulse) {
		rigidbody2D.AddForce(impulse, ForceMode2D.Impulse);
	}

	public void ApplyForce(Vector2 force) {
		rigidbody2D.AddForce(force);
	}

	public void SetVelocity(Vector2 velocity) {
		rigidbody2D.velocity = velocity;
	}
}
