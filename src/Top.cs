/*
 * When the player enters its trigger, turns the player's own CircleCollider2D and those of the
 * player's children at indexes 3 and 4 into triggers; leaving only logs, and nothing here turns
 * them back.
 */
using UnityEngine;

public class Top : MonoBehaviour {
    GameObject cir1Player;
    GameObject cir2Player;
	// Use this for initialization
	void Start () {
        GameObject player = GameObject.Find("Player");
        // Requires the Player object to have at least five children, the fourth and fifth carrying
        // a CircleCollider2D.
        cir1Player = player.transform.GetChild(3).gameObject;
        cir2Player = player.transform.GetChild(4).gameObject;

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Player")
        {
            Debug.Log("CHAM TOP");
            target.gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
            cir1Player.GetComponent<CircleCollider2D>().isTrigger = true;
            cir2Player.GetComponent<CircleCollider2D>().isTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D target)
    {
        if (target.tag == "Player")
        {
            Debug.Log("Thoat TOP");
        }
    }
}
