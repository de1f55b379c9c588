/*
 * Runs the in-game HUD for one run: a survival timer, two powers that use up stock (slow time and
 * double coins), the pause and game-over panels, and the coin payout on leaving. Each frame,
 * Update reads the player's isDie flag and animates the radial fill of each power button. It also
 * ends powers that have run out and shows the pause button and chosen controls only while no panel
 * is open. On the first frame the game-over panel is up, it saves scores and fills the panel's
 * texts. Stocks, upgrade levels, settings and scores all live in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject player;

    public GameObject pan_pause;
    public GameObject pan_gameover;
    public GameObject btn_pause;
    public GameObject btn_slowmotion;
    public GameObject btn_coin2x;
    public GameObject[] control;
    /// <summary>
    /// One-based index into control, read from PlayerPrefs. Every access subtracts one, so a stored
    /// 2 selects control[1].
    /// </summary>
    int idxControl;
    public Text txt;
    public Text txt_money;
    float t;
    public Text txt_score;
    public Text txt_h_Score;
    PlayerMovementManager p;
    /// <summary>
    /// Limits the game-over block in Update to one run per death. onRevive sets it back to true so
    /// that a later death saves again.
    /// </summary>
    bool isOnce = true;

    bool isSound;
    bool isMusic;

    public bool isSlowMotion;
    public bool isCoin2x;
    public bool isReadySlowMotion = true;
    public bool isReadyCoin2x = true;

    /// <summary>
    /// The time scale to restore after a pause: 1 normally, 0.4 while slow time is active.
    /// </summary>
    float gameTime = 1;

    int h_score;

    /// <summary>
    /// Seconds left until a refilling power is full, shown as its countdown label. It goes back to
    /// the refill time whenever the bar is emptied.
    /// </summary>
    float tSlowMotion;
    float tCoin2x;

    /// <summary>
    /// ttSlowMotion and ttCoin2x hold how long each power lasts. The Timer fields hold the value of
    /// t at which the active power ends.
    /// </summary>
    float ttSlowMotion;
    float ttCoin2x;
    float ttSlowMotionTimer;
    float ttCoin2xTimer;

    public float refillSlowMotionTime;
    public float refillCoin2xTime;

    public Transform btn_revive;

    public Transform MSG;
    public Transform msg;

    void Start()
    {
        Time.timeScale = gameTime;
        p = player.GetComponent<PlayerMovementManager>();

        idxControl = PlayerPrefs.GetInt("control");
        setCotrols();

        pan_pause.SetActive(false);
        isSound = PlayerPrefs.GetInt("sound") == 1 ? true : false;
        isMusic = PlayerPrefs.GetInt("music") == 1 ? true : false;
        playTheme();


        // Power duration grows with the upgrade level bought in the shop: 2 x COIN at level 2
        // gives (2 + 1) * 3 = 9 s of double coins, and Slow Time at level 0 gives 2 s.
        ttCoin2x = (PlayerPrefs.GetInt("power2xCoinLVL") + 1) * 3;
        ttSlowMotion = (PlayerPrefs.GetInt("powerSlowMotionLVL") + 1) * 2;

        // Both bars start empty, so the onSlowMotion and onCoin2x calls below activate nothing.
        // They only mark a power with zero stock as N/A, with a full bar that cannot be pressed.
        btn_slowmotion.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
        btn_coin2x.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;

        tSlowMotion = refillSlowMotionTime;
        tCoin2x = refillCoin2xTime;

        onSlowMotion();
        onCoin2x();
    }

    void Update()
    {
        if (!p.isDie)
        {
            float delta = Time.deltaTime;
            // t is built from scaled deltaTime, so at scale 0.4 the score clock and the power
            // timers also run at 0.4 speed.
            t += delta;

            if (isSlowMotion)
            {
                // While a power is active its bar drains over the power's duration. Otherwise it
                // refills over the refill time: a 10 s refill adds delta/10 per frame.
                // Image.fillAmount is clamped to 0..1, so the bar stops at exactly 1 and the
                // equality checks below can succeed.
                btn_slowmotion.transform.GetChild(0).GetComponent<Image>().fillAmount -= delta / ttSlowMotion;
                btn_slowmotion.transform.GetChild(2).GetComponent<Text>().text = ".";
            }
            else
            {
                btn_slowmotion.transform.GetChild(0).GetComponent<Image>().fillAmount += delta / refillSlowMotionTime;
                tSlowMotion -= delta;
                // The label truncates to whole seconds. Once the bar is full, the block below
                // overwrites the label with USE or N/A in the same frame.
                btn_slowmotion.transform.GetChild(2).GetComponent<Text>().text = ((int)tSlowMotion) + "";
            }


            if (isCoin2x)
            {
                btn_coin2x.transform.GetChild(0).GetComponent<Image>().fillAmount -= delta / ttCoin2x;
                btn_coin2x.transform.GetChild(2).GetComponent<Text>().text = ".";
            }
            else
            {
                btn_coin2x.transform.GetChild(0).GetComponent<Image>().fillAmount += delta / refillCoin2xTime;
                tCoin2x -= delta;
                btn_coin2x.transform.GetChild(2).GetComponent<Text>().text = ((int)tCoin2x) + "";
            }

            txt.text = (int)t + " s";
        }
        else
        {
            // After death the HUD is hidden, both powers are cancelled at scale 1, and the bars
            // and countdowns are reset, so a revive starts the refill from empty.
            gameTime = 1;
            Time.timeScale = gameTime;

            txt.gameObject.SetActive(false);
            btn_pause.SetActive(false);
            btn_coin2x.SetActive(false);
            btn_slowmotion.SetActive(false);
            control[idxControl - 1].SetActive(false);
            isSlowMotion = isCoin2x = false;

            btn_slowmotion.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
            btn_coin2x.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;

            tSlowMotion = refillSlowMotionTime;
            tCoin2x = refillCoin2xTime;

        }

        // A full bar offers the power: it shows N/A when stock is zero, otherwise USE plus a
        // one-time ready message. isReadySlowMotion stays false until a use expires.
        if (btn_slowmotion.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount == 1)
        {
            if (PlayerPrefs.GetInt("powerSlowMotion") == 0)
            {
                btn_slowmotion.transform.GetChild(2).GetComponent<Text>().text = "N/A";
            }
            else
            {
                btn_slowmotion.transform.GetChild(2).GetComponent<Text>().text = "USE";
                if (isReadySlowMotion)
                {
                    showMsg(1, "Power Slow Time Ready To Use.");
                    isReadySlowMotion = false;
                }

            }
        }

        if (btn_coin2x.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount == 1)
        {
            if (PlayerPrefs.GetInt("power2xCoin") == 0)
            {
                btn_coin2x.transform.GetChild(2).GetComponent<Text>().text = "N/A";
            }
            else
            {
                btn_coin2x.transform.GetChild(2).GetComponent<Text>().text = "USE";
                if (isReadyCoin2x)
                {
                    showMsg(1, "Power 2 x COINS Ready To Use.");
                    isReadyCoin2x = false;
                }
            }
        }

        // Expiry compares t against the end time stored by onSlowMotion. Restoring scale 1,
        // emptying the bar and re-arming the ready message starts the next refill. chkSlowmotion
        // then locks the button if that use spent the last stock.
        if (t >= ttSlowMotionTimer && isSlowMotion)
        {
            isSlowMotion = false;
            isReadySlowMotion = true;

            gameTime = 1;
            Time.timeScale = gameTime;
            btn_slowmotion.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
            tSlowMotion = refillSlowMotionTime;

            chkSlowmotion();

        }

        // Same expiry as slow time, but the time scale is left alone because double coins does not
        // change game speed.
        if (t >= ttCoin2xTimer && isCoin2x)
        {
            isCoin2x = false;
            isReadyCoin2x = true;
            btn_coin2x.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
            tCoin2x = refillCoin2xTime;

            chkCoin2x();
        }

        // Runs every frame, so opening either panel from anywhere hides the pause button and
        // controls, and closing both panels shows them again.
        if (pan_pause.activeSelf)
        {
            btn_pause.SetActive(false);
            control[idxControl - 1].SetActive(false);
        }
        else if (pan_gameover.activeSelf)
        {
            btn_pause.SetActive(false);
            control[idxControl - 1].SetActive(false);
        }
        else
        {
            btn_pause.SetActive(true);
            control[idxControl - 1].SetActive(true);
        }

        //GameOver Panel
        if (pan_gameover.activeSelf && isOnce)
        {
            txt.gameObject.SetActive(false);
            control[idxControl - 1].SetActive(false);

            chkLifePower();
            btn_pause.SetActive(false);
            isOnce = false;
            //Save Data 
            if (PlayerPrefs.GetString("sc") == "Trap_Game")
            {
                switch (PlayerPrefs.GetInt("difficulty"))
                {
                    case 0:
                        PlayerPrefs.SetInt("re", (int)t);
                        if (PlayerPrefs.GetInt("rhe") < PlayerPrefs.GetInt("re"))
                        {
                            PlayerPrefs.SetInt("rhe", (int)t);
                        }
                        break;
                    case 1:
                        PlayerPrefs.SetInt("rm", (int)t);
                        if (PlayerPrefs.GetInt("rhm") < PlayerPrefs.GetInt("rm"))
                        {
                            PlayerPrefs.SetInt("rhm", (int)t);
                        }
                        break;
                    case 2:
                        PlayerPrefs.SetInt("rh", (int)t);
                        if (PlayerPrefs.GetInt("rhh") < PlayerPrefs.GetInt("rh"))
                        {
                            PlayerPrefs.SetInt("rhh", (int)t);
                        }
                        break;
                }

            }
            else
            {
                switch (PlayerPrefs.GetInt("difficulty"))
                {
                    case 0:
                        PlayerPrefs.SetInt("le", (int)t);
                        if (PlayerPrefs.GetInt("lhe") < PlayerPrefs.GetInt("le"))
                        {
                            PlayerPrefs.SetInt("lhe", (int)t);
                        }
                        break;
                    case 1:
                        PlayerPrefs.SetInt("lm", (int)t);
                        if (PlayerPrefs.GetInt("lhm") < PlayerPrefs.GetInt("lm"))
                        {
                            PlayerPrefs.SetInt("lhm", (int)t);
                        }
                        break;
                    case 2:
                        PlayerPrefs.SetInt("lh", (int)t);
                        if (PlayerPrefs.GetInt("lhh") < PlayerPrefs.GetInt("lh"))
                        {
                            PlayerPrefs.SetInt("lhh", (int)t);
                        }
                        break;
                }
            }
            if (PlayerPrefs.GetString("sc") == "Trap_Game")
            {
                switch (PlayerPrefs.GetInt("difficulty"))
                {
                    case 0:
                        h_score = PlayerPrefs.GetInt("rhe");
                        break;
                    case 1:
                        h_score = PlayerPrefs.GetInt("rhm");
                        break;
                    case 2:
                        h_score = PlayerPrefs.GetInt("rhh");

                        break;
                }

            }
            else
            {
                switch (PlayerPrefs.GetInt("difficulty"))
                {
                    case 0:
                        h_score = PlayerPrefs.GetInt("lhe");
                        break;
                    case 1:
                        h_score = PlayerPrefs.GetInt("lhm");
                        break;
                    case 2:
                        h_score = PlayerPrefs.GetInt("lhh");

                        break;
                }
            }

            txt_h_Score.text = "HIGH SCORE : " + h_score;

            // The reward is one coin per ten whole seconds plus the coins collected: 47 s with 3
            // pickups shows +7.
            int score = (int)t;
            int i = score / 10;
            txt_money.text = "+" + (i + p.coins);
            txt_score.text = "SCORE : " + score;
        }

        // Event Back Button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens the pause panel during play. While the game-over panel is up, it only
            // closes the pause panel.
            if (!pan_gameover.activeSelf)
            {
                onPause();
            }
            else
            {
                pan_pause.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Called by the revive button. chkLifePower hides that button when no lives remain. With lives
    /// left, this restores the HUD and re-arms isOnce.
    /// </summary>
    public void onRevive()
    {
        chkLifePower();
        if (PlayerPrefs.GetInt("power+1Life") > 0)
        {
            txt.gameObject.SetActive(true);
            btn_pause.SetActive(true);
            btn_coin2x.SetActive(true);
            btn_slowmotion.SetActive(true);
            control[idxControl - 1].SetActive(true);
            isOnce = true;
        }
    }

    void chkLifePower()
    {
        if (PlayerPrefs.GetInt("power+1Life") == 0)
        {
            btn_revive.gameObject.SetActive(false);
        }
        else
        {
            btn_revive.gameObject.SetActive(true);
        }
    }

    void chkSlowmotion()
    {
        if (PlayerPrefs.GetInt("powerSlowMotion") == 0)
        {
            btn_slowmotion.transform.GetChild(0).GetComponent<Button>().interactable = false;
            btn_slowmotion.transform.GetChild(2).GetComponent<Text>().text = "N/A";
            btn_slowmotion.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
        }
    }

    void chkCoin2x()
    {
        if (PlayerPrefs.GetInt("power2xCoin") == 0)
        {
            btn_coin2x.transform.GetChild(0).GetComponent<Button>().interactable = false;
            btn_coin2x.transform.GetChild(2).GetComponent<Text>().text = "N/A";
            btn_coin2x.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
        }
    }

    /// <summary>
    /// Activation needs both stock and a full bar. It sets the scale to 0.4, stores the end time as
    /// t plus the duration, and spends one unit of stock at once. With zero stock, the button is
    /// disabled and shown as N/A with a full bar.
    /// </summary>
    public void onSlowMotion()
    {
        if (PlayerPrefs.GetInt("powerSlowMotion") != 0)
        {
            if (btn_slowmotion.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount == 1)
            {
                isSlowMotion = true;
                gameTime = .4f;
                Time.timeScale = gameTime;
                ttSlowMotionTimer = t + ttSlowMotion;
                btn_slowmotion.transform.GetChild(0).GetComponent<Button>().interactable = true;
                PlayerPrefs.SetInt("powerSlowMotion", PlayerPrefs.GetInt("powerSlowMotion") - 1);
                showMsg(1, "Using Power Slow Time.");

            }
        }
        else
        {
            btn_slowmotion.transform.GetChild(0).GetComponent<Button>().interactable = false;
            btn_slowmotion.transform.GetChild(2).GetComponent<Text>().text = "N/A";
            btn_slowmotion.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;

        }
    }

    public void onCoin2x()
    {
        if (PlayerPrefs.GetInt("power2xCoin") != 0)
        {
            if (btn_coin2x.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount == 1)
            {
                isCoin2x = true;
                ttCoin2xTimer = t + ttCoin2x;
                btn_coin2x.transform.GetChild(0).GetComponent<Button>().interactable = true;
                PlayerPrefs.SetInt("power2xCoin", PlayerPrefs.GetInt("power2xCoin") - 1);
                showMsg(1, "Using Power 2 x COINS.");
            }
        }
        else
        {
            btn_coin2x.transform.GetChild(0).GetComponent<Button>().interactable = false;
            btn_coin2x.transform.GetChild(2).GetComponent<Text>().text = "N/A";
            btn_coin2x.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
        }
    }


    /// <summary>
    /// Restores gameTime rather than 1, so a pause taken during slow time resumes at 0.4.
    /// </summary>
    public void onResume()
    {
        playTap();
        Time.timeScale = gameTime;
        pan_pause.SetActive(false);
    }
    public void onPause()
    {
        playTap();
        Time.timeScale = 0;
        txt.gameObject.SetActive(true);
        pan_pause.SetActive(true);
    }

    public void onPauseHome()
    {
        playTap();
        Time.timeScale = 1;
        // Setting isDie makes Update take its death branch on later frames, which hides the HUD
        // and cancels the powers.
        p.isDie = true;
        pan_pause.SetActive(false);
    }

    public void onGameOverHome()
    {
        playTap();
        // The scene change takes effect at the end of the frame, so the lines after it still run
        // and the payout is saved.
        SceneManager.LoadScene("MainMenu");
        btn_pause.SetActive(true);

        int score = (int)t;
        int i = score / 10;
        // The payout matches the +N shown on the game-over panel: t/10 in whole coins plus the
        // coins collected, added to the saved money.
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + i + p.coins);
    }

    public void onRestart()
    {
        playTap();
        int score = (int)t;
        int i = score / 10;
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + i + p.coins);
        // Reloads the scene named by "sc", the same key that selects the score keys.
        SceneManager.LoadScene(PlayerPrefs.GetString("sc"));
    }


    void setCotrols()
    {
        for (int i = 0; i < control.Length; i++)
        {
            if (i == idxControl - 1)
            {
                control[i].SetActive(true);
            }
            else
            {
                control[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sounds pick AudioSources on this object by position: the first is the tap, the second the
    /// theme.
    /// </summary>
    void playTap()
    {
        if (isSound)
        {
            GetComponents<AudioSource>()[0].Play();
        }
    }

    void playTheme()
    {
        if (isMusic)
        {
            GetComponents<AudioSource>()[1].Play();
        }
    }
    private void OnApplicationPause()
    {
        // While no game-over panel is shown, a change in the app's pause state opens the pause
        // panel and freezes the run at scale 0.
        if (!pan_gameover.activeSelf)
        {
            onPause();
        }
    }

    void showMsg(int row, string msg)
    {
        // Spawns a copy of the msg template under the MSG container and hands it the row and text
        // to show.
        Transform instanceMesage = Instantiate(this.msg,MSG);
        instanceMesage.GetComponent<MessageAnimation>().setMSG(row, msg);
    }
}
