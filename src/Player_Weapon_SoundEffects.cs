/*
 * Plays hit-surface sounds on this object's AudioSource; other code reaches it through the static
 * Instance set in Awake.
 */
using UnityEngine;

public class Player_Weapon_SoundEffects : MonoBehaviour {
	public static Player_Weapon_SoundEffects Instance;
	public AudioClip[] hitSurfaceClips;
	
	void Awake () {
		Instance = this;
	}
	
	// hitSurfaceClips is in Audio_HitSurfaceType order.
	public void PlayHitSurfaceClip ( Audio_HitSurfaceType type ) {
		audio.PlayOneShot(hitSurfaceClips[(int)type]);
	}
}
