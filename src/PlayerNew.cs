/*
 * Drives a 2D side-scrolling player: UI buttons call the public move, jump, crouch and attack
 * methods, which set flags and Rigidbody2D constraints, and Update and FixedUpdate turn those
 * flags into timers, forces and Animator parameters. Three seconds after Start, FixedUpdate begins
 * walking the player to a start point that depends on the level number, while input-driven
 * movement keeps running. Ground contacts, through collisions or triggers, reset the jump state. A
 * Princess collision or a FlashEnd trigger sets isEndGame, which blocks the button methods. Die
 * marks the player dead and launches it up, then down with its colliders turned into triggers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerNew : MonoBehaviour {

	public int PlayerNumber = 1;
	public float JumpForce = 15f;
	public float JumpDuration = 0.1f;
	public float maxVelocity = 4f; 
	public float moveForce = 25f;
	public float attackRate = 0.3f;
	public Transform enemy;

	/// <summary>
	/// Two attack slots, each raised by its button and cleared by AttackInput once its timer passes
	/// attackRate.
	/// </summary>
	public bool[] attack = new bool[2];

	/// <summary>
	/// Seconds that damage stays true after being set, counted down in Damage.
	/// </summary>
	public float noDamage = 1f;

	public Text pointTextPlug;

	private Rigidbody2D rig2d;
	private Animator anim;
	public float horizontal;
	public float vertical;
	private Vector3 movement;
	public bool  crouch ;
	/// <summary>
	/// Per-slot timers and press counts, reset together with the matching attack flag.
	/// </summary>
	private float[] attacktimer = new float[2];
	private int[] timesPressed = new int[2];
	private bool finish;
	/// <summary>
	/// jmpDuration and jmpForce grow during Jump and go back to 0 and JumpForce on ground contact.
	/// </summary>
	private float jmpDuration; 
	private float jmpForce;
	public bool jumpKey;
	private bool falling;
	private bool onGround;
	/// <summary>
	/// Children at index 3 and 4, taken in Start; cirCol2 is disabled while crouching.
	/// </summary>
	private GameObject cirCol1;
	private GameObject cirCol2;

	private bool moveLeft;
	private bool moveRight;

	public GameObject noObject;
	public GameObject bum;
	public GameObject bumMe;
	public bool damage;
	private float noDamageTimer;

	public bool blocking;
	private bool moving;

	public GameObject door;

	public GameObject GPController;

	/// <summary>
	/// True from the end of the three-second wait until StartGame reaches its stop point.
	/// </summary>
	private bool  isStart;
	private bool isWaiting;

	public bool isEndGame;

	public bool isCollisder;

	/// <summary>
	/// Used only by the death launch in HidePlayer.
	/// </summary>
	private float moveForceY = 5f;
	private float moveForceX = -2f;

	private int level;
	public bool isDie;

	public GameObject obAuPlayer;
	private AuPlayer auPlayer;

	public GameObject obAuBackground;
	private AuBg auBg;

	/// <summary>
	/// Set by the Princess collision so FixedUpdate does not run EndGame afterwards.
	/// </summary>
	private bool isDoneAll;
	private bool isRunAnimation;

	private bool isOmAp;

	private Vector3 posBum;
	private float posBumY;

	// Use this for initialization
	void Start() {
		rig2d = GetComponent<Rigidbody2D>();
		anim = GetComponentInChildren<Animator>();

		jmpForce = JumpForce; 

		// The transform needs at least five children or GetChild throws.
		cirCol1 = gameObject.transform.GetChild(3).gameObject;
		cirCol2 = gameObject.transform.GetChild(4).gameObject;

		pointTextPlug.text = "200";
		pointTextPlug.gameObject.SetActive(false);

		// A GameObject named GamePlayController with that component must exist in the scene.
		level = GameObject.Find("GamePlayController").GetComponent<GamePlayController>().LevelCurrent;

		auPlayer = obAuPlayer.GetComponent<AuPlayer>();
		auBg = obAuBackground.GetComponent<AuBg>();

		// Until the coroutine finishes, isStart is false, so StartGame does not run.
		StartCoroutine(WaittingGame());
	}

	IEnumerator WaittingGame(){
		yield return new WaitForSeconds(3);
		auBg.OnSoundFloorWalk();
		anim.enabled = true;
		isStart = true;
		isRunAnimation = true;
	}

	//Variable MoveLeft
	public void setMoveLeft(bool moveLeft) {
		// The argument picks the direction: false means move right; horizontal is the magnitude
		// the animator reads.
		if (!isEndGame) {
			cirCol2.SetActive (true);
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
			moving = true;
			this.moveLeft = moveLeft;
			moveRight = !moveLeft;
			horizontal = 1f;
		}
	}

	// StopMoving method used by both the left and right buttons
	public void StopMoving() {
		if (!isEndGame) {
			// Freezing X makes the body stop at once instead of sliding on.
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			moving = false;
			moveLeft = false;
			moveRight = false;

			if (!moving) {
				horizontal = 0f;
			}
		}
	}
		
	/// <summary>
	/// Unfreezes X only when no move button is held.
	/// </summary>
	public void StopJump() {
		if (!isEndGame) {
			if (!moving) {
				gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
				horizontal = 0;
			}
		}
	}
		
	/// <summary>
	/// Ends a crouch, re-enabling cirCol2 that Cround disabled; constraints are left unchanged.
	/// </summary>
	public void StopPress() {
		if (!isEndGame) {
			cirCol2.SetActive (true);
			moving = false;
			moveLeft = false;
			moveRight = false;

			if (!moving) {
				horizontal = 0f;
			}

			crouch = false;
		}
	}
		
	public void StopAttack() {
		if (!isEndGame) {
			Debug.Log ("MOVING " + moving);
			if (!moving) {
				horizontal = 0;
				Debug.Log ("RUn 1 ");
				gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			} else {
				Debug.Log ("RUn 2 ");
				gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
			}
		}
	}

	/// <summary>
	/// UpdateAnimator still runs after death so the Die parameter reaches the animator.
	/// </summary>
	void Update(){
		if (!isDie) {
			AttackInput ();
			OnGroupCheck ();
			Damage ();
		}
		UpdateAnimator ();
	}

	// FixedUpdate is called once per physics update
	void FixedUpdate() {
		// StartGame runs alongside the movement and end-game branch below, not instead of it.
		if (isStart) {
			StartGame ();
		} 

		if (isEndGame & !isDoneAll){
			EndGame();
		} else if (!isDie) {
			PlayWalkJoyStick ();
		}
	}


	/// <summary>
	/// Force is added only while horizontal speed is below maxVelocity; in the air it is 1.1 times
	/// larger, so moveForce 25 gives 27.5.
	/// </summary>
	private void PlayWalkJoyStick() {
		float forceX = 0f;
		float vel = Mathf.Abs (rig2d.velocity.x);

		// Move Right
		if(moveRight) {
			if (vel < maxVelocity){ 
				if (onGround) {
					forceX = moveForce;
				} else {
					forceX = moveForce * 1.1f;
				}
			}

			// Mirrors the sprite: x scale is -1 when moving right and 1 when moving left.
			Vector3 scale = transform.localScale;
			scale.x = -1;
			transform.localScale = scale;

		// Move Left
		} else if(moveLeft) {
			if (vel < maxVelocity) {
				if (onGround) {
					forceX = -moveForce;
				} else {
					forceX = -moveForce * 1.1f;
				}
			}

			Vector3 scale = transform.localScale;
			scale.x = 1;
			transform.localScale = scale;
		} 

		// Check if charakter is falling
		if (!onGround && vertical < 0.1f) {
			// falling is cleared only by ground contact or Finish.
			falling = true;
		}

		// An attack without a jump zeroes the whole velocity, vertical too; an attack during a
		// jump keeps the body's momentum.
		if ((attack [0] && !jumpKey) || (attack [1] && !jumpKey)) {
			rig2d.velocity = Vector3.zero;
		} else {
			rig2d.AddForce(new Vector2(forceX, 0));
		}

		if ((attack [0] && !jumpKey && !moving) || (attack [1] && !jumpKey && !moving)) {
			horizontal = 0;
		}
	}

	private void UpdateAnimator() {
		// Set our animator variables
		anim.SetBool ("Ngoi", crouch);
		anim.SetBool ("OnGround", onGround);
		anim.SetBool ("Falling", falling);
		anim.SetFloat ("Movement", Mathf.Abs(horizontal));
		anim.SetBool ("Attack1", attack [0]);
		anim.SetBool ("Attack2", attack [1]);
		anim.SetBool ("finish", finish);
		anim.SetBool ("OmAp", isOmAp);

		anim.SetBool ("Die", isDie);

	}
	/// <summary>
	/// Button names join the slot and PlayerNumber, so player 1 reads "Attack11" and "Attack21".
	/// </summary>
	private void AttackInput() {
		// Check if the attack button has been pressed
		if (Input.GetButtonDown("Attack1" + PlayerNumber)) {
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			//set attack to true
			attack[0] = true;

			// set attack timer to 0
			attacktimer[0] = 0;

			// add one to the times pressed count
			timesPressed[0] ++;
		}

		// checking to see if the attack button has been pressed
		if (attack[0]) {

			// adding up the timer till attacktimer reaches attackRate or an attack count reaches 40 if it does we reset
			// the attack variables
			attacktimer[0] += Time.deltaTime;
			// The timer restarts on every press, so with attackRate 0.3, presses at 0 s and 0.2 s
			// keep the attack on until about 0.5 s.
			if (attacktimer[0] > attackRate || timesPressed[0] >= 40) {
				attacktimer[0] = 0;
				attack[0] = false;
				timesPressed[0] = 0;
			}
		}

		// check to see if another attack button ahs been press and do the same 
		if (Input.GetButtonDown("Attack2" + PlayerNumber)) {
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			attack[1] = true;
			attacktimer[1] = 0;
			timesPressed[1]++;
		}
		if (attack[1]) {
			// adding up the timer till attacktimer reaches attackRate or an attack count reaches 40 if it does we reset
			// the attack variables
			attacktimer[1] += Time.deltaTime;
			if (attacktimer[1] > attackRate || timesPressed[1] >= 40) {
				attacktimer[1] = 0;
				attack[1] = false;
				timesPressed[1] = 0;
			}
		}
	}

	/// <summary>
	/// Gravity scale 5 in the air, 1 on the ground, for faster falls.
	/// </summary>
	private void OnGroupCheck() {
		if (!onGround) {
			rig2d.gravityScale = 5;
		} else {
			rig2d.gravityScale = 1;
		}
	}

	private void Damage() {
		if (damage) {
			noDamageTimer += Time.deltaTime;
			if (noDamageTimer > noDamage) {
				damage = false;
				noDamageTimer = 0;
			}
		}
	}

	/// <summary>
	/// Same as the keyboard path in AttackInput, for on-screen buttons, and ignored once the game
	/// has ended.
	/// </summary>
	public void Input1() {
		if (!isEndGame) {
			Debug.Log ("INPUT ACTTACK 1");

			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			//set attack to true
			attack [0] = true;

			// set attack timer to 0
			attacktimer [0] = 0;

			// add one to the times pressed count
			timesPressed [0]++;
		}
	}

	public void Input2() {
		if (!isEndGame) {
			Debug.Log ("INPUT ACTTACK 2");
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			attack [1] = true;
			attacktimer [1] = 0;
			timesPressed [1]++;
		}
	}

	public void Finish(){
		horizontal = 0;
		Debug.Log ("RUN Finish");
		finish = true;
		falling = false;
		// Forcing onGround here keeps the animator out of its airborne state.
		onGround = true;
		auBg.OnSoundFloorStage ();
	}

	/// <summary>
	/// Sets the vertical velocity to jmpForce, e.g. 15 plus one frame's deltaTime, then sets
	/// jumpKey so later calls do nothing until ground contact or showBum clears it.
	/// </summary>
	public void Jump() {

		if (!crouch && !isEndGame) {

			if (!jumpKey) {
				// Colliders become triggers so the jump passes through platforms; a Ground trigger
				// restores cirCol1 and cirCol2.
				gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;
				cirCol1.GetComponent<CircleCollider2D> ().isTrigger = true;
				cirCol2.GetComponent<CircleCollider2D> ().isTrigger = true;

				jmpDuration += Time.deltaTime; 
				jmpForce += Time.deltaTime;

				if (jmpDuration != 0) {
					rig2d.velocity = new Vector2 (rig2d.velocity.x, jmpForce);
				} else {
					// Reached only when deltaTime is zero.
					jumpKey = true;
				}
			}
			jumpKey = true;
		}
	}
		

	public void Cround() {
		if (!isEndGame) {
			cirCol2.SetActive (false);
			crouch = true;
		}
	}

	/// <summary>
	/// Places the hit effect by pose: low (-0.4) for a crouching second attack, 0.28 for other
	/// crouches, 0.38 or 0.88 (falling) for the first attack, 0.88 for the second; with no matching
	/// pose posBum keeps its last value.
	/// </summary>
	public void showBum(bool isShow) {
		if (isShow) {
			if (crouch) {
				if (attack [1]) {
					posBum = new Vector3 (-0.7f, -0.4f, 0);
				} else {
					posBum = new Vector3 (-0.7f, 0.28f, 0);
				}
			} else if (attack [0]) {
				if (falling) {
					posBum = new Vector3 (-0.7f, 0.88f, 0);
				} else {
					posBum = new Vector3 (-0.7f, 0.38f, 0);
				}
			} else if (attack [1]) { 
				posBum = new Vector3 (-0.7f, 0.88f, 0);
			}
			// Clearing jumpKey allows another Jump straight after a hit.
			jumpKey = false;
			bum.transform.localPosition = posBum;
			bum.SetActive (true);
			pointTextPlug.gameObject.SetActive(true);
		} else {
			bum.SetActive (false);
			pointTextPlug.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Shows the player's own hit effect at one of two heights, plays the damage sound and hides it
	/// after 0.15 s.
	/// </summary>
	public void showBumMe(bool up){
		if (up) {
			bumMe.transform.localPosition = new Vector3 (0f, 0.36f, 0f);
		} else {
			bumMe.transform.localPosition = new Vector3 (0f, 0.28f, 0f);
		}
		bumMe.SetActive(true);
		auPlayer.OnSoundDamage ();
		StartCoroutine (HideBumMe ());
	}

	IEnumerator HideBumMe(){
		yield return new WaitForSeconds (0.15f);
		bumMe.SetActive(false);
	}

	private void ShowNo() {
		Instantiate(noObject, transform.position, Quaternion.identity);
	}


	void OnCollisionEnter2D(Collision2D col) {
		if (col.collider.tag == "Ground") {
			cirCol1.GetComponent<CircleCollider2D> ().isTrigger = false;
			cirCol2.GetComponent<CircleCollider2D> ().isTrigger = false;

			onGround = true;
			jumpKey = false;
			jmpDuration = 0;
			jmpForce = JumpForce;
			falling = false;
		} else if (col.gameObject.tag == "T9000"){
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
		} else if (col.gameObject.tag == "Princess"){
			isOmAp = true;
			col.gameObject.SetActive (false);
			isEndGame = true;
			isDoneAll = true;
			auBg.OnSoundFloorClear ();
			StartCoroutine (NextSceneEnd ());
		}
	} 

	IEnumerator NextSceneEnd(){
		yield return new WaitForSeconds (3);
		// The scene must be in the build settings to load by name.
		Application.LoadLevel ("FinishGame");
	}

	void OnCollisionExit2D(Collision2D col) {
		if (col.collider.tag == "Ground") {
			onGround = false;
		}
	}

	/// <summary>
	/// Levels 1, 3 and 5 walk left until x is at most 0; levels 2 and 4 walk right until x is at
	/// least -58; any other level does nothing and isStart stays true.
	/// </summary>
	public void StartGame(){
			switch (level) {
			case 1:
			case 3:
			case 5:
				if (gameObject.transform.position.x > 0.0f) {
					rig2d.AddForce (new Vector2 (-15f, 0));
					horizontal = 1f;
				} else {
					// On arrival the player is frozen in X, info is shown and the background sound
					// stops.
					gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
					horizontal = 0f;
					isStart = false;
					GPController.GetComponent<GamePlayController> ().ShowInfo ();
					auBg.OffSound ();
				}
				break;
			case 2:
			case 4:
				if (gameObject.transform.position.x < -58.0f) {
					rig2d.AddForce (new Vector2 (15f, 0));
					horizontal = 1f;
				} else {
					gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
					horizontal = 0f;
					isStart = false;
					GPController.GetComponent<GamePlayController> ().ShowInfo ();
					auBg.OffSound ();
				}
				break;
			}
	}

	/// <summary>
	/// Pushes the player every physics step, left on odd levels and right otherwise, with no speed
	/// cap.
	/// </summary>
	public void EndGame(){
		if (level == 1 || level == 3 || level == 5) {
			rig2d.AddForce (new Vector2 (-12f, 0));
		} else {
			rig2d.AddForce (new Vector2 (12f, 0));
		}
		horizontal = 1f;
	}

	public void Die(){
		StartCoroutine (HidePlayer ());
	}

	/// <summary>
	/// Pops the body up at 7, then after 0.15 s makes all colliders triggers and drops it at
	/// -moveForceY, about -5.02 after one frame's deltaTime.
	/// </summary>
	IEnumerator HidePlayer(){
		attack [0] = false;
		attack [1] = false;
		isDie = true;
		moveForceX = 0;
		moveForceY += Time.deltaTime;
			rig2d.velocity = new Vector2 (moveForceX, 7);
		yield return new WaitForSeconds (0.15f);
		gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;
		cirCol1.GetComponent<CircleCollider2D> ().isTrigger = true;
		cirCol2.GetComponent<CircleCollider2D> ().isTrigger = true;
			rig2d.velocity = new Vector2 (moveForceX, -moveForceY);
	}

	private void OnTriggerEnter2D(Collider2D target) {
		// Ignored after death so the body falls through the ground.
		if (target.tag == "Ground" && !isDie) {
			cirCol1.GetComponent<CircleCollider2D> ().isTrigger = false;
			cirCol2.GetComponent<CircleCollider2D> ().isTrigger = false;

			onGround = true;
			jumpKey = false;
			jmpDuration = 0;
			jmpForce = JumpForce;
			falling = false;
		} else if (target.tag == "FlashEnd"){
			// Unlike the Princess case, isDoneAll stays false, so FixedUpdate starts calling
			// EndGame.
			isEndGame = true;
			auBg.OnSoundFloorClear ();
		}
	}

	/// <summary>
	/// Trigger contacts happen while colliders are triggers during a jump, so leaving ground counts
	/// here too.
	/// </summary>
	void OnTriggerExit2D(Collider2D target) {
		if (target.tag == "Ground") {
			onGround = false;
		}
	}

	}
