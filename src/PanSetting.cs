/*
 * Runs a settings panel that slides in and out horizontally and holds sound, music and control
 * choices saved in PlayerPrefs. Awake loads each choice and writes a default when it is missing:
 * sound on, music on, control 2. It applies each choice through its setter, which updates icons
 * and saves the value; the music setter also starts or pauses the theme. Audio uses two
 * AudioSources on this object: index 0 for taps and index 1 for the theme.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanSetting : MonoBehaviour {
	public Transform pan;
    public bool isPanShowing;
    public float speed;
    /// <summary>
    /// The panel is shown at -panPosD and hidden at +panPosD, 360 units either side of its parent's
    /// origin.
    /// </summary>
    Vector3 panPosD = new Vector3(360f, 0f, 0f);

    public GameObject music, sound;
    public GameObject noMusic, noSound;
    public GameObject[] controls;

    bool isMusic, isSound;
    int control;

    void Awake() {
        if (PlayerPrefs.HasKey("sound")) {
            isSound = PlayerPrefs.GetInt("sound") == 1 ? true : false;
        } else {
            PlayerPrefs.SetInt("sound", 1);
            isSound = PlayerPrefs.GetInt("sound") == 1 ? true : false;

        }
        // Each setter calls playTap, so applying the settings here plays the tap whenever sound is
        // on.
        setSound(isSound);

        if (PlayerPrefs.HasKey("music")) {
            isMusic = PlayerPrefs.GetInt("music") == 1 ? true : false;
        } else {
            PlayerPrefs.SetInt("music", 1);
            isMusic = PlayerPrefs.GetInt("music") == 1 ? true : false;

        }
        setMusic(isMusic);

        if (PlayerPrefs.HasKey("control")) {
            control = PlayerPrefs.GetInt("control");
        } else {
            PlayerPrefs.SetInt("control", 2);
            control = PlayerPrefs.GetInt("control");
        }
        setControl(control);

    }

    void LateUpdate() {
        if (isPanShowing) {
            pan.localPosition = Vector3.Lerp(pan.localPosition, -panPosD, Time.deltaTime * speed);
        } else {
            pan.localPosition = Vector3.Lerp(pan.localPosition, panPosD, Time.deltaTime * speed);
        }
    }

    public void setSound(bool b) {
        // The tap plays before the new value is saved, so it follows the old setting: turning
        // sound on from off is silent, while turning it off plays one last tap.
        playTap();

        if (b) {
            noSound.SetActive(false);
            sound.SetActive(true);
        } else {
            noSound.SetActive(true);
            sound.SetActive(false);
        }
        PlayerPrefs.SetInt("sound", b ? 1 : 0);
    }

    public void setMusic(bool b) {
        playTap();

        if (b) {
            noMusic.SetActive(false);
            music.SetActive(true);
        } else {
            noMusic.SetActive(true);
            music.SetActive(false);
        }
        PlayerPrefs.SetInt("music", b ? 1 : 0);
        // playTheme rereads the value stored just above.
        playTheme();
    }

    /// <summary>
    /// Control values are 1-based: i highlights controls[i-1] at alpha 0.5 and dims the rest to
    /// 0.15, so the default 2 highlights the second entry and 0 highlights none.
    /// </summary>
    public void setControl(int i) {
        playTap();

        Color c = Color.white;
        for (int j = 0; j < controls.Length; j++) {
            if (i - 1 == j) {
                c.a = 0.5f;
                controls[j].GetComponent<Image>().color = c;
            } else {
                c.a = 0.15f;
                controls[j].GetComponent<Image>().color = c;
            }
        }
        PlayerPrefs.SetInt("control", i);
    }

    void playTap() {
        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponents<AudioSource>()[0].Play();
        }
    }

    void playTheme() {
        if (PlayerPrefs.GetInt("music") == 1) {
            GetComponents<AudioSource>()[1].Play();
        } else {
            GetComponents<AudioSource>()[1].Pause();
        }
    }

    /// <summary>
    /// Reruns Awake to reload every setting from PlayerPrefs, writing defaults for any keys that
    /// are missing.
    /// </summary>
    public void onReset() {
        Awake();
    }
}
