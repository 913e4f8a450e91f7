/*
 * Plays boss sound effects through one shared AudioSource, so a new effect cuts off any effect
 * still playing. Each play method runs only while Util.sound equals 1, and Start must have cached
 * the source first.
 */
using UnityEngine;

public class AuBoss : MonoBehaviour {
	AudioSource _audioB ;
	
	public AudioClip soundAttack;
	public AudioClip soundBume;
	public AudioClip soundCheet;
    
    // Use this for initialization
	void Start () {
		_audioB = gameObject.GetComponent<AudioSource>();

	}

	public void OnSoundAttack()
	{
		if (Util.sound == 1) {
			_audioB.clip = soundAttack;
			_audioB.Play();
		}
	}
	public void OnSoundBume()
	{
		if (Util.sound == 1) {
			_audioB.clip = soundBume;
			_audioB.Play();
		}
	}
	public void OnSoundCheet()
	{
		if (Util.sound == 1) {
			_audioB.clip = soundCheet;
			_audioB.Play();
		}
	}
	public void OffSound()
	{
		_audioB.Stop();
	}


}
