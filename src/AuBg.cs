/*
 * Plays one background-music clip at a time through the AudioSource on the same GameObject,
 * swapping its clip and restarting playback for each game phase. Start caches that source, so none
 * of the other methods can run before it. Each OnSoundFloor method plays only while Util.music
 * equals 1, whereas OffSound and OnSound stop or resume regardless of that setting.
 */
using UnityEngine;

public class AuBg : MonoBehaviour {
	AudioSource _audioBg ;
	
	public AudioClip floor_start;
	public AudioClip floor_clear;
	public AudioClip floor_theme;
	public AudioClip floor_gameOver;
	public AudioClip floor_main,floor_walk;
	public AudioClip floor_stage;
	
	/// <summary>
	/// When true, Start plays floor_main; otherwise it plays floor_start.
	/// </summary>
	public bool isMain;
	// Use this for initialization
	void Start () {
		_audioBg = gameObject.GetComponent<AudioSource>();
		if (isMain) {
			OnSoundFloorMain();
		} else{
			OnSoundFloorStart();
		}
	}

	public void OnSoundFloorStart()
	{
		if (Util.music == 1) {
			_audioBg.clip = floor_start;
			_audioBg.Play();
		}
	}
	public void OnSoundFloorTheme()
	{
		if (Util.music == 1) {
			_audioBg.clip = floor_theme;
			_audioBg.Play();
		}
	}
	public void OnSoundFloorClear()
	{
		if (Util.music == 1) {
			_audioBg.clip = floor_clear;
			_audioBg.Play();
		}
	}
	public void OnSoundFloorGameOver()
	{
		if (Util.music == 1) {
			_audioBg.clip = floor_gameOver;
			_audioBg.Play();
		}
	}
	
	public void OnSoundFloorWalk()
	{
		if (Util.music == 1) {
			_audioBg.clip = floor_walk;
			_audioBg.Play();
		}
	}

	public void OnSoundFloorMain()
	{
		if (Util.music == 1) {
			_audioBg.clip = floor_main;
			_audioBg.Play();
		}
	}

	public void OnSoundFloorStage()
	{
		if (Util.music == 1) {
			_audioBg.clip = floor_stage;
			_audioBg.Play();
		}
	}
	
	public void OffSound()
	{
		_audioBg.Stop();
	}
	public void OnSound()
	{
		// Play with no clip change replays whatever clip was last assigned, from its start if
		// OffSound stopped it.
		_audioBg.Play();
	}

}
