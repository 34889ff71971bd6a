/*
 * Through the static instance, plays each clip whose name equals the requested sound at the given
 * position.
 */
using UnityEngine;

public class SoundFXPlayer : MonoBehaviour {

	public static SoundFXPlayer instance;
	public AudioClip[] clips;

	void Awake () {
		instance = this;
	}

	public void PlaySound (string sound, Vector3 position) {
		foreach (AudioClip clip in clips)
			if (clip.name == sound)
				AudioSource.PlayClipAtPoint(clip, position);
	}
}
