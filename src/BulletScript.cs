/*
 * Hides the projectile when it touches the ground or a Player-tagged collider, taking 10 air from
 * GamePlayController on a player hit.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Player")
        {
            GameObject.Find("GamePlayController").GetComponent<AirTimer>().air -= 10;
            gameObject.SetActive(false);
        }
        if (target.tag == "Ground")
        {
            gameObject.SetActive(false);
        }
    }
}
