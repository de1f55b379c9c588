/*
 * Drives a three-button bottom navigation bar with Home, Shop and Setting buttons, and handles the
 * Escape key for it. Each button's target pivot, size, icon size and color live in fields. setBtn
 * rewrites these targets, and LateUpdate eases every button toward them on each frame, so a
 * selection change animates over several frames instead of snapping. onHome, onShop and onSetting
 * call setBtn and also set the isPanShowing flags of the PanSetting and PanShop components on this
 * same GameObject. Update reads those flags, together with PanMsg, to decide what Escape does.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanMain : MonoBehaviour
{
    public Image dollor;
    public Text txt_dollor;
    [Range(0.1f,30)]
    public float speed;

    public Transform btn_home, btn_shop, btn_setting;
    public Transform MSG;
    public Transform msg;

    /// <summary>
    /// cActive is opaque white and cDeactive is the same white at half alpha. The per-button fields
    /// below are animation targets, not the buttons' current values.
    /// </summary>
    Color cDeactive, cActive, homeColor, shopColor, settingColor;
    Vector2 sizeA, sizeD, sizeImgA, sizeImgD;
    Vector2 homePivot, homeSize, homeImgSize, shopSize, shopImgSize, settingSize, settingImgSize;

    private void Awake()
    {
        // Awake seeds the targets with the Home-selected layout, the same values as setBtn(1), but
        // without playing the tap sound.
        cDeactive = cActive = Color.white;
        cDeactive.a = 0.5f;
        sizeA = new Vector2(360, 120);
        sizeD = new Vector2(180, 100);
        sizeImgA = new Vector2(80, 80);
        sizeImgD = new Vector2(50, 50);

        homePivot = new Vector2(0.5f,0);
        homeSize = sizeA;
        homeImgSize = sizeImgA;
        homeColor = cActive;
        
        shopSize = sizeD;
        shopImgSize = sizeImgD;
        shopColor = cDeactive;
        
        settingSize = sizeD;
        settingImgSize = sizeImgD;
        settingColor = cDeactive;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Only colors are applied at once here. Pivot and sizes start from their editor values and
        // are animated into place by LateUpdate.
        btn_home.GetComponent<Image>().color = cActive;
        btn_shop.GetComponent<Image>().color = cDeactive;
        btn_setting.GetComponent<Image>().color = cDeactive;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // When neither the shop panel nor the settings panel is showing, Escape works on
            // PanMsg. Otherwise it returns to Home, which also clears both panel flags.
            if (!GetComponent<PanSetting>().isPanShowing && !GetComponent<PanShop>().isPanShowing)
            {
                // If isActive is 1, Escape only sets it to -1. Any other value calls onQuit.
                if(GetComponent<PanMsg>().isActive == 1) {
                    GetComponent<PanMsg>().isActive = -1; 
                }
                else{
                    GetComponent<PanMsg>().onQuit();
                }
            }
            else
            {
                onHome();
            }

        }
    }
    private void LateUpdate()
    {
        // Each call moves a fraction Time.deltaTime * speed of the remaining gap. For example, at
        // 60 fps with speed 10, t is about 0.167, so about 17% of the gap closes each frame. Lerp
        // clamps t to 1, so when deltaTime * speed reaches 1 the value jumps straight to its
        // target.
        btn_home.GetComponent<RectTransform>().pivot = Vector2.Lerp(btn_home.GetComponent<RectTransform>().pivot, homePivot, Time.deltaTime * speed);
        btn_home.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(btn_home.GetComponent<RectTransform>().sizeDelta, homeSize, Time.deltaTime * speed);
        // Child 0 of each button is treated as its icon and gets its own size target.
        btn_home.GetChild(0).GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(btn_home.GetChild(0).GetComponent<RectTransform>().sizeDelta, homeImgSize, Time.deltaTime * speed);
        btn_home.GetComponent<Image>().color = Color.Lerp(btn_home.GetComponent<Image>().color, homeColor, Time.deltaTime * speed);

        // Only the Home button's pivot is animated. The Shop and Setting buttons keep their
        // pivots.
        btn_shop.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(btn_shop.GetComponent<RectTransform>().sizeDelta, shopSize, Time.deltaTime * speed);
        btn_shop.GetChild(0).GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(btn_shop.GetChild(0).GetComponent<RectTransform>().sizeDelta, shopImgSize, Time.deltaTime * speed);
        btn_shop.GetComponent<Image>().color = Color.Lerp(btn_shop.GetComponent<Image>().color, shopColor, Time.deltaTime * speed);

        btn_setting.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(btn_setting.GetComponent<RectTransform>().sizeDelta, settingSize, Time.deltaTime * speed);
        btn_setting.GetChild(0).GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(btn_setting.GetChild(0).GetComponent<RectTransform>().sizeDelta, settingImgSize, Time.deltaTime * speed);
        btn_setting.GetComponent<Image>().color = Color.Lerp(btn_setting.GetComponent<Image>().color, settingColor, Time.deltaTime * speed);

    }
    public void onHome()
    {
        // The panel flags are written after setBtn, so the targets change before the panel state.
        setBtn(1);
        GetComponent<PanSetting>().isPanShowing = false;
        GetComponent<PanShop>().isPanShowing = false;
    }
    public void onShop()
    {
        setBtn(2);
        GetComponent<PanSetting>().isPanShowing = false;
        GetComponent<PanShop>().isPanShowing = true;
    }
    public void onSetting()
    {
        setBtn(3);
        GetComponent<PanSetting>().isPanShowing = true;
        GetComponent<PanShop>().isPanShowing = false;
    }

    public void showMsg(int row, string msg){
        // The message prefab is cloned as a child of MSG, and MessageAnimation on the clone
        // receives the row and text.
        Transform tmp = Instantiate(this.msg, MSG);
        tmp.GetComponent<MessageAnimation>().setMSG(row, msg);
    }

    void setBtn(int i)
    {
        playTap();
        // Any value other than 1, 2 or 3 leaves every target unchanged, but the tap sound has
        // already played.
        switch (i)
        {
            case 1:
                {
                    // The Home pivot moves to bottom-center, bottom-left or bottom-right depending
                    // on the selection.
                    homePivot = new Vector2(0.5f,0);
                    homeSize = sizeA;
                    homeImgSize = sizeImgA;
                    homeColor = cActive;

                    shopSize = sizeD;
                    shopImgSize = sizeImgD;
                    shopColor = cDeactive;

                    settingSize = sizeD;
                    settingImgSize = sizeImgD;
                    settingColor = cDeactive;
                    break;
                }
            case 2:
                {
                    homePivot = new Vector2(0, 0);
                    homeSize = sizeD;
                    homeImgSize = sizeImgD;
                    homeColor = cDeactive;

                    shopSize = sizeA;
                    shopImgSize = sizeImgA;
                    shopColor = cActive;

                    settingSize = sizeD;
                    settingImgSize = sizeImgD;
                    settingColor = cDeactive;
                    break;
                }
            case 3:
                {
                    homePivot = new Vector2(1, 0);
                    homeSize = sizeD;
                    homeImgSize = sizeImgD;
                    homeColor = cDeactive;

                    shopSize = sizeD;
                    shopImgSize = sizeImgD;
                    shopColor = cDeactive;

                    settingSize = sizeA;
                    settingImgSize = sizeImgA;
                    settingColor = cActive;
                    break;
                }
        }
    }

    void playTap()
    {
        // A missing "sound" key reads as 0, so the tap plays only once the key has been set to 1.
        // Only the first AudioSource on this GameObject is used.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            GetComponents<AudioSource>()[0].Play();
        }
    }
}
