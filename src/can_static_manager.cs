/*
 * Sets up the menu screen. Awake loads a tutorial flag and six high scores from PlayerPrefs, first
 * writing 0 for any key that is missing, and shows the first-launch object only while the flag is
 * 0. Start scales fonts and positions against a 720-pixel reference width and the screen height,
 * then fills in the score texts. setScores chooses which pair of cached scores to show from the
 * stored difficulty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class can_static_manager : MonoBehaviour
{
    public Text RHighScore,LHighScore,title,bestScore,dollorTxt;
    public GameObject onlyFirstTime;
    public Image dollor;

    /// <summary>
    /// These hold the cached high scores for Random and Linear modes at easy, medium and hard. They
    /// are read once in Awake, so setScores does not see later changes in PlayerPrefs.
    /// </summary>
    int rhe, rhm, rhh, lhe, lhm, lhh;

    int isTutorial;
    private void Awake()
    {

        if (PlayerPrefs.HasKey("tutorial"))
        {
            isTutorial = PlayerPrefs.GetInt("tutorial");
        }
        else
        {
            // A missing key is written as 0 and read back, so every later launch finds the key
            // present.
            PlayerPrefs.SetInt("tutorial", 0);
            isTutorial = PlayerPrefs.GetInt("tutorial");
        }
        // chkTutorial needs isTutorial to be loaded first.
        chkTutorial();

        // Resets time to normal speed so that a pause from an earlier scene does not carry over.
        Time.timeScale = 1;
        if (PlayerPrefs.HasKey("rhe"))
        {
            rhe = PlayerPrefs.GetInt("rhe");
        }
        else
        {
            PlayerPrefs.SetInt("rhe", 0);
            rhe = PlayerPrefs.GetInt("rhe");
        }
        if (PlayerPrefs.HasKey("rhm"))
        {
            rhm = PlayerPrefs.GetInt("rhm");
        }
        else
        {
            PlayerPrefs.SetInt("rhm", 0);
            rhm = PlayerPrefs.GetInt("rhm");
        }
        if (PlayerPrefs.HasKey("rhh"))
        {
            rhh = PlayerPrefs.GetInt("rhh");
        }
        else
        {
            PlayerPrefs.SetInt("rhh", 0);
            rhh = PlayerPrefs.GetInt("rhh");
        }
        if (PlayerPrefs.HasKey("lhe"))
        {
            lhe = PlayerPrefs.GetInt("lhe");
        }
        else
        {
            PlayerPrefs.SetInt("lhe", 0);
            lhe = PlayerPrefs.GetInt("lhe");
        }
        if (PlayerPrefs.HasKey("lhm"))
        {
            lhm = PlayerPrefs.GetInt("lhm");
        }
        else
        {
            PlayerPrefs.SetInt("lhm", 0);
            lhm = PlayerPrefs.GetInt("lhm");
        }
        if (PlayerPrefs.HasKey("lhh"))
        {
            lhh = PlayerPrefs.GetInt("lhh");
        }
        else
        {
            PlayerPrefs.SetInt("lhh", 0);
            lhh = PlayerPrefs.GetInt("lhh");
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        setScores();
        
        int x = Screen.width;
        int y = Screen.height;

        // Top insets are percentages of screen height. For example, with a height of 1920, the
        // best score text sits 554.1 pixels from the top and is 70 pixels tall.
        bestScore.gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top,y * 28.86f/100, 70);
        RHighScore.gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, y *  34.2f/100, 70);
        LHighScore.gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, y * 34.2f/100, 70);

        // These use integer math and truncate. A width of 1080 gives 1080 * 50 / 720 = 75, and a
        // width of 1000 gives 69.
        RHighScore.fontSize = x * 50 / 720;
        LHighScore.fontSize = x * 50 / 720;
        bestScore.fontSize = x * 70 / 720;
        title.fontSize = x * 100 / 720;
        dollorTxt.fontSize = x * 70 / 720;

        dollor.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(x * 80 / 720, x * 80 / 720);

        // For a width of 1080, the dollar icon is 120 pixels wide, so the left inset is -1080 - 10
        // + 120 = -970 and the width is 1080 - 120 = 960.
        dollorTxt.gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, -x -10 + dollor.gameObject.GetComponent<RectTransform>().sizeDelta.x, (-x + dollor.gameObject.GetComponent<RectTransform>().sizeDelta.x) * (-1) );
    }
    public void setScores()
    {

        // A missing "difficulty" key reads as 0, which is Easy. Values outside 0 to 2 leave both
        // texts unchanged.
        switch (PlayerPrefs.GetInt("difficulty"))
        {
            case 0:
                RHighScore.text = "Random\nEasy : " + rhe;
                LHighScore.text = "Linear\nEasy : " + lhe;
                break;
            case 1:
                RHighScore.text = "Random\nMEDIUM : " + rhm;
                LHighScore.text = "Linear\nMEDIUM : " + lhm;
                break;
            case 2:
                RHighScore.text = "Random\nHARD : " + rhh;
                LHighScore.text = "Linear\nHARD : " + lhh;
                break;
            default:
                break;
        }
    }
    void chkTutorial()
    {
        if (isTutorial == 0)
        {
            // The stored flag becomes 1, so the first-launch object shows only while the flag was
            // still 0.
            PlayerPrefs.SetInt("tutorial", isTutorial + 1);
           onlyFirstTime.SetActive(true);
        }
        else
        {
            onlyFirstTime.SetActive(false);
        }
    }
}
