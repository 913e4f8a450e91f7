/*
 * Patrols like a walking enemy while hopping on a timer, and on Die leaves a noObject instance
 * behind. FixedUpdate sets speed from the x scale and flips at ledges found by the GroundNew line
 * cast, while the Attack coroutine runs alongside and restarts itself each cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyChildren : MonoBehaviour
{
    [SerializeField]
    private Transform startPos;

    [SerializeField]
    private Transform endPos;

    private Rigidbody2D enemyBody;
    private Animator anim;

    public float speed = 1;
    public GameObject noObject;
    private bool collision;

    void Awake()
    {
        enemyBody = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
    }

    void Start()
    {
        StartCoroutine(Attack());
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        Move();
        ChangeDirection();
    }

    private void ChangeDirection()
    {
        collision = Physics2D.Linecast(startPos.position, endPos.position,
            1 << LayerMask.NameToLayer("GroundNew"));
        Debug.DrawLine(startPos.position, endPos.position, Color.green);
        if (!collision)
        {
            Vector3 scale = transform.localScale;

            // Toggles only between 1 and -1; any other scale becomes -1.
            if (scale.x == -1f)
                scale.x = 1f;
            else
                scale.x = -1f;
            transform.localScale = scale;
        }
    }

    private void Move()
    {
        enemyBody.velocity = new Vector2(transform.localScale.x, 0) * speed;
    }

    /// <summary>
    /// Spawns noObject where the enemy stands and destroys the enemy 0.2 s later.
    /// </summary>
    public void Die(){
        Instantiate(noObject, transform.position, Quaternion.identity);
        StartCoroutine(Des());
    }

    IEnumerator Des() {
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }

    float forceY = 700;

    IEnumerator Attack()
    {
        // Waits 1 or 2 whole seconds, since the int bound 3 is exclusive, then pushes up with a
        // force from 500 to 700 while Attack1 plays.
        yield return new WaitForSeconds(Random.Range(1, 3));

        forceY = Random.Range(500f, 700f);
        enemyBody.AddForce(new Vector2(0, forceY));
        anim.SetBool("Attack1", true);
        yield return new WaitForSeconds(0.7f);
        // StartCoroutine runs the new cycle up to its first wait before returning, so Attack1 is
        // cleared here and stays off until that cycle's jump.
        StartCoroutine(Attack());
        anim.SetBool("Attack1", false);
    }

    private void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.tag == "Player")
        {
        }
    }
}
