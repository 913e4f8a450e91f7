using UnityEngine;

public class NoScript : MonoBehaviour {
	float deltaTime = 0;
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		deltaTime += Time.deltaTime;
		if (deltaTime > 1)
		{
			// Removes this object about one second after its first Update.
			Destroy(gameObject);
		}
	}
}
