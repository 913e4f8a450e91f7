/*
 * Caches the root's PlayerNew on start; ThrowProjectTitle is empty.
 */
using UnityEngine;

public class EventHolder : MonoBehaviour {

	PlayerNew pl;

	void Start () {
		pl = transform.root.GetComponent<PlayerNew> ();
	}


	public void ThrowProjectTitle()
	{
		
	}
}
