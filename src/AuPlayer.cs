/*
 * Plays player action sounds (kick, attack, jump, damage and death) through a single AudioSource
 * cached in Start, each gated on Util.sound equal to 1. Because every method reassigns the clip of
 * that same source, a new action cuts off the previous one.
 */
using UnityEngine;

public class AuPlayer : MonoBehaviour {
	AudioSource _audioP ;
	
	public AudioClip soundKick;
	public AudioClip soundAttack1;
	public AudioClip soundAttack2;
	public AudioClip soundJump;
	public AudioClip soundDamage;
	public AudioClip soundDead;

	public bool offSound;
	
	// Use this for initialization
	void Start () {
		_audioP = gameObject.GetComponent<AudioSource>();
	}

	public void OnSoundKick()
	{
		if (Util.sound == 1) {
						_audioP.clip = soundKick;
						_audioP.Play ();	
				}
	}
	public void OnSoundAttack()
	{
        if (Util.sound == 1)
        {
            _audioP.clip = soundAttack1;
            _audioP.Play();
        }
	}
	public void OnSoundJump()
	{
        if (Util.sound == 1)
        {
            _audioP.clip = soundJump;
            _audioP.Play();
        }
	}
	public void OnSoundDamage()
	{
        if (Util.sound == 1)
        {
            _audioP.clip = soundDamage;
            _audioP.Play();
        }
	}
	
	public void OnSoundDead()
	{
        if (Util.sound == 1)
        {
            _audioP.clip = soundDead;
            _audioP.Play();
        }
	}
	public void OffSound()
	{
		_audioP.Stop ();
	}
    /// <summary>
    /// Does not check Util.sound and replays whatever clip was last assigned; after OffSound it
    /// restarts that clip from the beginning.
    /// </summary>
    public void OnSound() {

        _audioP.Play();
    }
}
