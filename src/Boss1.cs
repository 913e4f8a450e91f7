/*
 * Drives a melee boss that walks toward the player and randomly starts one of two attacks. Each
 * FixedUpdate, while neither the boss nor the player is dead, CheckDistance sets the walk
 * direction horizontalBoss and may raise an attack flag. MoveWithHorizontal then turns that
 * direction into velocity and facing. UpdateAnimator copies the flags to Animator bools, and
 * AttackInput clears an attack after attackRate seconds, which also clears gotRandom so a new roll
 * can happen. Die starts a knock-away coroutine that sets isDie and halts the AI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss1 : MonoBehaviour {
    [SerializeField]
    private Transform startPos, endPos;

    private Rigidbody2D enemyBody;
    private Animator anim;

    public GameObject BoxChanBoss;
    public GameObject player;
    private PlayerNew playerNew;

    private bool collision;
    public bool AiCharacter;
    public bool jumpKey;
    private float jmpDuration;
    private float jmpForce;
    private Vector3 movement;
    public float horizontalBoss;
    private bool Walk;

    public float speed = 1f;
    public float JumpForce = 15;
    public float JumpDuration = 0.1f;
    private bool isDie;
    private float maxSpeed = 4.5f;

    // the attack animaion
    public float attackRate = 0.3f;
    /// <summary>
    /// Index 0 drives Attack1 and index 1 drives Attack2; CheckDistance sets them, and AttackInput
    /// or HideBoss clears them.
    /// </summary>
    public bool[] attack = new bool[2];
    // private attacktimer variable for the different attack animations

    private float storeRandom;
    /// <summary>
    /// Set while a roll is pending or an attack is playing; no new roll happens until AttackInput
    /// clears it.
    /// </summary>
    private bool gotRandom;
    private bool isEndBoss;
    private float[] attacktimer = new float[2];
    private int[] timesPressed = new int[2];

    /// <summary>
    /// Distance at which the boss stops approaching: 1 after a successful roll and 2 otherwise.
    /// </summary>
    private float changeStateTolerance = 2f;
    private float attackDelta;

    private float moveForceY = 5;
    private float moveForceX = -2f;
    private void Awake() {
        enemyBody = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        playerNew = player.GetComponent<PlayerNew>();
    }
    // Use this for initialization
    private void Start() {
        isDie = false;
        BoxChanBoss.SetActive(true);
        AiCharacter = false;
        if (AiCharacter)
        {
            if (!GetComponent<AICharacterBoss>())
            {
                gameObject.AddComponent<AICharacterBoss>();
            }
        }
    }

    // Update is called once per frame
    private void Update() {
       
    }
    private void FixedUpdate() {
        if (!isDie && !playerNew.isDie) {
            ChangeDirection();
            CheckDistance();
            MoveWithHorizontal();
        }
        
        UpdateAnimator();
        AttackInput();
    }

    private void CheckDistance() {
        float distance = Vector3.Distance(transform.position, player.transform.position);
        attackDelta = attackDelta + Time.deltaTime;
        // Farther than the tolerance means walk forward; a direction of 1 moves toward the player
        // because MoveWithHorizontal multiplies it by the facing sign.
        if (distance > changeStateTolerance) {
            horizontalBoss = 1f;
        }else if(distance == changeStateTolerance){
            horizontalBoss = 0f;
        }
        else if (!gotRandom) {
            storeRandom = ReturnRandom();
            gotRandom = true;
            horizontalBoss = 0f;
            // Values 81 to 100 (20 of the 101 possible) attack, unless the EventAttack cooldown is
            // running. Even rolls such as 84 pick attack[0], and odd rolls such as 85 pick
            // attack[1]. The tighter tolerance of 1 makes the boss close in before its next roll.
            if (storeRandom > 80 && !isEndBoss) {
                changeStateTolerance = 1f;
                attackDelta = 0;
                if (storeRandom %2 ==0) {
                    attack[0] = true;
                } else {
                    attack[1] = true;
                }
            } else {
                // A failed roll restores the 2-unit tolerance, backs away if nearer than 1.5, and
                // clears gotRandom so the next step rolls again.
                changeStateTolerance = 2f;
                if (distance < 1.5f) {
                    horizontalBoss = -1f;
                } 
                attack[1] = false;
                attack[0] = false;
                gotRandom = false;
            }

        }
    }
    public void MoveWithHorizontal() {
       
        if (horizontalBoss != 0)
        {
            Walk = true;
        }
        else
        {
            Walk = false;
        }
        // localScale.x is ±1.3 from the previous step's facing, so speed is 1.95 units per second.
        // For example, with the boss right of the player, -1.3 × 1.5 × 1 = -1.95, which is toward
        // the player. Vertical velocity is zeroed each step.
        enemyBody.velocity = new Vector2(transform.localScale.x,0) * 1.5f * horizontalBoss;

        if (transform.position.x > player.transform.position.x)
        {
            transform.localScale = new Vector3(-1.3f, 1.3f, 1);
        }
        else {
            transform.localScale = new Vector3(1.3f, 1.3f, 1);
        }
    }

    /// <summary>
    /// Only the first call while jumpKey is false changes velocity: it adds one deltaTime to
    /// jmpForce and uses that as upward speed, then jumpKey is set true either way.
    /// </summary>
    public void Jump() {
        if (!jumpKey)
        {
            jmpDuration += Time.deltaTime;
            jmpForce += Time.deltaTime ;
            if (jmpDuration != 0.0f)
            {
                enemyBody.velocity = new Vector2(enemyBody.velocity.x, jmpForce);
            }
            else
            {
                jumpKey = true;
            }
        }
        jumpKey = true;


    }

    private void EventAttack()
    {
     
        StartCoroutine(EndAttack());
    }
    IEnumerator EndAttack()
    {
        isEndBoss = true;
        yield return new WaitForSeconds(3);
        isEndBoss = false;
    }
    private void ScaleCheck() {
        if (horizontalBoss != 0) {
            transform.localScale = new Vector3(horizontalBoss * 1.3f, 1.3f, 1);
        }
    }
    private void ChangeDirection() {
        // Casts from startPos to endPos against the GroundBoss layer only; the green line is an
        // editor debug aid.
        collision = Physics2D.Linecast(startPos.position, endPos.position, 1 << LayerMask.NameToLayer("GroundBoss"));
        Debug.DrawLine(startPos.position, endPos.position, Color.green);
    }
    private void UpdateAnimator() {
        anim.SetBool("Attack1", attack[0]);
        anim.SetBool("Attack2", attack[1]);
        anim.SetBool("Walk", Walk);
        anim.SetBool("Die", isDie);
    }
    private void AttackInput() {
        if (attack[0])
        {
            attacktimer[0] += Time.deltaTime;
            // The attack ends when the 0.3-second default rate runs out or when 40 presses have
            // been counted; clearing gotRandom lets CheckDistance roll again.
            if (attacktimer[0] > attackRate || timesPressed[0] >= 40)
            {
                attacktimer[0] = 0;
                attack[0] = false;
                gotRandom = false;
                timesPressed[0] = 0;
            }
        }
        if (attack[1])
        {
            attacktimer[1] += Time.deltaTime;
            if (attacktimer[1] > attackRate || timesPressed[1] >= 40) {
                attacktimer[1] = 0;
                attack[1] = false;
                gotRandom = false;
                timesPressed[1] = 0;
            }
        }
    }
    private float ReturnRandom()
    {
        return Random.Range(0,101);
    }
    public void Die() {
        Util.score += 3000;
        BoxChanBoss.SetActive(false);
        StartCoroutine( HideBoss());
    }
    /// <summary>
    /// Sets isDie so FixedUpdate stops the AI and makes the collider a trigger. It then launches
    /// the boss away from the player (x +2 when the boss is to the right), moving up at 7 for 0.15
    /// seconds and then down at moveForceY, which is about 5 plus one deltaTime.
    /// </summary>
    IEnumerator HideBoss() {
        attack[0] = false;
        attack[1] = false;
        isDie = true;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        if (transform.position.x>player.transform.position.x)
        {
            moveForceX = 2f;
        }
        else
        {
            moveForceX = -2f;
        }
        moveForceY = moveForceY + Time.deltaTime;
       
        enemyBody.velocity = new Vector2(moveForceX, 7);
        yield return new WaitForSeconds(0.15f);
        Debug.Log("SET TRIGHER TRUE");
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        enemyBody.velocity = new Vector2(moveForceX, -moveForceY);
        player.GetComponent<PlayerNew>().showBum(false);
    }
    public void OneHit() {
        player.GetComponent<PlayerNew>().showBum(true);
        StartCoroutine(HideBum());
    }
    IEnumerator HideBum()
    {
        yield return new WaitForSeconds(0.15f);
        player.GetComponent<PlayerNew>().showBum(false);
    }
    IEnumerator Attack() {
        // The integer Range gives 1 or 2 seconds; 2 shows Attack1 and 1 shows Attack2. The next
        // Attack starts before the bools are cleared, so once begun the cycle repeats.
        float random = Random.Range(1,3);
        yield return new WaitForSeconds(random);
        if (random >1)
        {
            anim.SetBool("Attack1", true);
        }
        else
        {
            anim.SetBool("Attack2", true);
        }
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(Attack());
        anim.SetBool("Attack1",false);
        anim.SetBool("Attack2", false);
    }
    private void OnCollisionEnter2D(Collision2D target)
    {
    }
}
