/*
 * Spawns the bullet prefab at its own position after a random 2 to 6 seconds, repeating by
 * starting a fresh coroutine each time, and drains 15 air from AirTimer when the player enters its
 * trigger.
 */
using System.Collections;
using UnityEngine;

public class ShooterScript : MonoBehaviour {
	[SerializeField]
	private GameObject bullet;
	// Use this for initialization
	void Start () {
		StartCoroutine(Attack());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator Attack() {
		yield return new WaitForSeconds(Random.Range(2, 7));
		Instantiate(bullet, transform.position, Quaternion.identity);
		StartCoroutine(Attack());
	}

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Player")
        {
            Debug.Log("========TOI BỊ TRU MAU BOI SHOOT");
            GameObject.Find("GamePlayController").GetComponent<AirTimer>().air -= 15;
        }
    }
}
