/*
 * Drives an enemy that always walks along positive x and reacts to how close the player is. Each
 * physics step, Move sets the walking velocity unless a jump is in progress. CheckDistance then
 * picks attack, jump or walk by distance and deactivates the enemy beyond 18 units, and
 * UpdateAnimator mirrors the flags. A jump needs the player crouching and a 0 to 100 roll above
 * 50; the collider becomes a trigger for the jump and a ground contact turns it solid again.
 * Touching the player freezes its x position, a player trigger entry drains air from AirTimer, and
 * Die and ResetStatusEnemy handle scoring, the knockback fall and reuse.
 */
using System.Collections;
using UnityEngine;

public class EnemyGreen : MonoBehaviour {
	[SerializeField]
	public float speed = 3f;
	private float forceY = 300;
	private float forceX = 10;
	private Rigidbody2D enemyBody;
	private Animator anim;
	public GameObject player;
	private PlayerNew playerScript;
	private bool collision;
	public bool isDie;
	/// <summary>
	/// Below 1 unit the enemy attacks; from 1 up to changeStateToJump (2) it stops and may jump;
	/// from 2 on it walks.
	/// </summary>
	private float changeStateTolerance = 1f;
	private float changeStateToJump = 2f;
	private float storeRandom;
	/// <summary>
	/// After a jump this stays true until ResetStatusEnemy, so the shown code jumps at most once
	/// per spawn.
	/// </summary>
	private bool gotRandom;
	private bool isAttack;
	private bool isTack;
	private bool Walk;
	private bool Falling;
	public float JumpForce = 15f;
	private float moveForceY = 5f;
	private float moveForceX = -2f;
	private AirTimer airTimer;
	private BoxCollider2D boxGreen;
	private float jmpDuration;
	public bool jumpKey;

	private void Awake()
	{
		this.enemyBody = base.GetComponent<Rigidbody2D>();
		this.anim = base.GetComponentInChildren<Animator>();
		boxGreen = gameObject.GetComponent<BoxCollider2D>();
		// Needs an object named GamePlayController with an AirTimer at wake time.
		airTimer = GameObject.Find("GamePlayController").GetComponent<AirTimer>();
	}

