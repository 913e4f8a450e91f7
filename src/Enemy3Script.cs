/*
 * Makes an enemy leap upward at random intervals and kill the player on contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy3Script : MonoBehaviour
{
    private Rigidbody2D enemyBody;
    private Animator anim;

    float forceY = 300;

    void Awake()
    {
        enemyBody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        StartCoroutine(Attack());
    }

    void Update()
    {
    }

    /// <summary>
    /// Waits 2 to 6 whole seconds (the int bound 7 is exclusive), pushes up with a force from 250
    /// to 500, sets Attack, waits 0.7 s and starts a fresh cycle.
    /// </summary>
    IEnumerator Attack() {
        yield return new WaitForSeconds(Random.Range(2, 7));

        forceY = Random.Range(250f, 500f);
        enemyBody.AddForce(new Vector2(0, forceY));
        anim.SetBool("Attack", true);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(Attack());
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player") {
            // Calls PlayerDie before destroying the player object; touching Ground ends the Attack
            // animation.
            GameObject.Find("GamePlayController").GetComponent<GamePlayController>().PlayerDie();

            Destroy(col.gameObject);
        }
        if (col.tag == "Ground") {
            anim.SetBool("Attack", false);
        }
    }
}
