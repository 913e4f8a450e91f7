/*
 * Moves a thrown bomb along an out-and-back path and applies its hit to the player. Awake mirrors
 * the object using localScale, which the thrower sets before cloning. Each FixedUpdate advances
 * the path and copies isDie and isChange into the Animator.
 */
using UnityEngine;

public class BomBoss : MonoBehaviour {
    private Animator anim;
    private bool isDie;
    private bool isChange;
    private float flyTimer;
    private float rotationz;
    /// <summary>
    /// Travel direction sign, 1 or -1; it multiplies both the mirroring and the horizontal speed.
    /// </summary>
    public int localScale = 1;
    private void Awake() {
        gameObject.transform.localScale = new Vector3(localScale, 1, 1);
        anim = gameObject.GetComponentInChildren<Animator>();
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
    }
    private void FixedUpdate() {
        CirCleBume();
        UpdateAnimator();
    }
    private void CirCleBume()
    {
        // flyTimer keeps growing after isDie; only the motion stops. Example with localScale -1:
        // for the first 2 seconds x falls 3 units per second (6 in total), then the sprite flips
        // and x rises at the same speed.
        flyTimer = flyTimer + Time.deltaTime;
        if (!isDie)
        {
            if (flyTimer<2)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 3 * localScale * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                isChange = true;
                gameObject.transform.localScale = new Vector3(-localScale, 1, 1);
                transform.localPosition = new Vector3(transform.localPosition.x - 3 * localScale * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
            }
        }
       

    }

    private void UpdateAnimator()
    {
        anim.SetBool("No",isDie);
        anim.SetBool("Change", isChange);
    }
    private void HideBom()
    {
        Destroy(gameObject);
    }
   
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            // The GamePlayController object is found by name twice; the hit takes 30 from its
            // AirTimer air value.
            GameObject.Find("GamePlayController").GetComponent<AirTimer>().air = GameObject.Find("GamePlayController").GetComponent<AirTimer>().air - 30;
            // Whether the bomb is above y = -1 picks which showBumMe variant the player shows.
            if (gameObject.transform.position.y>-1)
            {
                col.GetComponentInParent<PlayerNew>().showBumMe(true);

            }
            else
            {
                col.GetComponentInParent<PlayerNew>().showBumMe(false);

            }
            // Stops the flight and sets the No animator bool on the next step.
            isDie = true;
        }else if(col.tag == "Boss4")
        {
            Destroy(gameObject);
        }
    }
}
