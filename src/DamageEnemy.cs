/*
 * Takes air from the player when this hitbox's trigger meets a Player-tagged solid collider
 * outside its own hierarchy; boss hitboxes also call showBumMe(true) on the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageEnemy : MonoBehaviour {

    public bool isBoss;

    AirTimer airTimer;
    float dame = 5;

    void Awake() {
        airTimer = GameObject.Find("GamePlayController").GetComponent<AirTimer>();
    }

    public void OnTriggerEnter2D(Collider2D col) {
        // Comparing roots skips colliders in the same hierarchy, so a hitbox never hits its own
        // character.
        if (col.transform.root != transform.root)
        {
            if (col.tag == "Player")
            {
                if (!col.isTrigger)
                {
                    if (isBoss)
                    {
                        col.GetComponentInParent<PlayerNew>().showBumMe(true);
                        airTimer.air -= dame;
                    }
                    else {
                        airTimer.air -= dame;
                    }
                }
            
            }
        }

    }

    /// <summary>
    /// Sets the collider's body to gravity scale 5 and destroys its object 0.1 s later.
    /// </summary>
    IEnumerator ClearEnemy(Collider2D col) {
        col.GetComponent<Rigidbody2D>().gravityScale = 5;
        yield return new WaitForSeconds(0.1f);
        Destroy(col.gameObject);
    }
}
