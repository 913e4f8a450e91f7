/*
 * Drives an enemy that walks toward the player and starts its attack animation once within 3
 * units; when killed it is knocked away and falls through the ground. Each physics step,
 * ScaleCheck faces the player, Move sets the velocity from that facing, CheckDistance latches
 * isAttack and UpdateAnimator passes it on. Die scores once and keeps the HideEnemy coroutine
 * handle so ResetStatusEnemy can stop it before reuse. Contact with the player, as a collision or
 * a trigger, freezes its x position until the contact ends.
 */
using System.Collections;
using UnityEngine;

public class EnemyT9000 : MonoBehaviour {
	public float speed = 1f;
	[SerializeField]
	private Transform startPos;
	[SerializeField]
	private Transform endPos;
	private Rigidbody2D enemyBody;
	private Animator anim;
	public GameObject player;
	public GameObject top;
	private bool collision;
	public bool isDie;
	[SerializeField]
	private Transform posDie;
	private bool isAttack;
	private bool isTack;
	private float changeStateTolerance = 3f;
	private float moveForceY = 5f;
	private float moveForceX = -2f;
	/// <summary>
	/// Handle of the running death coroutine, or null when none runs.
	/// </summary>
	private Coroutine hideEnemyRoutine;

	private void Awake()
	{
		this.enemyBody = base.GetComponent<Rigidbody2D>();
		this.anim = base.GetComponentInChildren<Animator>();
	}

	// Use this for initialization
	private void Start()
	{
		if (!this.player)
		{
			this.player = GameObject.Find("Player");
		}
		isDie = false;
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void FixedUpdate()
	{
		if (!this.isDie) {
			// Move reads the scale ScaleCheck set on the previous step; with ±1.3 and speed 1 the
			// enemy walks at 1.3 units per second toward the player.
			Move();
		}
		ScaleCheck();
		CheckDistance();
		UpdateAnimator();
	}

	private void CheckDistance()
	{
		float distance = Vector3.Distance(base.transform.position, this.player.transform.position);
		if (distance < this.changeStateTolerance)
		{
			// Only ResetStatusEnemy sets isAttack back to false, so the attack animation keeps
			// playing while the enemy lives.
			this.isAttack = true;
		}
	}
	private void ScaleCheck()
	{
		if (transform.position.x > player.transform.position.x)
		{
			transform.localScale = new Vector3(-1.3f, 1.3f, 1f);
			
		}
		else
		{
			transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		}
	}
	private void ChangeDirection()
	{
		// Looks for ground between startPos and endPos on the GroundNew layer only; the shift
		// turns the layer index into a one-bit mask.
		this.collision = Physics2D.Linecast(this.startPos.position, this.endPos.position, 1 << LayerMask.NameToLayer("GroundNew"));
		Debug.DrawLine(this.startPos.position, this.endPos.position, Color.green);
		// With no ground between the points the x scale flips: -1 becomes 1 and any other value
		// becomes -1.
		if (!this.collision)
		{
			Vector3 localScale = base.transform.localScale;
			if (localScale.x == -1f)
			{
				localScale.x = 1f;
			}
			else
			{
				localScale.x = -1f;
			}
			base.transform.localScale = localScale;
		}
	}

	private void UpdateAnimator()
	{
		this.anim.SetBool("Attack1", this.isAttack);
	}

	private void Move()
	{
		enemyBody.velocity = new Vector2(base.transform.localScale.x, 0f) * this.speed;
	}

	/// <summary>
	/// Adds score and lowers CameraFollow.countE once per death.
	/// </summary>
	public void Die()
	{
		if (isDie)
		{
			return;
		}
		Util.score += 100;
		CameraFollow.countE = CameraFollow.countE -1;
        top.SetActive(false);
		hideEnemyRoutine = StartCoroutine(HideEnemy());
	}

	public void ResetStatusEnemy(Vector3 pos)
	{
		if (hideEnemyRoutine != null)
		{
			// Without this, the delayed downward push would hit the respawned enemy. The Die flag
			// and the hit effect that the knockback clears at its end are cleared here instead.
			StopCoroutine(hideEnemyRoutine);
			hideEnemyRoutine = null;
			anim.SetBool("Die", false);
			player.GetComponent<PlayerNew>().showBum(false);
		}
		top.SetActive(true);
		isAttack = false;
		gameObject.GetComponent<EnemyT9000>().isDie = false;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		gameObject.SetActive(true);
		gameObject.transform.position = pos;
	}
    private IEnumerator Attack1()
    {
        // Int bounds give 1 or 2, so the attack starts after one or two seconds and lasts 0.7 s.
        yield return new WaitForSeconds(Random.Range(1, 3));
        anim.SetBool("Attack1", true);
        yield return new WaitForSeconds(0.7f);
        anim.SetBool("Attack1", false);
    }

    private IEnumerator HideEnemy()
    {
        isDie = true;
		// The Die bool is on for the 0.15 s launch and cleared when the fall starts.
		anim.SetBool("Die", true);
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
        // Up at 7 for 0.15 s, then down at moveForceY, with the sideways speed pointing away from
        // the player.
        enemyBody.velocity = new Vector2(moveForceX, 7f);
		yield return new WaitForSeconds(0.15f);
        Debug.Log("SET TRIGHER TRUE");
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        enemyBody.velocity = new Vector2(moveForceX, -moveForceY);
        anim.SetBool("Die", false);
        player.GetComponent<PlayerNew>().showBum(false);
    }
    private void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.tag == "Player")
        {
            // Freezing x while touching the player holds the enemy in place; the exit handlers
            // restore FreezeRotation only.
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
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
        if (target.tag == "Player")
        {
            // The same freeze applies when the contact is a trigger overlap.
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
        }
    }
    private void OnTriggerExit2D(Collider2D target)
    {
        if (target.tag == "Player")
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }
}
