/*
 * Runs the main menu. Awake seeds and loads the saved sound, music, level and health into Util,
 * and Start requests a banner and shows it two seconds later. Button callbacks load scenes, toggle
 * settings and open or close panels. The sound and music toggles change only Util and the labels
 * until SaveSetting writes them to PlayerPrefs and stops or resumes the button and background
 * audio to match.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public GameObject pannelSetting = null;
    public GameObject pannelMoreGame = null;
    public Text txtSound = null;
    public Text txtMusic = null;
    public GameObject obBg;
    public GameObject obButton;

    AuBg auBg;
    AuButton auButton;
    // Use this for initialization
    void Awake()
    {
        // A result of 2 appears only as the default for a missing key, so this detects a first run
        // and saves sound as on; the read below then returns that saved value.
        if (PlayerPrefs.GetInt("savedSound", 2) == 2)
        {
            Util.sound = 1;
            PlayerPrefs.SetInt("savedSound", 1);
        }
        if (PlayerPrefs.GetInt("savedMusic", 2) == 2)
        {
            Util.music = 1;
            PlayerPrefs.SetInt("savedMusic", 1);
        }
        Util.sound = PlayerPrefs.GetInt("savedSound", 1);
        Util.music = PlayerPrefs.GetInt("savedMusic", 1);

        // obBg and obButton must be assigned and carry AuBg and AuButton, or SaveSetting fails.
        auBg = obBg.GetComponent<AuBg>();
        auButton = obButton.GetComponent<AuButton>();

        // A missing key returns 0 here, so a first run starts at level 1 with 3 health; a stored 0
        // is reset the same way.
        if (PlayerPrefs.GetInt("savedLevel", 0) == 0)
        {
            PlayerPrefs.SetInt("savedLevel", 1);
        }
        if (PlayerPrefs.GetInt("savedHeath", 0) == 0)
        {
            PlayerPrefs.SetInt("savedHeath", 3);
        }
        Util.level = PlayerPrefs.GetInt("savedLevel", 1);
        Util.heath = PlayerPrefs.GetInt("savedHeath", 3);


    }

    void Start()
    {
        SocialManager.Instance.RequestBanner();
        StartCoroutine(Wait2s());

    }

    IEnumerator Wait2s() {
        yield return new WaitForSeconds(2);
        SocialManager.Instance.ShowBanner();
    }

    /// <summary>
    /// Callback function when the "Level Select" button is clicked.
    /// </summary>
    public void LevelSelect()
    {
    }
    public void BackToMenuButton()
    {
       Application.LoadLevel("MainMenu");
    }
    /// <summary>
    /// Callback function when the "Play" button is clicked.
    /// </summary>
    public void PlayGame()
    {
        // The scene name is built from the saved level, so Util.level 3 loads Level3; the banner
        // is hidden after the load call is issued.
        Application.LoadLevel("Level" + Util.level);
        SocialManager.Instance.HideBanner();
      
    }

    public void QuitGame(){
        Application.Quit();
    }

    public void SetSound()
    {
        // Any value other than 1 counts as off, so each toggle always leaves Util at 0 or 1.
        if (Util.sound == 1)
        {
            txtSound.text = "Off";
            Util.sound = 0;
        }
        else
        {
            txtSound.text = "On";
            Util.sound = 1;
        }

    }
    public void SetMusic()
    {
        if (Util.music == 1)
        {
            txtMusic.text = "Off";
            Util.music = 0;
        }
        else
        {
            txtMusic.text = "On";
            Util.music = 1;
        }
    }

    public void ClickSetting()
    {
        pannelSetting.SetActive(true);
		// The labels are set from Util each time the panel opens, so they match the values loaded
		// in Awake or changed by earlier toggles.
		if (Util.music == 0) {
			txtMusic.text = "Off";
		} else {
			txtMusic.text = "On";
		}
		if (Util.sound == 0) {
			txtSound.text = "Off";
		} else {
			txtSound.text = "On";
		}
    }
    public void ClickMoreGame() {
        pannelMoreGame.SetActive(true);
    }
    public void ClickCloseMoreGame()
    {
        pannelMoreGame.SetActive(false);
    }

    public void SaveSetting()
    {
        pannelSetting.SetActive(false);
        PlayerPrefs.SetInt("savedMusic", Util.music);
        PlayerPrefs.SetInt("savedSound", Util.sound);
        // AuButton.OnSound replays whatever clip its source last had without checking Util, so
        // turning sound on here plays that clip once more.
        if (Util.sound == 0)
        {
            auButton.OffSound();
        }
        else
        {
            auButton.OnSound();
        }
        if (Util.music == 0)
        {
            auBg.OffSound();
        }
        else
        {
            auBg.OnSound();
        }

    }
}
