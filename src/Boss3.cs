/*
 * Drives a melee boss on the same plan as the walking bosses, without a ground line cast and with
 * a Move animator bool. While the boss and the player are alive, each FixedUpdate runs
 * CheckDistance to choose a walk direction and maybe an attack, then MoveWithHorizontal applies
 * it. The gotRandom flag ties them together: a successful roll holds it set until AttackInput ends
 * the attack, so only one attack plays at a time. Die awards score and runs the HideBoss
 * knock-away.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Boss3 : MonoBehaviour {

    private Rigidbody2D enemyBody;
    private Animator anim;

    public GameObject BoxChanBoss;
    public GameObject player;

    private bool collision;
    public bool AiCharacter;
    public bool jumpKey;
    private float jmpDuration;
    private float jmpForce;
    private Vector3 movement;
    public float horizontalBoss;
    private bool Walk;

    [SerializeField]
    public float speed = 1f;
    public float JumpForce = 15;
    public float JumpDuration = 0.1f;
    private bool isDie;
    private PlayerNew playerNew;
    private float maxSpeed = 4.5f;

    // the attack animaion
    public float attackRate = 0.3f;
    public bool[] attack = new bool[2];
    // private attacktimer variable for the different attack animations

    private float storeRandom;
    /// <summary>
    /// True from a successful roll until AttackInput or a failed roll clears it.
    /// </summary>
    private bool gotRandom;
    private bool isEndBoss;
    private float[] attacktimer = new float[2];
    private int[] timesPressed = new int[2];

    /// <summary>
    /// The approach stops at this distance: 2 normally and 1.5 right after an attack roll succeeds.
    /// </summary>
    private float changeStateTolerance = 2f;
    private float attackDelta;

    private float moveForceY = 5;
    private float moveForceX = -2f;
    private void Awake() {
        enemyBody = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        // Needs player to carry PlayerNew, because FixedUpdate reads its isDie every step.
        playerNew = player.GetComponent<PlayerNew>();
    }
    // Use this for initialization
    private void Start() {
        isDie = false;
        // Die later disables BoxChanBoss again, so the two calls bracket the boss's life.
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
        if (!isDie && !playerNew.isDie)
        {
            CheckDistance();
            MoveWithHorizontal();
        }

        // These run outside the alive check so the Die bool and the cleared flags still reach the
        // Animator.
        UpdateAnimator();
        AttackInput();
    }

    private void CheckDistance() {
        float distance = Vector3.Distance(transform.position, player.transform.position);
        attackDelta = attackDelta + Time.deltaTime;
        if (distance > changeStateTolerance) {
            horizontalBoss = 1f;
        } else if (distance == changeStateTolerance) {
            horizontalBoss = 0f;
        } else if (!gotRandom)
        {
            storeRandom = ReturnRandom();
            gotRandom = true;
            horizontalBoss = 0f;
            // Rolls of 81 to 100 attack when no EventAttack cooldown is active. For example, 90 is
            // even and sets attack[0], and 91 sets attack[1]. The boss then walks to within 1.5
            // before rolling again.
            if (storeRandom > 80 && !isEndBoss) {
                changeStateTolerance = 1.5f;
                attackDelta = 0;
                if (storeRandom % 2 == 0)
                {
                    attack[0] = true;
                }
                else
                {
                    attack[1] = true;
                }
            } else {
                // On a miss the boss keeps still, or steps back when closer than 1.5, and rolls
                // again next step because gotRandom is reset.
                changeStateTolerance = 2f;
                if (distance < 1.5f)
                {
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
        // The facing sign comes from the previous step, so a direction of 1 moves toward the
        // player at 1.95 units per second and -1 moves away.
        enemyBody.velocity = new Vector2(transform.localScale.x, 0) * 1.5f * horizontalBoss;

        // Faces the player by mirroring x at ±1.3.
        if (transform.position.x > player.transform.position.x)
        {
            transform.localScale = new Vector3(-1.3f, 1.3f, 1);
        }
        else
        {
            transform.localScale = new Vector3(1.3f, 1.3f, 1);
        }
    }

    /// <summary>
    /// Has an effect only while jumpKey is false, and sets it true on every call, so a second call
    /// does nothing until jumpKey is cleared elsewhere.
    /// </summary>
    public void Jump() {
        if (!jumpKey)
        {
            jmpDuration += Time.deltaTime;
            jmpForce += Time.deltaTime;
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
    /// <summary>
    /// Blocks attack rolls for 3 seconds.
    /// </summary>
    IEnumerator EndAttack()
    {
        isEndBoss = true;
        yield return new WaitForSeconds(3);
        isEndBoss = false;
    }
    private void ScaleCheck() {
        if (horizontalBoss != 0)
        {
            transform.localScale = new Vector3(horizontalBoss * 1.3f, 1.3f, 1);
        }
    }

    private void UpdateAnimator() {
        anim.SetBool("Attack1", attack[0]);
        anim.SetBool("Attack2", attack[1]);
        anim.SetBool("Move", Walk);
        anim.SetBool("Die", isDie);
    }
    private void AttackInput()
    {
        if (attack[0])
        {
            attacktimer[0] += Time.deltaTime;
            // With attackRate 0.3 and a 0.02-second step, the attack stays on for 16 steps before
            // clearing.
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
    }
    private float ReturnRandom()
    {
        // Integer overload, so the result is 0 to 100 inclusive.
        return Random.Range(0, 101);
    }
    public void Die() {
        Util.score += 3000;
        BoxChanBoss.SetActive(false);
        StartCoroutine(HideBoss());
    }
    /// <summary>
    /// Launches the boss away from the player, up at 7 and then down at about 5 after 0.15 seconds;
    /// the trigger collider means it no longer makes physical contact.
    /// </summary>
    IEnumerator HideBoss() {
        attack[0] = false;
        attack[1] = false;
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
        moveForceY = moveForceY + Time.deltaTime;

        enemyBody.velocity = new Vector2(moveForceX, 7);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        enemyBody.velocity = new Vector2(moveForceX, -moveForceY);
        player.GetComponent<PlayerNew>().showBum(false);
    }
    public void OneHit() {
        // The player's hit effect stays on for 0.15 seconds until HideBum turns it off.
        player.GetComponent<PlayerNew>().showBum(true);
        StartCoroutine(HideBum());
    }
    IEnumerator HideBum()
    {
        yield return new WaitForSeconds(0.15f);
        player.GetComponent<PlayerNew>().showBum(false);
    }
    IEnumerator Attack() {
        // Waits 1 or 2 seconds and then raises Attack2 or Attack1. It restarts itself after 0.7
        // seconds, so it loops once started.
        float random = Random.Range(1, 3);
        yield return new WaitForSeconds(random);
        if (random > 1)
        {
            anim.SetBool("Attack1", true);
        }
        else
        {
            anim.SetBool("Attack2", true);
        }
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(Attack());
        anim.SetBool("Attack1", false);
        anim.SetBool("Attack2", false);

    }
    private void OnCollisionEnter2D(Collision2D target)
    {
    }
}
