/*
 * Runs a melee boss that walks toward the player and, once inside a tolerance distance, rolls a
 * number from 0 to 100 each time it is free to pick an action: punch, kick, crouch, block or a
 * step back. FixedUpdate drives the loop. CheckDistance picks the action and sets horizontalBoss
 * and the action flags, MoveWithHorizontal turns horizontalBoss into velocity and facing,
 * UpdateAnimator copies the flags into the Animator, and AttackInput clears each flag after
 * attackRate seconds. gotRandom is the lock they share: CheckDistance rolls only while it is
 * false, and an ending action releases it. Die and HideBoss stop the logic and knock the body
 * away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss5 : MonoBehaviour {

    [SerializeField]
    public float speed = 1;

    private Rigidbody2D enemyBody;
    private Animator anim;

    public GameObject BoxChanBoss;
    public GameObject player;
    private bool collision;

    public bool AiCharacter;

    public float JumpForce = 15;
    public float JumpDuration = 0.1f;
    public bool jumpKey;
    private float jmpDuration, jmpForce;

    private Vector3 movement;
    public float horizontalBoss;

    private float maxSpeed = 4.5f;
    private bool Walk;

    private bool isDie;
    private bool isJump;
    private bool isCround;
    private bool isBlock;

    public float attackRate = 0.3f;
    /// <summary>
    /// Slots 0 and 1 are the punch and kick, shown as Attack1 and Kick; block and crouch use their
    /// own bools but share timer slots 2 and 3 in AttackInput.
    /// </summary>
    public bool[] attack = new bool[5];
    private float[] attacktimer = new float[5];
    private int[] timesPressed = new int[5];

    /// <summary>
    /// Distance in world units inside which the boss stops walking and rolls an action;
    /// CheckDistance sets it to 1.5 after choosing an attack, crouch or block and back to 2 after a
    /// step back.
    /// </summary>
    private float changeStateTolerance = 2;
    BoxCollider2D boxBoss;

    /// <summary>
    /// Knockback speeds used by HideBoss on death.
    /// </summary>
    float moveForceY = 5, moveForceX = -2;

    public GameObject obSoundB;
    AuBoss auBoss;
    PlayerNew playerNew;

    void Awake()
    {
        enemyBody = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        boxBoss = GetComponent<BoxCollider2D>();
        // Both obSoundB and player are dereferenced here, so they need to be set before the object
        // wakes.
        auBoss = obSoundB.GetComponent<AuBoss>();
        playerNew = player.GetComponent<PlayerNew>();
    }

    void Start()
    {
        isDie = false;
        BoxChanBoss.SetActive(true);
        //if asign ai script
        AiCharacter = false;
        if (AiCharacter && !GetComponent<AICharacterBoss>())
        {
            gameObject.AddComponent<AICharacterBoss>();
        }
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        // While either the boss or the player is dead the boss neither picks actions nor moves,
        // but the animator and action timers still run so active flags can run out.
        if (!isDie && !playerNew.isDie)
        {
            CheckDistance();
            MoveWithHorizontal();
        }
        UpdateAnimator();
        AttackInput();
    }
    private void CheckDistance()
    {
        float distance = Vector3.Distance(transform.position, player.transform.position);
        if (distance > changeStateTolerance)
        {
            // Too far away, so walk forward; MoveWithHorizontal already faces the boss toward the
            // player, so 1 means approach. gotRandom is not touched here, so an action already
            // running keeps its flags.
            horizontalBoss = 1;
        }
        else
        {
            // gotRandom stays true until the chosen action ends, so only one action is rolled at a
            // time.
            if (!gotRandom)
            {
                storeRandom = ReturnRandom();
                gotRandom = true;

                horizontalBoss = 0;
                // Rolls 81 to 100 pick an action from the remainder mod 4, unless EndAttack's
                // three-second isEndBoss window is open, in which case they fall to the else
                // branch. Example: 82 % 4 = 2 gives the kick, 83 gives 3 for a crouch, and 84 and
                // 85 give 0 and 1 for the punch.
                if (storeRandom > 80 && !isEndBoss)
                {
                    changeStateTolerance = 1.5f;
                    if (storeRandom % 4 <= 1)
                    {
                        attack[0] = true;
                    }
                    else if (storeRandom % 4 == 2)
                    {
                        attack[1] = true;
                    }
                    else if (storeRandom % 4 == 3)
                    {
                        isCround = true;
                    }
                }
                else
                {
                    // Even rolls step back at once and clear the lock so a new roll happens on the
                    // next physics step; odd rolls block until AttackInput times the block out.
                    // Example: 40 steps back, 41 blocks.
                    if (storeRandom % 2 == 0)
                    {
                        changeStateTolerance = 2.0f;
                        horizontalBoss = -1;
                        attack[1] = false;
                        attack[0] = false;
                        gotRandom = false;
                    }
                    else
                    {
                        changeStateTolerance = 1.5f;
                        isBlock = true;
                    }
                }
            }
        }
    }
    public void MoveWithHorizontal()
    {
        if (horizontalBoss != 0)
        {
            Walk = true;
        }
        else
        {
            Walk = false;
        }

        // Speed is localScale.x times 1.5 times horizontalBoss; with the scale at ±1.3 facing the
        // player, 1 gives 1.95 units per second toward them and -1 the same speed away. Facing is
        // set after this line, so the velocity uses the previous step's facing.
        enemyBody.velocity = new Vector2(transform.localScale.x, 0) * 1.5f * horizontalBoss;

        if (transform.position.x > player.transform.position.x)
        {
            transform.localScale = new Vector3(-1.3f, 1.3f, 1);
        }
        else {
            transform.localScale = new Vector3(1.3f, 1.3f, 1);
        }
    }


    /// <summary>
    /// The first call while jumpKey is false adds one deltaTime to jmpDuration and jmpForce and
    /// uses jmpForce as the upward speed; the call then sets jumpKey, so later calls only clear
    /// gotRandom until jumpKey is false again.
    /// </summary>
    public void Jump()
    {
        Debug.Log("RUN JUMP");
        if (!jumpKey)
        {
            jmpDuration += Time.deltaTime;
            jmpForce += Time.deltaTime;
            if (jmpDuration != 0)
            {
                enemyBody.velocity = new Vector2(enemyBody.velocity.x, jmpForce);
            }
            else
            {
                jumpKey = true;
            }
        }
        gotRandom = false;
        jumpKey = true;
    }

    bool isEndBoss;
    /// <summary>
    /// Starts EndAttack, which sets isEndBoss for three seconds; in that window CheckDistance
    /// chooses no punch, kick or crouch, only a step back or a block.
    /// </summary>
    void EventAttack()
    {
        StartCoroutine(EndAttack());
    }

    IEnumerator EndAttack()
    {
        isEndBoss = true;
        yield return new WaitForSeconds(3);
        isEndBoss = false;
    }

    void ScaleCheck()
    {
        if (horizontalBoss != 0)
        {
            transform.localScale = new Vector3(horizontalBoss * 1.3f, 1.3f, 1);
        }
    }

    /// <summary>
    /// Copies the state flags into Animator bools every physics step, so each action shows exactly
    /// while its flag is set.
    /// </summary>
    void UpdateAnimator()
    {
        anim.SetBool("Attack1", attack[0]);
        anim.SetBool("Kick", attack[1]);
        anim.SetBool("Move", Walk);
        anim.SetBool("Jump", isJump);
        anim.SetBool("Cround", isCround);
        anim.SetBool("Block", isBlock);
        anim.SetBool("Die", isDie);
    }
    /// <summary>
    /// Counts each active action's time; once it passes attackRate (0.3 s by the field default),
    /// the flag and timer reset and gotRandom is cleared, handing control back to CheckDistance.
    /// </summary>
    void AttackInput()
    {
        if (attack[0])
        {
            attacktimer[0] += Time.deltaTime;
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
            if (attacktimer[1] > attackRate || timesPressed[1] >= 40)
            {
                attacktimer[1] = 0;
                attack[1] = false;
                gotRandom = false;
                timesPressed[1] = 0;
            }
        }

        if (isBlock)
        {
            // While blocking, the collider is a trigger and horizontal position is frozen so the
            // boss is not pushed; both are restored when the block ends.
            boxBoss.isTrigger = true;
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;

            attacktimer[2] += Time.deltaTime;
            if (attacktimer[2] > attackRate || timesPressed[2] >= 40)
            {
                boxBoss.isTrigger = false;
                gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;

                isBlock = false;
                attacktimer[2] = 0;
                attack[2] = false;
                gotRandom = false;
                timesPressed[2] = 0;
            }
        }

        if (isCround)
        {
            attacktimer[3] += Time.deltaTime;
            if (attacktimer[3] > attackRate || timesPressed[3] >= 40)
            {
                isCround = false;
                attacktimer[3] = 0;
                attack[3] = false;
                gotRandom = false;
                timesPressed[3] = 0;
            }
        }

    }
    bool gotRandom;
    float storeRandom;
    float ReturnRandom()
    {
        // The int overload returns 0 to 100 inclusive, since its upper bound is exclusive.
        return Random.Range(0, 101);
    }

    public void Die()
    {
        // Each call adds 3000 to the score, turns off BoxChanBoss and starts the death knockback.
        Util.score += 3000;
        BoxChanBoss.SetActive(false);
        StartCoroutine(HideBoss());
    }

    IEnumerator HideBoss()
    {
        attack[0] = false;
        attack[1] = false;
        attack[2] = false;
        attack[3] = false;
        attack[4] = false;
        // A block still running would freeze X and make the collider solid again.
        isBlock = false;
        enemyBody.constraints = RigidbodyConstraints2D.FreezeRotation;

        isDie = true;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

        // The body is flung away from the player: 2 to the right when it stands to the player's
        // right, -2 otherwise.
        if (transform.position.x > player.transform.position.x)
        {
            moveForceX = 2f;
        }
        else
        {
            moveForceX = -2f;
        }

        moveForceY += Time.deltaTime;
        // Up at 7 for 0.15 s, then down at moveForceY, which is 5 plus one deltaTime; with the
        // collider a trigger, the body does not land on other colliders.
        enemyBody.velocity = new Vector2(moveForceX, 7);

        yield return new WaitForSeconds(0.15f);

        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        enemyBody.velocity = new Vector2(moveForceX, -moveForceY);

        player.GetComponent<PlayerNew>().showBum(false);
    }

    /// <summary>
    /// Calls showBum(true) on the player, then HideBum calls showBum(false) 0.15 s later.
    /// </summary>
    public void OneHit()
    {
        player.GetComponent<PlayerNew>().showBum(true);
        StartCoroutine(HideBum());
    }

    IEnumerator HideBum()
    {
        yield return new WaitForSeconds(0.15f);
        player.GetComponent<PlayerNew>().showBum(false);
    }

    private void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.tag == "Player")
        {

        }
    }


}
