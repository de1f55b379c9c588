using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static void near(float expected, float actual)
    {
        Assert.InRange(actual, expected - .5f, expected + .5f);
    }

    [Fact]
    public void splashGivesWayToTheMenuAfterT()
    {
        run("wait 1.9", check(() => Assert.Null(GameObject.Find("Canvas"))), "wait 0.2");
        Assert.NotNull(GameObject.Find("Canvas"));
    }

    [Fact]
    public void tutorialShowsOnTheFirstRunOnlyAndTextsFitTheScreen()
    {
        run(menu, check(() =>
        {
            Assert.NotNull(GameObject.Find("tutorial"));
            Assert.Equal(50, find<Text>("RHighScore").fontSize);
            Assert.Equal(70, find<Text>("bestScore").fontSize);
            Assert.Equal(100, find<Text>("title").fontSize);
            Assert.Equal(80, find<RectTransform>("dollor").sizeDelta.x);
        }), "click tutorial");
        Assert.Null(GameObject.Find("tutorial"));
        run(menu);
        Assert.Null(GameObject.Find("tutorial"));
    }

    [Fact]
    public void homeShowsTheBestScoresAtTheSavedDifficulty()
    {
        PlayerPrefs.SetInt("difficulty", 1);
        PlayerPrefs.SetInt("rhm", 42);
        PlayerPrefs.SetInt("lhm", 7);
        run(menu);
        Assert.Equal("Random\nMEDIUM : 42", find<Text>("RHighScore").text);
        Assert.Equal("Linear\nMEDIUM : 7", find<Text>("LHighScore").text);
    }

    [Fact]
    public void difficultyCyclesToHardAndWrapsToEasy()
    {
        PlayerPrefs.SetInt("rhh", 9);
        run(menu, "click btn_difficulty", "click btn_difficulty", check(() =>
        {
            Assert.Equal("HARD", GameObject.Find("btn_difficulty").transform.GetChild(0).GetComponent<Text>().text);
            Assert.Equal("Random\nHARD : 9", find<Text>("RHighScore").text);
            Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
        }), "click btn_difficulty");
        Assert.Equal("EASY", GameObject.Find("btn_difficulty").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("difficulty"));
    }

    [Fact]
    public void bottomBarGrowsTheTabAndSlidesThePanels()
    {
        run(menu, "click btn_shop", "wait 1", check(() =>
        {
            near(360, find<RectTransform>("btn_shop").sizeDelta.x);
            near(180, find<RectTransform>("btn_home").sizeDelta.x);
            near(0, find<RectTransform>("btn_home").pivot.x);
            near(360, GameObject.Find("shop").transform.localPosition.x);
        }), "click btn_setting", "wait 1");
        near(360, find<RectTransform>("btn_setting").sizeDelta.x);
        near(1, find<Image>("btn_setting").color.a);
        near(-360, GameObject.Find("setting").transform.localPosition.x);
        near(-360, GameObject.Find("shop").transform.localPosition.x);
    }

    [Fact]
    public void escapeGoesHomeFromAPanelElseTogglesTheQuitPrompt()
    {
        run(menu, "click btn_shop", "key Escape", check(() =>
        {
            Assert.False(find<PanShop>("Canvas").isPanShowing);
            Assert.Null(GameObject.Find("pan_msg"));
        }), "key Escape", check(() => Assert.Equal(1, find<PanMsg>("Canvas").isActive)), "key Escape", "wait 1");
        Assert.Equal(-1, find<PanMsg>("Canvas").isActive);
        Assert.Null(GameObject.Find("pan_msg"));
    }

    [Fact]
    public void resetYesWipesEverythingAndNoClosesThePrompt()
    {
        PlayerPrefs.SetInt("money", 500);
        PlayerPrefs.SetInt("rhe", 30);
        string s = run(menu, "click btn_reset", "click reset_no", check(() => Assert.Equal(-1, find<PanMsg>("Canvas").isActive)),
            "click btn_reset", "click reset_yes", "wait 0.1");
        Assert.Equal(2, s.Split("scene MainMenu").Length - 1);
        Assert.Equal("0", find<Text>("txt_dollor").text);
        Assert.Equal("Random\nEasy : 0", find<Text>("RHighScore").text);
        Assert.NotNull(GameObject.Find("tutorial"));
    }

    [Fact]
    public void quitNoClosesThePromptAndYesQuits()
    {
        string s = run(menu, "key Escape", "click quit_no", check(() => Assert.Equal(-1, find<PanMsg>("Canvas").isActive)),
            "key Escape", "click quit_yes", "show");
        Assert.DoesNotContain("\nCanvas", s);
    }

    [Fact]
    public void settingsSwitchSoundMusicAndControlsAndKeepThem()
    {
        string s = run(menu, "click btn_setting", "click music", "click sound", "click control3", "click btn_random", "wait 0.1");
        Assert.Contains("audio Canvas[1] pause", s);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(3, PlayerPrefs.GetInt("control"));
        Assert.NotNull(GameObject.Find("controls3"));
        Assert.Null(GameObject.Find("controls2"));
        Assert.DoesNotContain("audio HUD", s);
        run(menu, "click btn_setting", "click nomusic");
        Assert.NotNull(GameObject.Find("music"));
        near(.5f, find<Image>("control3").color.a);
    }

    [Fact]
    public void shopTabsShowOnePageAndLightTheirButton()
    {
        run(menu, "click btn_shop", "click tab_powers", "wait 1");
        Assert.NotNull(GameObject.Find("powers"));
        Assert.Null(GameObject.Find("themes"));
        Assert.Null(GameObject.Find("shapes"));
        near(1, find<Image>("tab_powers").color.a);
        Assert.InRange(find<Image>("tab_themes").color.a, .19f, .21f);
    }

    [Fact]
    public void boughtThemeIsSavedAndColoursTheGame()
    {
        PlayerPrefs.SetInt("money", 45);
        run(menu, "click btn_shop", "click theme3", check(() =>
        {
            Color c2 = GameObject.Find("theme3").transform.GetChild(2).GetComponent<Image>().color;
            Assert.Equal(5, PlayerPrefs.GetInt("money"));
            Assert.Equal("0,20,30,0,50,60,70,80,90,100", PlayerPrefs.GetString("shoplistTheme"));
            Assert.Equal(3, PlayerPrefs.GetInt("theme"));
            Assert.Null(GameObject.Find("price3"));
            Assert.Equal(c2, find<PanShop>("Canvas").lightning[0].main.startColor);
            near(-350, GameObject.Find("selected").transform.localPosition.x);
        }), "click theme0", check(() =>
        {
            Assert.Equal(5, PlayerPrefs.GetInt("money"));
            Assert.Equal(0, PlayerPrefs.GetInt("theme"));
        }), "click theme3", "click btn_random", "wait 0.1");
        Color c0 = Color.white;
        run(menu, check(() => c0 = GameObject.Find("theme3").transform.GetChild(0).GetComponent<Image>().color), "click btn_random", "wait 0.1");
        Assert.Equal(c0, GameObject.Find("TILES").transform.GetChild(0).GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void trapShapeIsBoughtEquippedAndUsedInTheGame()
    {
        PlayerPrefs.SetInt("money", 800);
        run(menu, "click btn_shop", "click tab_shapes", "click buy_shape3", check(() =>
        {
            Assert.Equal(0, PlayerPrefs.GetInt("money"));
            Assert.Equal("0,250,500,0,800", PlayerPrefs.GetString("shoplistShapeSpike"));
            Assert.Equal(1, PlayerPrefs.GetInt("shapeTile"));
            Assert.Equal("E", GameObject.Find("shape3").transform.GetChild(1).GetComponent<Text>().text);
        }), "click shape0", check(() => Assert.Equal(0, PlayerPrefs.GetInt("shapeTile"))), "click shape3", "click btn_random", "wait 0.1");
        Assert.Equal(3, PlayerPrefs.GetInt("shapeSpike"));
        Assert.Equal("fire", GameObject.Find("SPIKES").transform.GetChild(0).name);
    }

    [Fact]
    public void powersAreBoughtAtTheLevelPriceAndUpgradedToTheTop()
    {
        PlayerPrefs.SetInt("money", 100 + 200 + 400 + 800 + 1600 + 150 + 100 + 200);
        string s = run(menu, "click btn_shop", "click tab_powers", "click buy_slowtime", "click upgrade_slowtime", check(() =>
        {
            Assert.Equal("4S", GameObject.Find("slowtime").transform.GetChild(4).GetChild(6).GetComponent<Text>().text);
            Assert.Equal("400", GameObject.Find("slowtime").transform.GetChild(4).GetChild(5).GetComponent<Text>().text);
            Assert.Equal("Buy ($ 110)", GameObject.Find("buy_slowtime").transform.GetChild(0).GetComponent<Text>().text);
        }), "click upgrade_slowtime", "click upgrade_slowtime", "click upgrade_slowtime", "click buy_slowtime",
            "click buy_coin2x", "click buy_life", "click upgrade_slowtime");
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal(4, PlayerPrefs.GetInt("powerSlowMotionLVL"));
        Assert.Equal(2, PlayerPrefs.GetInt("powerSlowMotion"));
        Assert.Equal(1, PlayerPrefs.GetInt("power2xCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("power+1Life"));
        Assert.Equal("10S", GameObject.Find("slowtime").transform.GetChild(4).GetChild(6).GetComponent<Text>().text);
        Assert.Equal("Total : 2", GameObject.Find("slowtime").transform.GetChild(5).GetComponent<Text>().text);
        Assert.Equal("Total : 1", GameObject.Find("life").transform.GetChild(3).GetComponent<Text>().text);
        Assert.Equal("-------", GameObject.Find("upgrade_slowtime").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Contains("upgrade_slowtime takes no clicks", s);
    }

    [Fact]
    public void purchasesAndRefusalsShowMessages()
    {
        PlayerPrefs.SetInt("money", 20);
        run(menu, "click btn_shop", "click theme2", check(() => Assert.Equal("Not Enough Money.", lastMessage())), "click theme1");
        Assert.Equal(2, GameObject.Find("MSG").transform.childCount);
        Assert.Equal("Purchased Theme.", lastMessage());
        Assert.Equal(720, GameObject.Find("MSG").transform.GetChild(1).GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void playLoadsTheModeAndSavesIt()
    {
        string s = run(menu, "click btn_random", "wait 0.1");
        Assert.Contains("scene Trap_Game", s);
        Assert.Equal("Trap_Game", PlayerPrefs.GetString("sc"));
        s = run(menu, "click btn_linear", "wait 0.1");
        Assert.Contains("scene Linear", s);
        Assert.Equal("Linear", PlayerPrefs.GetString("sc"));
    }

    [Fact]
    public void refusedPurchasesChangeNothing()
    {
        PlayerPrefs.SetInt("money", 99);
        run(menu, "click btn_shop", "click theme9", "click tab_shapes", "click buy_shape1", "click tab_powers",
            "click buy_slowtime", "click upgrade_coin2x", "click buy_life");
        Assert.Equal(99, PlayerPrefs.GetInt("money"));
        Assert.Equal("0,20,30,40,50,60,70,80,90,100", PlayerPrefs.GetString("shoplistTheme"));
        Assert.Equal("0,250,500,800,800", PlayerPrefs.GetString("shoplistShapeSpike"));
        Assert.Equal(0, PlayerPrefs.GetInt("powerSlowMotion") + PlayerPrefs.GetInt("power2xCoinLVL") + PlayerPrefs.GetInt("power+1Life"));
        Assert.Equal(5, GameObject.Find("MSG").transform.childCount);
    }
}
