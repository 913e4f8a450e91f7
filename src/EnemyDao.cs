/*
 * Drives an enemy with two hit points that walks toward the player and randomly picks one of two
 * attacks. Each physics step, CheckDistance rolls a chance and sets the attack flags and a
 * horizontal input. MoveWithHorizontal turns that input into velocity and faces the player, and
 * UpdateAnimator mirrors the flags into animator bools. InputAttack clears an attack after a short
 * timer so another roll can happen, with gotRandom blocking new rolls while a rolled outcome is
 * active. SubHP counts hits, Die scores the kill and starts a knock-away fall, and
 * ResetStatusEnemy restores everything for reuse at a new position.
 */
using System.Collections;
using UnityEngine;

public class EnemyDao : MonoBehaviour {
	public float speed = 1f;
	/// <summary>
	/// Seconds an attack flag stays set before InputAttack clears it.
	/// </summary>
	private float attackRate = 0.3f;
	/// <summary>
	/// Index 0 drives the Attack1 animator bool and index 1 drives Attack2; each successful roll
	/// sets one of them.
	/// </summary>
	public bool[] attack = new bool[2];
	[SerializeField]
	private Transform startPos;
	[SerializeField]
	private Transform endPos;
	private Rigidbody2D enemyBody;
	private Animator anim;
	public GameObject player;
	private bool collision;
	public GameObject dao;
	public GameObject top;
	private float[] attacktimer = new float[2];
	private int[] timesPressed = new int[2];
	public bool AiCharacter;
	private Vector3 movement;
	public float horizontalEnemy;
	public bool jumpKey;
	/// <summary>
	/// Distance in world units that separates walking in (farther) from standing and attacking
	/// (closer).
	/// </summary>
	private float changeStateTolerance = 3f;
	public int hpDao = 2;
	private bool isDie;
	private float storeRandom;
	/// <summary>
	/// True while a rolled outcome is in effect; no new roll happens until InputAttack or a failed
	/// roll sets it back to false.
	/// </summary>
	private bool gotRandom;
	private bool Walk;
	private PlayerNew playerNew;
	/// <summary>
	/// True for two seconds after each spawned dao; while set, rolls never start an attack.
	/// </summary>
	private bool isEndDao;
	private float moveForceY = 5f;
	private float moveForceX = -2f;
	private float attackDelta;
	private float distance;
	private bool isMove;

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
		// FixedUpdate reads playerNew.isDie, so the player object must be found here and must
		// carry a PlayerNew component.
		this.playerNew = this.player.GetComponent<PlayerNew>();
		this.AiCharacter = false;
		if (this.AiCharacter && !base.GetComponent<AICharacterEnemy>())
		{
			base.gameObject.AddComponent<AICharacterEnemy>();
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void FixedUpdate()
	{
		// Decisions and movement stop when either side is dead, but the animator and attack timers
		// keep updating so the Die bool and the flag clears still take effect.
		if (!this.isDie && (!playerNew.isDie))
		{
			this.CheckDistance();
			this.MoveWithHorizontal();
		}
		this.UpdateAnimator();
		this.InputAttack();
	}

	private void UpdateAnimator()
	{
		this.anim.SetBool("Attack1", this.attack[0]);
		this.anim.SetBool("Attack2", this.attack[1]);
		this.anim.SetBool("Die", this.isDie);
		this.anim.SetBool("Walk", this.Walk);
	}

	private void CheckDistance()
	{
		this.distance = Vector3.Distance(base.transform.position, this.player.transform.position);
		this.attackDelta += Time.deltaTime;

		// Farther than 3 units: keep walking toward the player and roll 0 to 100, where a roll
		// above 50 (50 of 101 values) starts an attack.
		if (this.distance > this.changeStateTolerance)
		{
			this.horizontalEnemy = 1f;
			if (!this.gotRandom)
			{
				this.storeRandom = this.ReturnRandom();
				this.gotRandom = true;
				if (this.storeRandom > 50f && !isEndDao)
				{
					attackDelta = 0;
					// With int bounds this returns 1 to 4, so 2, 3 or 4 (three in four) choose
					// Attack1 and 1 chooses Attack2.
					if (Random.Range(1, 5) >= 2)
					{
						this.attack[0] = true;
					}
					else
					{
						this.attack[1] = true;
					}
				}
				else
				{
					this.attack[1] = false;
					this.attack[0] = false;
					// Clearing gotRandom makes the next physics step roll again, so a failed roll
					// costs only one step.
					this.gotRandom = false;
				}
			}
		}
		else
		{
			// Within 3 units: stand still, and only a roll above 90 (10 of 101 values) attacks.
			if (!this.gotRandom)
			{
				this.storeRandom = this.ReturnRandom();
				this.gotRandom = true;
				this.horizontalEnemy = 0f;

				if (this.storeRandom > 90f && !isEndDao)
				{
					attackDelta = 0;
					if (Random.Range(1, 5) >= 2)
					{
						this.attack[0] = true;
					}
					else
					{
						this.attack[1] = true;
					}
				}
				else
				{
					// After a failed roll closer than 1.3 units, back off at half input; velocity
					// becomes -localScale.x, so the enemy retreats at 1.3 units per second.
					if (distance < 1.3f)
					{
						this.horizontalEnemy = -0.5f;
					}
					this.attack[1] = false;
					this.attack[0] = false;
					this.gotRandom = false;
				}
			}
		}
	}

	/// <summary>
	/// Adds the frame time to each active attack's timer and ends the attack once the timer passes
	/// attackRate or timesPressed reaches 40, also clearing gotRandom so CheckDistance can roll
	/// again.
	/// </summary>
	private void InputAttack()
	{
		if (this.attack[0])
		{
			this.attacktimer[0] += Time.deltaTime;
			if (this.attacktimer[0] > this.attackRate || this.timesPressed[0] >= 40)
			{
				this.attacktimer[0] = 0f;
				this.attack[0] = false;
				this.gotRandom = false;
				this.timesPressed[0] = 0;
			}
		}
		if (this.attack[1])
		{
			this.attacktimer[1] += Time.deltaTime;
			if (this.attacktimer[1] > this.attackRate || this.timesPressed[1] >= 40)
			{
				this.attacktimer[1] = 0f;
				this.attack[1] = false;
				this.gotRandom = false;
				this.timesPressed[1] = 0;
			}
		}
	}

	/// <summary>
	/// Starting from 2, the first call only schedules the hit effect to hide and the second calls
	/// Die; a further call takes hpDao below zero without calling Die again.
	/// </summary>
	public void SubHP()
	{
		hpDao--;
		if (hpDao == 0)
		{
			Die();
		}
		else
		{
			StartCoroutine(HideBum());
		}
	}
	/// <summary>
	/// Hides the player's hit effect 0.15 s after a non-fatal hit.
	/// </summary>
	private IEnumerator HideBum()
	{
		yield return new WaitForSeconds(0.15f);
		player.GetComponent<PlayerNew>().showBum(false);
	}
	public void Die()
	{
		Util.score += 200;
		CameraFollow.countD = CameraFollow.countD - 1;
		gotRandom = false;
		// The top object is hidden here and shown again by ResetStatusEnemy.
		top.SetActive(false);
		StartCoroutine(HideEnemy());
	}
	private IEnumerator HideEnemy()
	{
		attack[0] = false;
		attack[1] = false;
		isDie = true;
		// A trigger collider no longer collides, so the body can fall through the ground.
		gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

		// Knockback goes away from the player: +2 when the enemy is to the player's right, -2
		// otherwise.
		if (transform.position.x > player.transform.position.x)
		{
			moveForceX = 2f;
		}
		else
		{
			moveForceX = -2f;
		}
		// moveForceY is not restored by ResetStatusEnemy, so each death adds one frame's deltaTime
		// to a downward speed that starts at 5.
		moveForceY += Time.deltaTime;
		// Launches upward at 7 units per second, then after 0.15 s switches to falling at
		// moveForceY with the same sideways speed.
		enemyBody.velocity = new Vector2(moveForceX, 7f);
		yield return new WaitForSeconds(0.15f);
		Debug.Log("SET TRIGHER TRUE");
		gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
		enemyBody.velocity = new Vector2(moveForceX, -moveForceY);
		player.GetComponent<PlayerNew>().showBum(false);
	}
	/// <summary>
	/// Restores hit points, timers and flags and makes the collider solid before reactivating the
	/// enemy at pos.
	/// </summary>
	public void ResetStatusEnemy(Vector3 pos)
	{

		this.hpDao = 2;
		this.attacktimer[0] = 0f;
		this.attack[0] = false;
		this.timesPressed[0] = 0;
		this.attacktimer[1] = 0f;
		this.attack[1] = false;
		this.timesPressed[1] = 0;
		this.isDie = false;
		this.gotRandom = false;

		gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
		gameObject.SetActive(true);
		top.SetActive(true);
		gameObject.transform.position = pos;
	}

	public void MoveWithHorizontal()
	{
		if (Mathf.Abs(this.horizontalEnemy) == 0f)
		{
			this.Walk = false;
		}
		else
		{
			this.Walk = true;
		}

		if (this.Walk)
		{
			// localScale.x is ±1.3 from the facing check, so input 1 gives 2.6 units per second
			// toward the player; the scale read here is the one set on the previous step, because
			// facing is updated below.
			this.enemyBody.velocity = new Vector2(base.transform.localScale.x, 0f) * 2f * this.horizontalEnemy;
		}
		// Negative x scale when the enemy is to the player's right, so both the sprite and the
		// velocity sign point at the player.
		if (base.transform.position.x > this.player.transform.position.x)
		{
			base.transform.localScale = new Vector3(-1.3f, 1.3f, 1f);
		}
		else
		{
			base.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		}
	}
	/// <summary>
	/// Sets the direction on dao before cloning it, so the new copy faces the player; the copy
	/// appears 0.4 above startPos, while PhiDao2 spawns it 0.4 below.
	/// </summary>
	private void PhiDao1()
	{
		if (player.transform.position.x > gameObject.transform.position.x)
		{
			dao.GetComponent<DaoMove>().localScale = 1;
		}
		else
		{
			dao.GetComponent<DaoMove>().localScale = -1;
		}
		Vector3 pos = new Vector3(0, 0.4f, 0);
		Instantiate(dao, startPos.transform.position + pos, Quaternion.identity);

		StartCoroutine(EndDao());
	}
	/// <summary>
	/// Each throw starts its own EndDao, so with overlapping calls the first one to finish clears
	/// isEndDao.
	/// </summary>
	private IEnumerator EndDao() {
		isEndDao = true;
		yield return new WaitForSeconds(2f);
		isEndDao = false;
	}
	private void PhiDao2()
	{
		if (player.transform.position.x > gameObject.transform.position.x)
		{
			dao.GetComponent<DaoMove>().localScale = 1;
		}
		else
		{
			dao.GetComponent<DaoMove>().localScale = -1;
		}
		Vector3 pos = new Vector3(0, -0.4f, 0);
		Instantiate(dao, startPos.transform.position + pos, Quaternion.identity);
		StartCoroutine(EndDao());
	}
	/// <summary>
	/// Reactivates the dao object itself at startPos plus the given offset instead of cloning it.
	/// </summary>
	private void ResetDao(Vector3 posDao)
	{
		Debug.Log("VI TRI DAO ------------------------------------ " + posDao.x);
		dao.SetActive(true);
		dao.transform.position = startPos.transform.position + posDao;
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper one, so this returns a whole number from 0
	/// to 100 as a float.
	/// </summary>
	private float ReturnRandom()
	{
		return Random.Range(0, 101);
	}

	private void OnCollisionEnter2D(Collision2D target)
	{
		if (target.gameObject.tag == "Player")
		{

		}
	}
}
