/*
 * Runs a ranged enemy that approaches the player from beyond 6 units and holds its distance inside
 * that range, rolling 0 to 100 each time it is free to act. FixedUpdate calls CheckDistance to
 * pick movement and one of two attacks, MoveWithHorizontal to apply speed and face the player,
 * UpdateAnimator to mirror the flags and InputAttack to end each attack after attackRate seconds.
 * gotRandom is the lock they share: rolls happen only while it is false, and InputAttack or a
 * failed roll clears it. PhiBumeRang and PhiBumeRang2 spawn boomerang copies and open a two-second
 * window in which no attack is rolled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BumerangScript : MonoBehaviour {

    Animator anim;
    Rigidbody2D rigd2;

    private bool isDie;

    public GameObject player;
    private Vector3 movement;
    public float horizontalEnemy;
    private float maxSpeed = 5;
    private float attackRate = 0.3f;
    private bool Walk;

    public bool[] attack = new bool[2];
    private float[] attacktimer = new float[2];
    private int[] timesPressed = new int[2];

    /// <summary>
    /// Range in units that separates approaching from holding ground.
    /// </summary>
    private float changeStateTolerance = 6;
    float moveForceY = 5, moveForceX = -2;

    float storeRandom;
    public GameObject BoxChanBoss;
    bool gotRandom;
    public GameObject bume;

    void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        rigd2 = gameObject.GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        if (!player)
        {
            // Falls back to a scene object named Player when none is assigned.
            player = GameObject.Find("Player");
        }

    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        if (!isDie)
        {
            CheckDistance();
            MoveWithHorizontal();
        }
        UpdateAnimator();
        InputAttack();
    }

    void UpdateAnimator()
    {
        anim.SetBool("Attack1", attack[0]);
        anim.SetBool("Attack2", attack[1]);
        anim.SetBool("Move", Walk);
        anim.SetBool("Die", isDie);
    }

    float distance;
    float attackDelta;
    void CheckDistance()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);
        attackDelta += Time.deltaTime;

        // Beyond range it keeps walking toward the player and may attack while moving: rolls above
        // 50 start an attack, and other rolls clear the lock so the next step rolls again.
        if (distance > changeStateTolerance) {
            horizontalEnemy = 1;
            if (!gotRandom)
            {
                storeRandom = ReturnRandom();
                gotRandom = true;

                if (storeRandom > 50 && !isEndBume)
                {
                    attackDelta = 0;
                    // Random.Range(1, 5) returns 1 to 4, so 3 or 4 choose attack 0 and 1 or 2
                    // choose attack 1, each half the time.
                    if (Random.Range(1, 5) > 2) {
                        attack[0] = true;
                    }else {
                        attack[1] = true;
                    }
                }else {
                    attack[1] = false;
                    attack[0] = false;
                    gotRandom = false;
                }
            }
        }
         else {
            if (!gotRandom) {
                storeRandom = ReturnRandom();
                gotRandom = true;
                horizontalEnemy = 0;

                // In range it stands still and attacks only on rolls above 90; otherwise it backs
                // off when closer than 3 units and rerolls on the next step. Example: a roll of 70
                // at distance 2.5 sets horizontalEnemy to -0.8.
                if (storeRandom > 90 && !isEndBume)
                {
                    attackDelta = 0;
                    if (Random.Range(1, 5) > 2)
                    {
                        attack[0] = true;
                    }
                    else
                    {
                        attack[1] = true;
                    }
                }
                else {
                    if (distance < 3)
                    {
                        horizontalEnemy = -0.8f;
                    }
                    attack[1] = false;
                    attack[0] = false;
                    gotRandom = false;
                }
            }
        }
    }

    /// <summary>
    /// After attackRate seconds an attack flag resets and gotRandom is cleared, letting
    /// CheckDistance roll again.
    /// </summary>
    void InputAttack()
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
    }

    public void Die() {
        Util.score += 3000;
        BoxChanBoss.SetActive(false);
        StartCoroutine(HideBoss());
    }

    /// <summary>
    /// Stops the logic, makes the collider a trigger and flings the body away from the player: up
    /// at 7, then down at moveForceY after 0.15 s.
    /// </summary>
    IEnumerator HideBoss()
    {
        attack[0] = false;
        attack[1] = false;
        isDie = true;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

        if (transform.position.x > player.transform.position.x){
            moveForceX = 2f;
        }else{
            moveForceX = -2f;
        }

        moveForceY += Time.deltaTime;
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


    IEnumerator HideBum() {
        yield return new WaitForSeconds(0.15f);
        player.GetComponent<PlayerNew>().showBum(false);
    }

    int scaleRang = 1;
    /// <summary>
    /// Points the bume prefab's RangScript toward the player before cloning it, so the copy starts
    /// with that direction, and spawns it 0.5 units to that side and 0.4 up; EndBume then blocks
    /// attack rolls for 2 s.
    /// </summary>
    void PhiBumeRang() {
        if (player.transform.position.x > gameObject.transform.position.x)
        {
            bume.GetComponent<RangScript>().localScale = 1;
        }
        else {
            bume.GetComponent<RangScript>().localScale = -1;
        }
        scaleRang = bume.GetComponent<RangScript>().localScale;
        Vector3 vec = new Vector3(0.5f * scaleRang, 0.4f, 0);
        Instantiate(bume, gameObject.transform.position + vec, Quaternion.identity);
        StartCoroutine(EndBume());
    }

    /// <summary>
    /// Same as PhiBumeRang, but spawns the copy 0.4 below the centre.
    /// </summary>
    void PhiBumeRang2()
    {
        if (player.transform.position.x > gameObject.transform.position.x)
        {
            bume.GetComponent<RangScript>().localScale = 1;
        }
        else
        {
            bume.GetComponent<RangScript>().localScale = -1;
        }
        scaleRang = bume.GetComponent<RangScript>().localScale;
        Vector3 vec = new Vector3(0.5f * scaleRang, -0.4f, 0);

        Instantiate(bume, gameObject.transform.position + vec, Quaternion.identity);
        StartCoroutine(EndBume());
    }

    bool isEndBume;
    IEnumerator EndBume() {
        isEndBume = true;
        yield return new WaitForSeconds(2f);
        isEndBume = false;
    }

    public void MoveWithHorizontal()
    {
        // When horizontalEnemy is 0, the velocity is left as it is instead of being set to zero.
        if (Mathf.Abs(horizontalEnemy) == 0)
        {
            Walk = false;
        }
        else
        {
            Walk = true;
        }
        if (Walk)
        {
            // Example: a scale of 1.3 with horizontalEnemy at -0.8 gives 1.3 × 2 × -0.8 = -2.08,
            // backing away at 2.08 units per second.
            rigd2.velocity = new Vector2(transform.localScale.x, 0) * 2f * horizontalEnemy;
        }

        if (transform.position.x > player.transform.position.x)
        {
            transform.localScale = new Vector3(-1.3f, 1.3f, 1);
        }
        else {
            transform.localScale = new Vector3(1.3f, 1.3f, 1);
        }




    }

    float ReturnRandom()
    {
        return Random.Range(0, 101);
    }
}
