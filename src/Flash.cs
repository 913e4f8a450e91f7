/*
 * Hides every assigned boss object on wake and reads the current level from GamePlayController.
 * When the player leaves the trigger of an object tagged FlashBoss, it activates the boss for that
 * level and sets showBoss on the camera's CameraFollow. An object tagged Flash2 only logs.
 */
using UnityEngine;

public class Flash : MonoBehaviour {
    public GameObject Boss;
    public GameObject Bumerang;
    public GameObject Boss3;
    public GameObject Boss4;
    public GameObject Boss5;
	GameObject Camera;
	int currenLevel;
	bool isFirst;
	void Awake()
    {
        // The null checks let a scene leave unused boss slots empty.
        if (Boss != null)
        {
            Boss.SetActive(false);
        }
        if (Bumerang != null)
        {
            Bumerang.SetActive(false);
        }

        if (Boss3 != null)
        {
            Boss3.SetActive(false);
        }
        if (Boss4  != null)
        {
            Boss4.SetActive(false);
        }
        if (Boss5 != null)
        {
            Boss5.SetActive(false);
        }
		Camera = GameObject.Find("Main Camera");
		// Reads LevelCurrent once, so GamePlayController must exist with its level set when this
		// Awake runs.
		currenLevel = GameObject.Find("GamePlayController").GetComponent<GamePlayController>().LevelCurrent;
		Debug.Log("LEVEL IN FLAHS" + currenLevel);
    }
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D (Collision2D target)
	{
		if (target.gameObject.tag == "Player") {

		}
	}

	public void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Player") {
			
		}
	}

	void OnTriggerExit2D (Collider2D col)
	{
	    if (col.tag == "Player") {
	        if (gameObject.tag == "FlashBoss")
	        {
				Debug.Log("LEVEL IN FlashBoss" + currenLevel);
				// Levels 1 to 5 each activate their own object, which must be assigned for that
				// level; any other level activates nothing but still sets showBoss.
				switch (currenLevel)
	            {
	                case 1:
	                    Boss.SetActive(true);
	                    break;
	                case 2:
	                    Bumerang.SetActive(true);
					break;
				case 3:
					Boss3.SetActive(true);
					break;
				case 4:
					Boss4.SetActive(true);
					break;
				case 5:
					Boss5.SetActive(true);
					break;
            }
	            Camera.GetComponent<CameraFollow>().showBoss = true;
	        }else if (gameObject.tag == "Flash2")
	        {
				Debug.Log("RUN FLASH 2");
	            switch (currenLevel)
	            {
	                case 1:
	                    break;
	                case 2:
	                    Debug.Log("SWICHT 2");
					break;
			}
		}
		}
	}
}
