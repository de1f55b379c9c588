/*
 * Plays random mode through Play.run and checks the board's growth, trap timing, movement, powers,
 * pausing, coins, game over and revive. Each test gets fresh PlayerPrefs from Play's constructor
 * and may seed some before run. It then passes checks as Actions that run between two commands,
 * and reads the scene that is left once run returns. The helpers look objects up by name each
 * time, so they always see the scene that is live at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RandomTests : Play
{
    /// <summary>
    /// Pressed after menu, so the splash has already gone when it is clicked.
    /// </summary>
    const string random = "click btn_random";

    /// <summary>
    /// The property looks the player up again on every access, so it still finds the player after a
    /// restart or a scene change.
    /// </summary>
    static PlayerMovementManager player => find<PlayerMovementManager>("player");

    static Transform child(string name, int i)
    {
        return GameObject.Find(name).transform.GetChild(i);
    }

    static string label(string power)
    {
        return child(power, 2).GetComponent<Text>().text;
    }

    /// <summary>
    /// Compares the formatted strings, so small float differences that Vector3's default formatting
    /// hides do not fail the check; y is always expected to be .5.
    /// </summary>
    static void at(float x, float z)
    {
        Assert.Equal(new Vector3(x, .5f, z).ToString(), GameObject.Find("player").transform.position.ToString());
    }

    [Fact]
    public void boardGrowsEachRoundAndTheCameraEasesOut()
    {
        // calm stops the patterns so the player survives 40 s. The board goes from 4 tiles (2 by
        // 2) to 9 (3 by 3). Five right presses from x 0 then end at x 4, the last column of a 5 by
        // 5 board.
        run(menu, random, "wait 0.1", calm, check(() => Assert.Equal(4, GameObject.Find("TILES").transform.childCount)), "wait 20.5", check(() =>
        {
            Assert.Equal(9, GameObject.Find("TILES").transform.childCount);
            Assert.Equal(2, player.MaxMovement);
            Assert.Equal(1, find<CamManager>("cam").idx);
            Assert.InRange(GameObject.Find("cam").transform.position.z, -5, -4.5f);
        }), "wait 20", "key RightArrow", "key RightArrow", "key RightArrow", "key RightArrow", "key RightArrow");
        Assert.Equal(25, GameObject.Find("SPIKES").transform.childCount);
        Assert.Equal(0, child("TILES", 15).position.y);
        Assert.Equal(child("TILES", 24).position.x, child("SPIKES", 24).position.x);
        Assert.Equal("spike", child("SPIKES", 24).name);
        at(4, 0);
    }

    [Fact]
    public void trapsFireWithTheDifficultysTimingsAndTintTheirTile()
    {
        // Seeded before run, so the game reads it when the scene starts; the expected timings at
        // the end belong to this value.
        PlayerPrefs.SetInt("difficulty", 2);
        string s = run(menu, random, "wait 3.5", check(() =>
        {
            for (int i = 0; i < 4; i++)
            {
                Renderer tile = child("TILES", i).GetComponent<Renderer>();
                bool charging = child("SPIKES", i).GetComponent<SpikeAnimation>().isGenerating;
                // Reading material gives this renderer its own copy, while sharedMaterial keeps
                // the asset's colour, so a different red means only this tile was tinted.
                Assert.Equal(charging, tile.material.color.r != tile.sharedMaterial.color.r);
                if (charging) Assert.Equal(-.8f, child("SPIKES", i).position.y);
            }
        }), colliders(false), "wait 7");
        // The transcript logs each sound played, so both spike sounds must have fired within the 7
        // s that the colliders were off.
        Assert.Contains("audio spike[0] play", s);
        Assert.Contains("audio spike[1] play", s);
        SpikesManager sm = find<SpikesManager>("SPIKES");
        Assert.Equal(new[] { 3.5f, 2, 3, 2.5f, 1.5f }, new[] { sm.waitTime, sm.min, sm.max, sm.gen, sm.act });
    }

    [Fact]
    public void hardPhaseDrawsTheTimingsEveryRoundAfter150s()
    {
        // Set inside the check and compared after run, which shows the draw changed within the
        // next 10 s.
        float wait = 0;
        run(menu, random, "wait 0.1", calm, "wait 152", check(() =>
        {
            SpikesManager sm = find<SpikesManager>("SPIKES");
            Assert.Equal(new[] { 1, .5f }, new[] { sm.gen, sm.act });
            Assert.InRange(sm.min, 20, 21);
            Assert.InRange(sm.max, 23, 24);
            Assert.InRange(sm.waitTime, 1, 1.5f);
            wait = sm.waitTime;
        }), "wait 10");
        Assert.NotEqual(wait, find<SpikesManager>("SPIKES").waitTime);
    }

    [Fact]
    public void deathAndReviveBeforeRound3LetTheRoundsGoOn()
    {
        // One stored life makes the revive button available after strike kills the player at the
        // start.
        PlayerPrefs.SetInt("power+1Life", 1);
        run(menu, random, "wait 0.1", calm, strike, "wait 3", "click revive", "wait 40");
        Assert.Equal(3, find<PlatformManager>("platform").idx);
        Assert.Equal(25, GameObject.Find("TILES").transform.childCount);
    }

    [Fact]
    public void arrowsButtonsAndSwipesMoveOneTileButNeverOffTheBoard()
    {
        // The swipe that moves 300 left and 50 up is expected to go left, and the one that moves
        // 20 right and 300 down to go down. The down, left and down2 presses made at the corner
        // leave the player at (0,0).
        run(menu, random, "wait 0.1", "key UpArrow", check(() => at(0, 1)), "click right2", check(() => at(1, 1)),
            "swipe 400 600 100 650", check(() => at(0, 1)), "swipe 300 900 320 600", check(() => at(0, 0)),
            "key DownArrow", "key LeftArrow", "click down2", check(() => at(0, 0)), "key RightArrow", "key RightArrow");
        // Of the two right presses, only the first moves on the 2 by 2 board.
        at(1, 0);
        Assert.Null(GameObject.Find("finger"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(3)]
    [InlineData(4)]
    public void aTrapFiredUnderThePlayerTintsTheTileThenKillsIt(int shape)
    {
        // Every spike shape is marked owned, so the chosen shape is used; shape 3 also needs tile
        // shape 1.
        PlayerPrefs.SetString("shoplistShapeSpike", "0,0,0,0,0");
        PlayerPrefs.SetInt("shapeSpike", shape);
        PlayerPrefs.SetInt("shapeTile", shape == 3 ? 1 : 0);
        // The trap timings are forced right after the round starts. The tile is tinted by 3.4 s,
        // the player dies by 4.4 s, and the game over screen only appears by 6.0 s, once the
        // player has shrunk to almost nothing.
        run(menu, random, "wait 0.1", check(() => find<SpikesManager>("SPIKES").setValues(5, 4, 4, 1, 1)), "wait 3.4", check(() =>
        {
            Renderer tile = child("TILES", 0).GetComponent<Renderer>();
            Assert.NotEqual(tile.sharedMaterial.color.r, tile.material.color.r);
            Assert.False(player.isDie);
        }), "wait 1", check(() =>
        {
            Assert.True(player.isDie);
            Assert.Null(GameObject.Find("gameover"));
        }), "wait 1.6");
        Assert.NotNull(GameObject.Find("gameover"));
        Assert.InRange(GameObject.Find("player").transform.localScale.x, 0, .01f);
    }

    [Fact]
    public void hudTimesTheRunAndPausesByButtonEscapeOrBackground()
    {
        // The timer still reads 2 s after a paused second, which shows the clock stops while
        // timeScale is 0.
        run(menu, random, "wait 2.1", "click btn_pause", "wait 1", check(() =>
        {
            Assert.Equal("2 s", find<Text>("timer").text);
            Assert.Equal(0, Time.timeScale);
        }), "click resume", check(() =>
        {
            Assert.Equal(1, Time.timeScale);
            Assert.Null(GameObject.Find("pause"));
        }), "key Escape", check(() => Assert.NotNull(GameObject.Find("pause"))), "click resume", "background",
            check(() => Assert.NotNull(GameObject.Find("pause"))), "click pause_home", "wait 0.1");
        Assert.True(player.isDie);
        Assert.NotNull(GameObject.Find("gameover"));
    }

    [Fact]
    public void powersRefillAndLastTheirLevelsLengthOnTheRunsClock()
    {
        PlayerPrefs.SetInt("powerSlowMotionLVL", 1);
        PlayerPrefs.SetInt("powerSlowMotion", 2);
        PlayerPrefs.SetInt("power2xCoin", 1);
        // The 2x coin power doubles the coin picked up. Slow time holds timeScale at .4 for
        // between 9.5 and 10.5 s at level 1, and using a power spends one stored use.
        run(menu, random, "wait 0.1", calm, "wait 10.5", check(() =>
        {
            Assert.Equal("USE", label("slowtime"));
            Assert.Equal("USE", label("coin2x"));
            Assert.Equal("Power 2 x COINS Ready To Use.", lastMessage());
        }), "click use_coin2x", "key RightArrow", "wait 0.1", check(() =>
        {
            Assert.Equal(20, player.coins);
            Assert.Equal(0, PlayerPrefs.GetInt("power2xCoin"));
            // The coin's time is cut to .5 s, and the next pickup must still add 2.
            find<coin>("coin1").t = .5f;
        }), "key UpArrow", "wait 0.1", check(() => Assert.Equal(22, player.coins)), "click use_slowtime", check(() =>
        {
            Assert.Equal(.4f, Time.timeScale);
            Assert.Equal(1, PlayerPrefs.GetInt("powerSlowMotion"));
            Assert.Equal("Using Power Slow Time.", lastMessage());
        }), "wait 9.5", check(() => Assert.Equal(.4f, Time.timeScale)), "wait 1", check(() => Assert.Equal(1, Time.timeScale)), "wait 9");
        Assert.Equal("N/A", label("coin2x"));
        Assert.False(child("coin2x", 0).GetComponent<Button>().interactable);
    }

    [Fact]
    public void aCoinWalkedOntoAddsTheWholeSecondsItLay()
    {
        // The first coin is picked up after 3.5 s and pays 3.
        run(menu, random, "wait 3.5", "key RightArrow", "wait 0.1");
        Assert.Equal(3, player.coins);
        Assert.Null(GameObject.Find("coin0"));
    }

    [Fact]
    public void gameOverSavesTheBestAndHomeAndRestartPayItOut()
    {
        string s = run(menu, random, "wait 1.5", "key RightArrow", strike, "wait 2", check(() =>
        {
            Assert.Equal("SCORE : 1", find<Text>("score").text);
            Assert.Equal("HIGH SCORE : 1", find<Text>("high").text);
            Assert.Equal("+1", find<Text>("payout").text);
            Assert.Null(GameObject.Find("revive"));
        }), "click revive", "click restart", "wait 1.5", "key RightArrow", strike, "wait 2", "click home", "quit");
        Assert.Contains("no active button revive", s);
        Assert.Equal(2, s.Split("scene Trap_Game").Length - 1);
        // PlayerPrefs are cleared only in the constructor, so this second run sees the coins and
        // best score the first one saved.
        run(menu);
        Assert.Equal("2", find<Text>("txt_dollor").text);
        Assert.Equal("Random\nEasy : 1", find<Text>("RHighScore").text);
    }

    [Fact]
    public void reviveSpendsALifeAndGivesAGraceTime()
    {
        PlayerPrefs.SetInt("power+1Life", 1);
        // After the revive, the second collider stays off, so a second strike during the grace
        // time does not kill the player; 1.5 s later the collider is on again.
        run(menu, random, "wait 0.1", calm, strike, "wait 2", "click revive", check(() =>
        {
            Assert.False(player.isDie);
            Assert.Null(GameObject.Find("gameover"));
            Assert.Equal(0, PlayerPrefs.GetInt("power+1Life"));
            Assert.False(player.GetComponents<BoxCollider>()[1].enabled);
        }), strike, "wait 2", check(() => Assert.False(player.isDie)), "wait 1.5");
        Assert.True(player.GetComponents<BoxCollider>()[1].enabled);
        Assert.NotNull(GameObject.Find("timer"));
    }

    [Fact]
    public void coinsSpin()
    {
        run(menu, random, "wait 1");
        // rotation is a quaternion, so this range applies to its y component, not to an angle in
        // degrees.
        Assert.InRange(GameObject.Find("coin0").transform.rotation.y, .6f, .8f);
    }
}
