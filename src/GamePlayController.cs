using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Level flow on the object named "GamePlayController": the level info, a lost life and the level
/// clear.
/// </summary>
public class GamePlayController : MonoBehaviour {
	public int LevelCurrent = 1;
	public GameObject pannelInfo;
	public Text txtInfo;

	PlayerNew player;
	AuBg auBg;
	bool isClear;

	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerNew>();
		auBg = FindObjectOfType<AuBg>();
	}

	void Update () {
		// The FlashEnd trigger sets isEndGame on levels 1 to 4. Level 5 ends at the Princess,
		// which loads FinishGame itself.
		if (!isClear && player != null && player.isEndGame && LevelCurrent < 5) {
			isClear = true;
			StartCoroutine(NextLevel());
		}
	}

	/// <summary>
	/// Shows "Level N" for 2 seconds, then starts the level theme.
	/// </summary>
	public void ShowInfo() {
		txtInfo.text = "Level " + LevelCurrent;
		pannelInfo.SetActive(true);
		StartCoroutine(HideInfo());
	}

	IEnumerator HideInfo() {
		yield return new WaitForSeconds(2);
		pannelInfo.SetActive(false);
		auBg.OnSoundFloorTheme();
	}

	/// <summary>
	/// Takes one life and saves it. The level restarts while a life is left, and the game goes back
	/// to the menu when none is.
	/// </summary>
	public void PlayerDie() {
		Util.heath--;
		PlayerPrefs.SetInt("savedHeath", Util.heath);
		if (Util.heath > 0) {
			StartCoroutine(LoadAfter("Level" + LevelCurrent));
		} else {
			auBg.OnSoundFloorGameOver();
			StartCoroutine(LoadAfter("MainMenu"));
		}
	}

	IEnumerator LoadAfter(string scene) {
		yield return new WaitForSeconds(3);
		Application.LoadLevel(scene);
	}

	IEnumerator NextLevel() {
		yield return new WaitForSeconds(3);
		Util.level = LevelCurrent + 1;
		PlayerPrefs.SetInt("savedLevel", Util.level);
		Application.LoadLevel("Level" + Util.level);
	}
}
