using UnityEngine;

public class Ege1Script : MonoBehaviour {

	/// <summary>
	/// Shows the whole pooled object, its root included, at pos.
	/// </summary>
	public void ResetStatusEnemy(Vector3 pos)
	{
		transform.root.gameObject.SetActive(true);
		gameObject.SetActive(true);
		transform.root.position = pos;
	}
}
