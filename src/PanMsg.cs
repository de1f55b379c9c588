/*
 * Animates a confirmation dialog with one child panel per prompt; isActive picks the child shown:
 * 0 for reset, 1 for quit, -1 for none. Each LateUpdate eases the active child toward the centre
 * and the others down to posD. It also fades the backdrop image toward half or zero alpha, and
 * switches the dialog off once the backdrop has faded with nothing active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanMsg : MonoBehaviour {
	public Transform pan_msg;
    /// <summary>
    /// -1 means no panel; any other value is a child index of pan_msg.
    /// </summary>
    public int isActive = -1;

    public float speed;

    Color cA, cD;
    Vector3 posD = new Vector3(0, -640f, 0);

	void Start () {
        pan_msg.gameObject.SetActive(false);
        cA = cD = Color.white;
        cA.a = 0.5f;
        cD.a = 0f;
	}

    void LateUpdate() {
        for (int i = 0; i < pan_msg.childCount; i++) {
            if (isActive == i) {
                // Lerp by deltaTime*speed eases each frame; Lerp clamps its factor at 1, so a
                // factor above 1 makes the panel snap into place.
                pan_msg.GetChild(i).localPosition = Vector3.Lerp(pan_msg.GetChild(i).localPosition, Vector3.zero, Time.deltaTime * speed);
            } else {
                pan_msg.GetChild(i).localPosition = Vector3.Lerp(pan_msg.GetChild(i).localPosition, posD, Time.deltaTime * speed);
            }
        }

        // This check uses the colour from before this frame's fade step.
        if (pan_msg.GetComponent<Image>().color.a <= 0.001f && isActive == -1) {
            pan_msg.gameObject.SetActive(false);
        }

        if (isActive == -1) {
            // Fades out at twice the fade-in rate.
            pan_msg.GetComponent<Image>().color = Color.Lerp(pan_msg.GetComponent<Image>().color, cD, Time.deltaTime * speed * 2);
        } else {
            pan_msg.GetComponent<Image>().color = Color.Lerp(pan_msg.GetComponent<Image>().color, cA, Time.deltaTime * speed);
        }
    }

    #region BTN

    public void onReset() {
        playTap();
        isActive = 0;
        pan_msg.gameObject.SetActive(true);
    }

    public void onResetYes() {
        playTap();
        isActive = -1;

        // Clears every saved key, scores and settings alike; reloading MainMenu then builds that
        // scene from the empty preferences.
        PlayerPrefs.DeleteAll();

        SceneManager.LoadScene("MainMenu");
    }

    public void onResetNo() {
        playTap();
        isActive = -1;
    }

    public void onQuit() {
        isActive = 1;
        pan_msg.gameObject.SetActive(true);
    }

    public void onQuitYes() {
        Application.Quit();
        isActive = -1;
    }

    public void onQuitNo() {
        isActive = -1;
    }

    #endregion

    void playTap() {
        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponents<AudioSource>()[0].Play();
        }
    }
}