	// Use this for initialization
	private void Start()
	{
		if (!this.player)
		{
			this.player = GameObject.Find("Player");
		}
		playerScript = player.GetComponent<PlayerNew>();
		isDie = false;
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void FixedUpdate()
	{
		// Only movement stops when dead; the distance check still runs and can deactivate the body
		// once it has fallen away.
		if (!this.isDie)
		{
			this.Move();
		}
		this.ScaleCheck();
		this.CheckDistance();
		this.UpdateAnimator();
	}

	private void CheckDistance()
	{
		float distance = Vector3.Distance(base.transform.position, this.player.transform.position);
		// isAttack is only cleared by ResetStatusEnemy, so once set the attack animation stays on.
		if (distance < this.changeStateTolerance)
		{
			this.isAttack = true;
			this.Walk = false;
		}
		else if (distance < this.changeStateToJump)
		{
			this.Walk = false;
			// For example, at distance 1.5 with a roll of 70 and the player crouching, the enemy
			// jumps; with a roll of 30 or a standing player, gotRandom is cleared and the next
			// step rolls again.
			if (!this.gotRandom)
			{
				this.storeRandom = this.ReturnRandom();
				this.gotRandom = true;
				if (storeRandom > 50f)
				{
					Debug.Log("RUN STORE " + storeRandom + "  CROUN " + playerScript.crouch);
					if (playerScript.crouch)
					{
						jumpKey = true;
						Falling = true;
						// The current x velocity is reused as the x force with 300 upward; jumpKey
						// keeps Move from overwriting the velocity until ground is touched.
						enemyBody.AddForce(new Vector2(enemyBody.velocity.x, forceY));
						// As a trigger the body stops colliding until OnTriggerEnter2D sees
						// ground.
						gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
					}
					else
					{
						gotRandom = false;
					}
				}
				else
				{
					Falling = false;
					gotRandom = false;
				}
			}
		}
		else
		{
			this.Walk = true;
		}
		if (distance > 18f)
		{
			gameObject.SetActive(false);
			// Die has already lowered countG for a dead enemy.
			if (!isDie)
			{
				CameraFollow.countG = CameraFollow.countG - 1;
			}
			jumpKey = false;
		}
	}

	private void ScaleCheck()
	{
		// Scale is pinned to +1.3, so Move always drives the body along +x, at 3.9 units per
		// second with speed 3.
		transform.localScale = new Vector3(1.3f, 1.3f, 1f);
	}

	private void UpdateAnimator()
	{
		this.anim.SetBool("Attack", this.isAttack);
		this.anim.SetBool("Die", this.isDie);
        this.anim.SetBool("Move", this.Walk);
		this.anim.SetBool("Falling", Falling);
	}

	private void Move()
	{
		if (!jumpKey)
		{
			enemyBody.velocity = new Vector2(base.transform.localScale.x, 0f) * this.speed;
		}

		// More than 0.5 units to the right of the player, the collider becomes a trigger.
		if (transform.position.x - player.transform.position.x > 0.5f)
		{
			boxGreen.isTrigger = true;
		}
	}
	public void Die()
	{
		// The guard keeps score and countG from changing twice for one death.
		if (isDie)
		{
			return;
		}
		Util.score += 100;
		CameraFollow.countG = CameraFollow.countG - 1;

		StartCoroutine(HideEnemy());
	}
	/// <summary>
	/// Restoring FreezeRotation alone drops any FreezePositionX left from player contact.
	/// </summary>
	public void ResetStatusEnemy(Vector3 pos)
	{
		gotRandom = false;
		isAttack = false;
		gameObject.GetComponent<EnemyGreen>().isDie = false;
		gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
		gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		gameObject.SetActive(true);
		jumpKey = false;
		gameObject.transform.position = pos;
	}

	private IEnumerator HideEnemy()
	{
		isDie = true;
		gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

		if (transform.position.x > player.transform.position.x)
		{
			moveForceX = 2f;
		}
		else
		{
			moveForceX = -2f;
		}
		moveForceY += Time.deltaTime;
		// Launches up at 7, then after 0.15 s falls at moveForceY, moving sideways away from the
		// player throughout.
		enemyBody.velocity = new Vector2(moveForceX, 7f);
		yield return new WaitForSeconds(0.15f);
		Debug.Log("SET TRIGHER TRUE");
		gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
		enemyBody.velocity = new Vector2(moveForceX, -moveForceY);
		player.GetComponent<PlayerNew>().showBum(false);
	}

    private void OnCollisionEnter2D(Collision2D target)
	{
		if (target.gameObject.tag == "Player")
		{
			// Freezing x keeps the player from pushing the enemy while they touch;
			// OnCollisionExit2D lifts it.
			gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
		}
		else if (target.gameObject.tag == "Ground")
		{
			// Landing ends a jump so Move drives the velocity again.
			jumpKey = false;
			jmpDuration = 0;
			Falling = false;
		}
	}

    private void OnCollisionExit2D(Collision2D target)
	{
		if (target.gameObject.tag == "Player")
		{
			gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		}
	}

    private void OnTriggerEnter2D(Collider2D target)
	{
		if (target.tag == "Player" && !isDie)
		{
			// Each trigger entry by the player costs 20 air while the enemy is alive.
			airTimer.air = airTimer.air - 20f;
			gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;      
		}
		else if (target.tag == "Ground")
		{
            // Only a jump turns the collider solid again on ground; a trigger set by Move stays a
            // trigger.
            if (jumpKey)
            {
                gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
                jumpKey = false;
                jmpDuration = 0;
            }
            Falling = false;
		}
	}

    private void OnTriggerExit2D(Collider2D target)
	{
		if (target.tag == "Player")
		{
			gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		}
	}

	private float ReturnRandom()
	{
		return Random.Range(0, 101);
	}
}
