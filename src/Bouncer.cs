using UnityEngine;
using System.Collections;

/// <summary>
/// Mush script.
/// </summary>

public class Bouncer : MonoBehaviour {

	//Declarations
	Animator anim;
	/// <summary>
	/// Not read by any code in this file.
	/// </summary>
	public float forceY = 500f;
	
	// Use this for initialization
	void Awake () 
	{
		// The Animator must be on this object, because AnimateBouncy uses anim without a null
		// check.
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Plays the bounce animation.
	/// </summary>
	/// <returns>The animate bouncy.</returns>
	IEnumerator AnimateBouncy()
	{
		//Play up animation
		anim.Play("Up");
		//Delay before playing down animation, example: character stays in air
		yield return new WaitForSeconds(0.5f);
		//Play down animation
		anim.Play("Down");
	}

	/// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name="target">Target.</param>
	void OnTriggerEnter2D(Collider2D target)
	{
		//If player is the one who stepped on mush, play the bounce animation
		if(target.tag == "Player")
		{
			// Every player entry starts its own coroutine, so two entries under 0.5 s apart each
			// end with their own Down play.
			StartCoroutine(AnimateBouncy());
		}
	}
}
