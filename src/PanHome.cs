/*
 * Drives a home screen that shows the stored best scores of two game modes at one difficulty and
 * opens either mode's scene. Start reads the tutorial flag and six score keys from PlayerPrefs,
 * writing 0 for any key that is missing, then restores the saved difficulty. The difficulty button
 * cycles an index that chgDifficulty writes back to PlayerPrefs. setScores reads it from there, so
 * chgDifficulty must run first for the labels to match the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanHome : MonoBehaviour {
	public Text RHighScore, LHighScore;
    public Text title;
    public Text bestScore;
    public GameObject btn_difficulty;

    /// <summary>
    /// Best scores per mode; the last letter picks easy, medium or hard, matching the PlayerPrefs
    /// keys of the same names.
    /// </summary>
    int rhe, rhm, rhh;
    int lhe, lhm, lhh;
    int isTutorial;
    int difficultyIdx;

	void Start () {
        if (PlayerPrefs.HasKey("tutorial")) {
            isTutorial = PlayerPrefs.GetInt("tutorial");
        } else {
            PlayerPrefs.SetInt("tutorial", 0);
            isTutorial = PlayerPrefs.GetInt("tutorial");
        }
        // Restores normal speed on this screen, since Time.timeScale carries over between scene
        // loads.
        Time.timeScale = 1f;
        if (PlayerPrefs.HasKey("rhe")) {
            rhe = PlayerPrefs.GetInt("rhe");
        } else {
            PlayerPrefs.SetInt("rhe", 0);
            rhe = PlayerPrefs.GetInt("rhe");
        }
        if (PlayerPrefs.HasKey("rhm")) {
            rhm = PlayerPrefs.GetInt("rhm");
        } else {
            PlayerPrefs.SetInt("rhm", 0);
            rhm = PlayerPrefs.GetInt("rhm");
        }
        if (PlayerPrefs.HasKey("rhh")) {
            rhh = PlayerPrefs.GetInt("rhh");
        } else {
            PlayerPrefs.SetInt("rhh", 0);
            rhh = PlayerPrefs.GetInt("rhh");
        }

        if (PlayerPrefs.HasKey("lhe")) {
            lhe = PlayerPrefs.GetInt("lhe");
        } else {
            PlayerPrefs.SetInt("lhe", 0);
            lhe = PlayerPrefs.GetInt("lhe");
        }
        if (PlayerPrefs.HasKey("lhm")) {
            lhm = PlayerPrefs.GetInt("lhm");
        } else {
            PlayerPrefs.SetInt("lhm", 0);
            lhm = PlayerPrefs.GetInt("lhm");
        }
        if (PlayerPrefs.HasKey("lhh")) {
            lhh = PlayerPrefs.GetInt("lhh");
        } else {
            PlayerPrefs.SetInt("lhh", 0);
            lhh = PlayerPrefs.GetInt("lhh");
        }

        // GetInt returns 0 for an absent key, so a first launch starts on easy.
        difficultyIdx = PlayerPrefs.GetInt("difficulty");

        chgDifficulty();
        setScores();
	}

    /// <summary>
    /// Reads the difficulty from PlayerPrefs, not from difficultyIdx; a stored value outside 0–2
    /// leaves both labels unchanged.
    /// </summary>
    public void setScores() {
        switch (PlayerPrefs.GetInt("difficulty")) {
            case 0:
                RHighScore.text = "Random\nEasy : " + rhe.ToString();
                LHighScore.text = "Linear\nEasy : " + lhe.ToString();
                break;
            case 1:
                RHighScore.text = "Random\nMEDIUM : " + rhm.ToString();
                LHighScore.text = "Linear\nMEDIUM : " + lhm.ToString();
                break;
            case 2:
                RHighScore.text = "Random\nHARD : " + rhh.ToString();
                LHighScore.text = "Linear\nHARD : " + lhh.ToString();
                break;
        }
    }

    public void onDifficulty() {
        playTap();
        // The index can reach 3 here; the default case of chgDifficulty wraps it to 0, so taps
        // cycle easy, medium, hard, easy.
        difficultyIdx++;
        chgDifficulty();
        setScores();
    }

    void chgDifficulty() {
        switch (difficultyIdx) {
            case 0:
                btn_difficulty.transform.GetChild(0).GetComponent<Text>().text = "EASY";
                PlayerPrefs.SetInt("difficulty", 0);
                break;
            case 1:
                btn_difficulty.transform.GetChild(0).GetComponent<Text>().text = "MEDIUM";
                PlayerPrefs.SetInt("difficulty", 1);
                break;
            case 2:
                btn_difficulty.transform.GetChild(0).GetComponent<Text>().text = "HARD";
                PlayerPrefs.SetInt("difficulty", 2);
                break;
            // Any out-of-range index, such as 3 after a tap on hard or a bad stored value, is set
            // to 0, and the switch runs once more to apply easy.
            default:
                difficultyIdx = 0;
                chgDifficulty();
                break;
        }

    }

    public void onRandom() {
        playTap();
        // Records the chosen scene name under "sc" before loading it.
        PlayerPrefs.SetString("sc", "Trap_Game");
        SceneManager.LoadScene("Trap_Game");
    }

    public void onLinear() {
        playTap();
        PlayerPrefs.SetString("sc", "Linear");
        SceneManager.LoadScene("Linear");
    }

    /// <summary>
    /// Plays the first AudioSource on this object only when the stored "sound" setting is 1.
    /// </summary>
    void playTap() {
        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponents<AudioSource>()[0].Play();
        }
    }
}
