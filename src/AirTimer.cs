using UnityEngine;

/// <summary>
/// The hero's air. Enemies and projectiles subtract from air, and it also falls by 1 a second.
/// When it runs out the hero dies once and GamePlayController takes a life.
/// </summary>
public class AirTimer : MonoBehaviour {
	public float air = 100;

	PlayerNew player;
	bool isOut;

	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerNew>();
	}

	void Update () {
		air -= Time.deltaTime;
		// A hero already destroyed (Enemy3Script) has had its life taken.
		if (air <= 0 && !isOut && player != null) {
			isOut = true;
			player.Die();
			GetComponent<GamePlayController>().PlayerDie();
		}
	}
}
