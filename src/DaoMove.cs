/*
 * Moves a thrown blade sideways at 10 units per second. When it touches a Player-tagged collider
 * from another hierarchy, it takes 15 air, calls showBumMe with true above y = -1 and false below,
 * and destroys itself.
 */
using UnityEngine;

public class DaoMove : MonoBehaviour {

    public int localScale = 1;

    AirTimer airTimer;

    void Awake()
    {
        // localScale needs to be 1 or -1 by Awake; it flips the sprite here and picks the
        // direction in Update, where any value other than 1 moves left.
        gameObject.transform.localScale = new Vector3(localScale, 1, 1);
        airTimer = GameObject.Find("GamePlayController").GetComponent<AirTimer>();
    }

    void Start()
    {
    }

    void Update()
    {
        if (localScale == 1)
        {
            transform.Translate(Vector3.right * localScale * 10 * Time.deltaTime);
        }
        else {
            transform.Translate(Vector3.left * 10 * Time.deltaTime);
        }
    }

    public void OnTriggerEnter2D(Collider2D col) {
        if (col.transform.root != transform.root)
        {
            if (col.tag == "Player")
            {
                airTimer.air -= 15;
                if (gameObject.transform.position.y > -1)
                {
                    col.GetComponentInParent<PlayerNew>().showBumMe(true);
                }
                else
                {
                    col.GetComponentInParent<PlayerNew>().showBumMe(false);
                }
                Destroy(gameObject);
            }
        }
    }
}
