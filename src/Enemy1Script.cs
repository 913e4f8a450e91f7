/*
 * Patrols an enemy back and forth: each physics step sets its horizontal speed from the sign of
 * its x scale, and flips that scale when a line cast from startPos to endPos finds no GroundNew
 * collider.
 */
using UnityEngine;

public class Enemy1Script : MonoBehaviour
{
    [SerializeField]
    private Transform startPos;

    [SerializeField]
    private Transform endPos;

    private Rigidbody2D enemyBody;

    public float speed = 1;

    private bool collision;

    void Awake()
    {
        enemyBody = GetComponent<Rigidbody2D>();

    }

    void Start()
    {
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
        // The mask is 1 shifted by the GroundNew layer index, so only that layer counts.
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

    private void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.tag == "Player")
        {
        }
    }
}
