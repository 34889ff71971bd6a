/*
 * Names controller buttons; SplashStart binds abilities to A, B, X and Y.
 */
using UnityEngine;

public enum XButton
{
	A, B, X, Y, Start, TriggerLeft
}
