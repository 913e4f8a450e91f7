/*
 * Drives a ranged boss that throws bombs from afar and can vanish and reappear beside the player.
 * Each FixedUpdate, while the boss and the player are alive, CheckDistance rolls random numbers
 * against distance bands to set horizontalEnemy, the Attack flag attack[0] and the Hide flag
 * attack[1]. While Hide is set, movement is skipped. InputAttack clears either flag after
 * attackRate seconds and frees gotRandom for the next roll. PhiBom spawns a BomBoss facing the
 * player, and AttackShow moves the boss 3 units beyond the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss4 : MonoBehaviour {
    private Animator anim;
    private Rigidbody2D rigd2;
    private bool isDie;
    public GameObject player;
    private Vector3 movement;
    public float horizontalEnemy;
    private bool Walk;
    private bool isHide;
    private float maxSpeed = 5f;
    private float storeRandom;
    public GameObject BoxChanBoss;

    // the attack animaion
    private float attackRate = 0.3f;
    public bool[] attack = new bool[2];
    // private attacktimer variable for the different attack animations
    private bool gotRandom;
    public GameObject bom;
    private float[] attacktimer = new float[2];
    private int[] timesPressed = new int[2];

    /// <summary>
    /// Beyond 6 units the boss walks in and may throw; within 6 it holds or backs off.
    /// </summary>
    private float changeStateTolerance = 6f;
    private PlayerNew playerNew;
    /// <summary>
    /// Set for 2 seconds after each throw; it blocks Attack rolls but not Hide rolls.
    /// </summary>
    private bool isEndBom;
    private float attackDelta;
    private float distance;

    private float moveForceY = 5;
    private float moveForceX = -2f;
    private int scaleBom = 1;
    private void Awake() {
        anim = gameObject.GetComponent<Animator>();
        rigd2 = gameObject.GetComponent<Rigidbody2D>();
        playerNew = player.GetComponent<PlayerNew>();
    }
    // Use this for initialization
    private void Start() {
        isDie = false;
        BoxChanBoss.SetActive(true);
    }

    // Update is called once per frame
    private void Update() {
    }
    private void FixedUpdate() {

        if (!isDie && !playerNew.isDie)
        {
            CheckDistance();
            // Movement is frozen while hiding.
            if (!attack[1])
            {
                MoveWithHorizontal();
            }
        }
        UpdateAnimator();
        InputAttack();
    }
    private void UpdateAnimator() {
        anim.SetBool("Attack",attack[0]);
        anim.SetBool("Move", Walk);
        anim.SetBool("Die", isDie);
        anim.SetBool("Hide", attack[1]);
    }
    private void CheckDistance() {
        distance = Vector3.Distance(transform.position, player.transform.position);
        attackDelta = attackDelta + Time.deltaTime;
        // Far case: the boss always walks toward the player, and rolls of 51 to 100 start a throw
        // while still walking.
        if (distance > changeStateTolerance) {
            horizontalEnemy = 1f;
            if (!gotRandom)
            {
                storeRandom = ReturnRandom();
                gotRandom = true;
                if (storeRandom > 50 && !isEndBom)
                {
                    Debug.Log("ATTACk BOOS");
                    attackDelta = 0;
                    attack[0] = true;
                }
                else
                {
                    attack[0] = false;
                    gotRandom = false;
                }
            }
        } else if (!gotRandom)
        {
            storeRandom = ReturnRandom();
            gotRandom = true;
            horizontalEnemy = 0f;
            // Near case: only rolls of 91 to 100 throw. Otherwise it stops, or backs off at 0.8
            // speed when closer than 3.
            if (storeRandom > 90 && !isEndBom) {
                attackDelta = 0;
            
                attack[0] = true;
            } else {
                if (distance < 3)
                {
                    horizontalEnemy = -0.8f;
                }
                attack[0] = false;
                gotRandom = false;
            }
        }
         // This check runs after the others in the same step. If the near roll failed, it reset
         // gotRandom, so at distance 0.5 a second roll happens at once and 91 to 100 sets Hide.
         if(distance<1 && !gotRandom)
        {
            storeRandom = ReturnRandom();
            gotRandom = true;
            if (storeRandom > 90)
            {
                Debug.Log("Hide BOOS");
                attackDelta = 0;
                attack[1] = true;
            }
            else
            {
                attack[1] = false;
                gotRandom = false;
            }
        }
    }
    private void InputAttack() {
        if (attack[0])
        {
            attacktimer[0] += Time.deltaTime;
            // Hide and Attack both end after 0.3 seconds or 40 counted presses.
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
    private void AttackHide() {
      
        StartCoroutine(AttackShow());
    }
    /// <summary>
    /// After 0.15 seconds the boss clears Hide and jumps to the other side of the player. For
    /// example, with the player at x 4 and the boss at x 6, the boss lands at x 1, taking the
    /// player's y and z as well.
    /// </summary>
    IEnumerator AttackShow()
    {
        yield return new WaitForSeconds(0.15f);
        attack[1] = false;
        if (transform.position.x > player.transform.position.x)
        {
            gameObject.transform.position = player.transform.position - new Vector3(3, 0, 0);
        }
        else
        {
            gameObject.transform.position = player.transform.position + new Vector3(3, 0, 0);
        }
    }
    public void Die() {
        Util.score += 3000;
        BoxChanBoss.SetActive(false);
        StartCoroutine(HideBoss());
    }
    /// <summary>
    /// Same knock-away as the melee bosses: the collider becomes a trigger and the boss flies away
    /// at x ±2, up at 7 and then down after 0.15 seconds.
    /// </summary>
    IEnumerator HideBoss() {
        attack[0] = false;
        attack[1] = false;
        isDie = true;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        if (transform.position.x > player.transform.position.x) {
            moveForceX = 2f;
        } else {
            moveForceX = -2f;
        }
        moveForceY = moveForceY + Time.deltaTime;
        rigd2.velocity = new Vector2(moveForceX, 7);
        yield return new WaitForSeconds(0.15f);
        Debug.Log("SET TRIGHER TRUE");
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        rigd2.velocity = new Vector2(moveForceX, -moveForceY);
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
    private void PhiBom() {
        // Writes the direction onto the bom object itself before cloning, so the clone's Awake
        // reads it.
        if (player.transform.position.x > gameObject.transform.position.x) {
            bom.GetComponent<BomBoss>().localScale = 1;
        } else {
            bom.GetComponent<BomBoss>().localScale = -1;
        }
        scaleBom = bom.GetComponent<BomBoss>().localScale;
        // Spawns 0.5 up and 0.5 toward the player, e.g. (-0.5, 0.5) when the player is to the
        // left.
        Vector3 distanceToPhiBoxB = new Vector3(0.5f * scaleBom, 0.5f, 0);
      
        Instantiate(bom, gameObject.transform.position + distanceToPhiBoxB, Quaternion.identity);
        // isEndBom blocks new attack rolls for 2 seconds.
        StartCoroutine(EndBom());
        
    }
    IEnumerator EndBom()
    {
        isEndBom = true;
        yield return new WaitForSeconds(2);
        isEndBom = false;
    }
    public void MoveWithHorizontal() {
        if (Mathf.Abs(horizontalEnemy) == 0) {
            Walk = false;
        } else {
            Walk = true;
        }
        if (Walk) {
            // Velocity is set only while walking, so a zero direction leaves the current physics
            // velocity. Examples: -1.3 × 2 × 1 = -2.6 toward a player on the left, and -0.8 gives
            // 2.08 away.
            rigd2.velocity = new Vector2(transform.localScale.x, 0) * 2 * horizontalEnemy;
        }
        if (transform.position.x > player.transform.position.x)
        {
            transform.localScale = new Vector3(-1.3f, 1.3f, 1);
        }
        else
        {
            transform.localScale = new Vector3(1.3f, 1.3f, 1);
        }
    }
    private float ReturnRandom()
    {
        // Returns 0 to 100, so "> 50" passes 50 of 101 values and "> 90" passes 10.
        return Random.Range(0, 101);
    }
}
