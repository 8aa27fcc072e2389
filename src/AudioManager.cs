/*
 * Plays sound effects through the object's audio source, each public method firing one fixed slot
 * of _audioClip (0 to 4) as a one-shot.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip[] _audioClip = new AudioClip[5];	
	public void ClickSound () {
		audio.PlayOneShot(_audioClip[0]);	
	}
	public void CollectCoinSound () {
		audio.PlayOneShot(_audioClip[1]);
	}	
	public void CollisionSound () {
			audio.PlayOneShot(_audioClip[2]);		
	}
	public void HealthSound () {
		audio.PlayOneShot(_audioClip[3]);
	}
	public void ShieldSound () {
		audio.PlayOneShot(_audioClip[4]);
	}
}
