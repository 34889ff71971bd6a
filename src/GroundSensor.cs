using System;
using UnityEngine;

/// <summary>
/// Detects whether the player's feet overlap any collider tagged "Ground".
/// Attach to an object under the Player with a trigger collider
/// that sits just at the character's feet.
/// </summary>
public class GroundSensor : MonoBehaviour
{
    /// <summary> True when at least one overlapping ground collider is detected. </summary>
    public bool IsOnGround => m_collisionCount != 0;

    /// <summary>
    /// Raised only on the transition from no ground contacts to one, so overlapping several ground
    /// colliders at once fires it a single time.
    /// </summary>
    public event Action OnHitGround;
    public event Action OnLeaveGround;

    /// <summary>
    /// Counts ground colliders currently overlapping; a count instead of a flag keeps leaving one
    /// tile from reporting airborne while another still touches.
    /// </summary>
    private int m_collisionCount;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "Ground")                  // skip non-ground colliders
            return;

        m_collisionCount++;
        if (m_collisionCount == 1)                  // first contact: inform listeners
            OnHitGround?.Invoke();
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag != "Ground")
            return;

        // Assumes every exit matches an earlier enter; an unmatched exit drives the count negative
        // and IsOnGround stays true.
        m_collisionCount--;
        if (m_collisionCount == 0)                  // last ground contact gone
            OnLeaveGround?.Invoke();
    }
}
