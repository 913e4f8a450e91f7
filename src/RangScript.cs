/*
 * Moves a spinning projectile along local x for two seconds and then back, and damages the player
 * on contact.
 */
using UnityEngine;

public class RangScript : MonoBehaviour {
	float flyTimer;
	float rotationz;
	public int localScale = 1;
	// Use this for initialization
	void Awake()
	{
		// Applies localScale as the x scale, so a value set before cloning mirrors the sprite.
		gameObject.transform.localScale = new Vector3(localScale, 1, 1);
	}
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	void FixedUpdate()
	{
		CirCleBume();
	}
	private void CirCleBume() {
		flyTimer += Time.deltaTime;
		// Travels 3 units per second in the localScale direction; after 2 s, about 6 units out, it
		// returns the same way, spinning 300 degrees per second throughout.
		if (flyTimer < 2)
		{
			transform.localPosition = new Vector3(transform.localPosition.x + 3 * localScale * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
		}
		else {
			transform.localPosition = new Vector3(transform.localPosition.x - 3 * localScale * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
		}

		transform.localRotation = Quaternion.Euler(0, 0, 300 * flyTimer);
	}
	public void OnTriggerEnter2D(Collider2D col)
	{
		// The root check ignores colliders in the projectile's own hierarchy; a player hit costs
		// 30 air, and the effect flag depends on whether the projectile is above y = -1.
		if (col.transform.root != transform.root && col.tag == "Player")
		{
                GameObject.Find("GamePlayController").GetComponent<AirTimer>().air -= 30;

                if (gameObject.transform.position.y > -1f)
                {
                    col.GetComponentInParent<PlayerNew>().showBumMe(true);
                }
                else
                {
                    col.GetComponentInParent<PlayerNew>().showBumMe(false);
                }

                Destroy(gameObject);
		}else if (col.tag == "BumeRang")
        {
            Destroy(gameObject);
        }
	}
}
