/*
 * Plays button and pause click sounds through the GameObject's AudioSource when Util.sound equals
 * 1, with each call replacing the current clip. OffSound and OnSound ignore that setting and just
 * stop or replay the last assigned clip.
 */
using UnityEngine;

public class AuButton : MonoBehaviour {
	AudioSource _audioBt ;

	public AudioClip button;
    public AudioClip pause;

	public bool offSound;
	// Use this for initialization
	void Start () {
		_audioBt = gameObject.GetComponent<AudioSource>();	
	}
	
	public void OnSoundButton()
	{
		if (Util.sound == 1) {
			_audioBt.clip = button;
			_audioBt.Play();	
		}
	}

    public void OnSoundPause()
    {
        if (Util.sound == 1)
        {
            _audioBt.clip = pause;
            _audioBt.Play();
        }
    }

	public void OffSound()
	{
		_audioBt.Stop();
	}
    public void OnSound()
    {
        _audioBt.Play();
    }
}
