using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the scenes Splash, MainMenu, Trap_Game and Linear in code, as the Unity
/// editor's scene files would, and registers them by name. Inspector values are plain choices and
/// colours are made-up numbers: nothing is drawn.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Materials are assets shared by all scenes, so a theme bought in the shop colours the game:
    /// 0 tiles, 1 the fire shape's tiles, 2 traps, 3 the player, 4 coins; 5..7 are the particle
    /// materials with _TintColor, 5 for fire and 7 for lightning.
    /// </summary>
    static Material[] ele = materials();

    public static void register()
    {
        SceneManager.Register("Splash", splash);
        SceneManager.Register("MainMenu", mainMenu);
        SceneManager.Register("Trap_Game", () => game(false));
        SceneManager.Register("Linear", () => game(true));
    }

    static Material[] materials()
    {
        Material[] m = new Material[8];
        for (int i = 0; i < m.Length; i++)
        {
            m[i] = new Material();
            m[i].color = Color.white;
            m[i].SetColor("_TintColor", Color.white);
        }
        return m;
    }

    static void splash()
    {
        make("splash", null).AddComponent<NextSceneToShow>().t = 2;
    }

    static void mainMenu()
    {
        Transform prefabs = make("prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        GameObject canvas = rect("Canvas", null);
        // AudioSource 0 is the tap and 1 the theme.
        canvas.AddComponent<AudioSource>();
        canvas.AddComponent<AudioSource>();
        CanMain can = canvas.AddComponent<CanMain>();
        PanHome home = canvas.AddComponent<PanHome>();
        PanMsg pm = canvas.AddComponent<PanMsg>();
        PanSetting ps = canvas.AddComponent<PanSetting>();
        PanShop shop = canvas.AddComponent<PanShop>();
        Transform c = canvas.transform;

        Transform h = rect("home", c).transform;
        Text title = text("title", h, "Dodge the traps");
        Text best = text("bestScore", h, "BEST SCORE");
        Text rh = text("RHighScore", h, "");
        Text lh = text("LHighScore", h, "");
        Image dollor = image("dollor", h);
        Text money = text("txt_dollor", h, "0");
        home.RHighScore = rh;
        home.LHighScore = lh;
        home.title = title;
        home.bestScore = best;
        home.btn_difficulty = button("btn_difficulty", h, "EASY", home.onDifficulty).gameObject;
        button("btn_random", h, "RANDOM", home.onRandom);
        button("btn_linear", h, "LINEAR", home.onLinear);
        button("btn_reset", h, "RESET", pm.onReset);

        // Bottom bar: child 0 of each button is its icon.
        Transform bar = rect("bar", c).transform;
        can.btn_home = button("btn_home", bar, null, can.onHome);
        can.btn_shop = button("btn_shop", bar, null, can.onShop);
        can.btn_setting = button("btn_setting", bar, null, can.onSetting);
        foreach (Transform b in new[] { can.btn_home, can.btn_shop, can.btn_setting })
            image("icon", b);
        can.dollor = dollor;
        can.txt_dollor = money;
        can.speed = 10;

        Transform set = rect("setting", c).transform;
        set.localPosition = new Vector3(360, 0, 0);
        ps.pan = set;
        ps.speed = 10;
        ps.sound = button("sound", set, "SOUND ON", () => ps.setSound(false)).gameObject;
        ps.noSound = button("nosound", set, "SOUND OFF", () => ps.setSound(true)).gameObject;
        ps.music = button("music", set, "MUSIC ON", () => ps.setMusic(false)).gameObject;
        ps.noMusic = button("nomusic", set, "MUSIC OFF", () => ps.setMusic(true)).gameObject;
        ps.controls = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            int k = i;
            ps.controls[i - 1] = button("control" + i, set, "CONTROL " + i, () => ps.setControl(k)).gameObject;
        }

        // Shop: menu holds the three pages, then the tabs and the money label.
        Transform sp = rect("shop", c).transform;
        sp.localPosition = new Vector3(-360, 0, 0);
        Transform menu = rect("menu", sp).transform;
        Transform themes = rect("themes", menu).transform;
        Transform shapes = rect("shapes", menu).transform;
        Transform powers = rect("powers", menu).transform;
        Transform tabs = rect("tabs", menu).transform;
        shop.money = text("shop_money", menu, "0");
        shop.pan = sp;
        shop.menu = menu;
        shop.speed = 10;
        shop.ele = ele;
        shop.txt_dollorMainmenu = money;
        string[] tabNames = { "tab_themes", "tab_shapes", "tab_powers" };
        shop.btn_menu = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            int k = i;
            shop.btn_menu[i] = button(tabNames[i], tabs, tabNames[i].Substring(4).ToUpper(), () => shop.onMenuBtn(k));
        }

        // A theme: five colour swatches, then its price label.
        shop.themes = new Transform[10];
        shop.l = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            int k = i;
            shop.themes[i] = button("theme" + i, themes, null, () => shop.onBuy(k));
            for (int j = 0; j < 5; j++)
                image("c" + j, shop.themes[i]).color = new Color((i + j) % 5 / 4f, (i * 2 + j) % 7 / 6f, (i * 3 + j * 2) % 9 / 8f);
            shop.l[i] = rect("price" + i, shop.themes[i]).transform;
            text("label", shop.l[i], "");
        }
        shop.selectedTheme = rect("selected", themes).transform;
        for (int j = 0; j < 5; j++)
            image("c" + j, shop.selectedTheme);

        // A shape equips; its overlay, child 0, buys it while it takes clicks; child 1 is its label.
        shop.shapeSpikes = shapes;
        for (int i = 0; i < 5; i++)
        {
            int k = i;
            Transform s = button("shape" + i, shapes, null, () => shop.setShapeSpike(k));
            button("buy_shape" + i, s, null, () => shop.onBuyShapeSpike(k));
            text("label", s, "");
        }
        shop.lightning = new[] { rect("preview", shapes.GetChild(4)).AddComponent<ParticleSystem>() };

        shop.powers = powers;
        power("slowtime", powers, shop, 0);
        power("coin2x", powers, shop, 1);
        Transform life = rect("life", powers).transform;
        image("icon", life);
        text("title", life, "+1 Life");
        button("buy_life", life, "Buy ($ 200)", () => shop.onBuyPowers(2));
        text("total", life, "");

        // Prompts: child 0 of pan_msg is the reset prompt, child 1 the quit prompt.
        Image back = image("pan_msg", c);
        back.color = new Color(1, 1, 1, 0);
        pm.pan_msg = back.transform;
        pm.speed = 10;
        foreach (string q in new[] { "reset", "quit" })
        {
            Transform t = rect(q + "_prompt", back.transform).transform;
            t.localPosition = new Vector3(0, -640, 0);
            text("question", t, q == "reset" ? "Reset all progress?" : "Quit the game?");
        }
        button("reset_yes", back.transform.GetChild(0), "YES", pm.onResetYes);
        button("reset_no", back.transform.GetChild(0), "NO", pm.onResetNo);
        button("quit_yes", back.transform.GetChild(1), "YES", pm.onQuitYes);
        button("quit_no", back.transform.GetChild(1), "NO", pm.onQuitNo);

        can.MSG = rect("MSG", c).transform;
        can.msg = msgPrefab(prefabs);

        GameObject tutorial = image("tutorial", c).gameObject;
        tutorial.AddComponent<Button>().onClick.AddListener(() => tutorial.SetActive(false));
        text("label", tutorial.transform, "Swipe or tap the arrows to move one tile and dodge the traps. Tap to close.");

        can_static_manager cs = make("can_static", null).AddComponent<can_static_manager>();
        cs.RHighScore = rh;
        cs.LHighScore = lh;
        cs.title = title;
        cs.bestScore = best;
        cs.dollorTxt = money;
        cs.dollor = dollor;
        cs.onlyFirstTime = tutorial;
    }

    /// <summary>
    /// A power in the shop. Children: icon, title, upgrade button, buy button, level markers (five
    /// markers, then the price and level labels), total.
    /// </summary>
    static void power(string name, Transform powers, PanShop shop, int i)
    {
        Transform p = rect(name, powers).transform;
        image("icon", p);
        text("title", p, "");
        button("upgrade_" + name, p, "Upgrade", () => shop.onUpgradePowers(i));
        button("buy_" + name, p, "", () => shop.onBuyPowers(i));
        Transform levels = rect("levels", p).transform;
        for (int k = 0; k < 5; k++)
            image("lv" + k, levels).transform.localPosition = new Vector3(k * 60, 0, 0);
        text("lvl_price", levels, "");
        text("lvl", levels, "");
        text("total", p, "");
    }

    /// <summary>
    /// Trap_Game and Linear. The player stands at (0, 0.5, 0); pos holds the grid's cells in the
    /// order the rounds fill it: 2x2, then the cells that make 3x3, 4x4 and 5x5.
    /// </summary>
    static void game(bool linear)
    {
        // Prefabs sit under an inactive holder so they do not run.
        Transform prefabs = make("prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        Transform msg = msgPrefab(prefabs);
        Transform[] tiles = { tile(prefabs, ele[0]), tile(prefabs, ele[1]) };
        Transform[] traps = { spike(prefabs, .3f), spike(prefabs, .6f), spike(prefabs, .9f), particleTrap(prefabs, "fire", ele[5], false), particleTrap(prefabs, "lightning", ele[7], true) };

        // Markers only, so inactive.
        GameObject pos = make("pos", null);
        pos.SetActive(false);
        for (int k = 0; k < 5; k++)
            for (int x = 0; x <= k; x++)
                for (int z = 0; z <= k; z++)
                    if (x == k || z == k)
                        make("p", pos.transform).transform.position = new Vector3(x, 0, z);
        GameObject TILES = make("TILES", null);
        GameObject SPIKES = make("SPIKES", null);

        // BoxCollider 1 is the trigger box; AudioSource 0 is the tap and 1 the coin.
        GameObject player = make("player", null);
        player.transform.position = new Vector3(0, .5f, 0);
        player.AddComponent<MeshRenderer>().sharedMaterial = ele[3];
        BoxCollider body = player.AddComponent<BoxCollider>();
        BoxCollider feel = player.AddComponent<BoxCollider>();
        body.size = feel.size = new Vector3(.9f, .9f, .9f);
        feel.isTrigger = true;
        player.AddComponent<AudioSource>();
        player.AddComponent<AudioSource>();
        PlayerMovementManager p = player.AddComponent<PlayerMovementManager>();
        p.MaxMovement = 1;
        p.dieingTime = 1.5f;
        p.reviveTime = 3;
        p.msg = msg;
        p.afterDie = make("afterDie", null);
        p.afterDie.AddComponent<ParticleSystem>();

        CamManager cam = make("cam", null).AddComponent<CamManager>();
        cam.places = new[] { new Vector3(.5f, 6, -4), new Vector3(1, 7, -5), new Vector3(1.5f, 8, -6), new Vector3(2, 9, -7) };
        cam.transform.position = cam.places[0];
        cam.speed = 2;

        // HUD: AudioSource 0 is the tap and 1 the theme.
        GameObject hud = rect("HUD", null);
        hud.AddComponent<AudioSource>();
        hud.AddComponent<AudioSource>();
        UIManager u = hud.AddComponent<UIManager>();
        Transform h = hud.transform;
        p.uim = hud;
        u.player = player;
        u.refillSlowMotionTime = 10;
        u.refillCoin2xTime = 10;
        u.txt = text("timer", h, "0 s");
        u.btn_pause = button("btn_pause", h, "PAUSE", u.onPause).gameObject;
        u.btn_slowmotion = powerButton("slowtime", h, u.onSlowMotion);
        u.btn_coin2x = powerButton("coin2x", h, u.onCoin2x);
        u.control = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            Transform k = rect("controls" + i, h).transform;
            button("up" + i, k, "UP", p.onU);
            button("down" + i, k, "DOWN", p.onD);
            button("left" + i, k, "LEFT", p.onL);
            button("right" + i, k, "RIGHT", p.onR);
            u.control[i - 1] = k.gameObject;
        }
        Transform pause = rect("pause", h).transform;
        u.pan_pause = pause.gameObject;
        button("resume", pause, "RESUME", u.onResume);
        button("pause_home", pause, "HOME", u.onPauseHome);
        Transform over = rect("gameover", h).transform;
        u.pan_gameover = p.pan_gameover = over.gameObject;
        u.txt_score = text("score", over, "");
        u.txt_h_Score = text("high", over, "");
        u.txt_money = text("payout", over, "");
        button("home", over, "HOME", u.onGameOverHome);
        button("restart", over, "RESTART", u.onRestart);
        u.btn_revive = button("revive", over, "REVIVE", u.onRevive);
        u.btn_revive.GetComponent<Button>().onClick.AddListener(p.onReborn);
        u.MSG = p.MSG = rect("MSG", h).transform;
        u.msg = msg;

        GameObject events = make("EventSystem", null);
        events.AddComponent<EventSystem>();
        swipe sw = events.AddComponent<swipe>();
        sw.player = player.transform;
        sw.fingure = image("finger", h);
        sw.arrows = image("arrows", h);

        // Coins: their collider is not a trigger, so only the player's trigger box reports one.
        Vector3[] coins = { new Vector3(1, .5f, 0), new Vector3(1, .5f, 1), new Vector3(2, .5f, 2) };
        for (int i = 0; i < coins.Length; i++)
        {
            GameObject g = make("coin" + i, null);
            g.tag = "coin";
            g.transform.position = coins[i];
            g.transform.localScale = new Vector3(.5f, .5f, .5f);
            g.AddComponent<MeshRenderer>().sharedMaterial = ele[4];
            g.AddComponent<BoxCollider>();
            g.AddComponent<coin>();
            Rotation r = g.AddComponent<Rotation>();
            r.y = true;
            r.speed = 90;
        }

        GameObject plat = make("platform", null);
        if (linear)
        {
            PlatformLinearManager pl = plat.AddComponent<PlatformLinearManager>();
            pl.TILES = TILES;
            pl.SPIKES = SPIKES;
            pl.pos = pos;
            pl.cam = cam.gameObject;
            pl.player = player;
            pl.tiles = tiles;
            pl.traps = traps;
            pl.roundTime = 10;
            // The trigger boxes wait at y = -1, under the tiles; the follow box and AntiTrigger
            // start inactive.
            SpikesLinearManager sl = make("triggers", null).AddComponent<SpikesLinearManager>();
            sl.player = player.transform;
            sl.plat = plat;
            sl.speed = 1;
            sl.t_follow = trigger("t_follow", sl.transform, 0, 0);
            sl.t_h_left = trigger("t_h_left", sl.transform, 0, 0);
            sl.t_h_right = trigger("t_h_right", sl.transform, 1, 0);
            sl.t_v_down = trigger("t_v_down", sl.transform, 0, 0);
            sl.t_v_up = trigger("t_v_up", sl.transform, 0, 1);
            sl.t_follow.gameObject.SetActive(false);
            sl.AntiTrigger = make("AntiTrigger", sl.transform).transform;
            sl.AntiTrigger.gameObject.SetActive(false);
        }
        else
        {
            PlatformManager pm = plat.AddComponent<PlatformManager>();
            pm.TILES = TILES;
            pm.SPIKES = SPIKES;
            pm.pos = pos;
            pm.cam = cam.gameObject;
            pm.player = player;
            pm.tiles = tiles;
            pm.traps = traps;
            pm.roundTime = 10;
            SPIKES.AddComponent<SpikesManager>().plat = plat;
        }
    }

    /// <summary>A tile, raised from y = -1 to 0 by TileShowUpAnimation.</summary>
    static Transform tile(Transform prefabs, Material m)
    {
        GameObject t = make("tile", prefabs);
        t.tag = "tile";
        t.transform.localScale = new Vector3(1, .5f, 1);
        t.AddComponent<MeshRenderer>().sharedMaterial = m;
        t.AddComponent<BoxCollider>();
        t.AddComponent<TileShowUpAnimation>().speed = 2;
        return t.transform;
    }

    /// <summary>
    /// A trap's box reaches 0.8 above and below its centre: idle (-1) it overlaps its own tile,
    /// at the peek (-0.8) it stays under the player, and active (0) it meets the player.
    /// </summary>
    static void trapBox(GameObject g)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.isTrigger = true;
        b.size = new Vector3(1, 1.6f, 1);
    }

    /// <summary>A spike: AudioSources 0 and 1 sound the strike and the sink; child 0 is its body.</summary>
    static Transform spike(Transform prefabs, float width)
    {
        GameObject s = make("spike", prefabs);
        trapBox(s);
        s.AddComponent<AudioSource>();
        s.AddComponent<AudioSource>();
        s.AddComponent<SpikeAnimation>();
        s.AddComponent<TileAnimation>();
        GameObject body = make("body", s.transform);
        body.transform.localScale = new Vector3(width, 1, width);
        body.AddComponent<MeshRenderer>().sharedMaterial = ele[2];
        return s.transform;
    }

    /// <summary>
    /// Fire or lightning: the root holds the particle material, child 0 is the box that rises and
    /// tints its tile, and lightning strikes from child 1.
    /// </summary>
    static Transform particleTrap(Transform prefabs, string name, Material m, bool lightning)
    {
        GameObject r = make(name, prefabs);
        r.AddComponent<MeshRenderer>().sharedMaterial = m;
        r.AddComponent<AudioSource>();
        r.AddComponent<AudioSource>();
        FireTrapAnimation f = lightning ? r.AddComponent<LightingTrapAnimation>() : r.AddComponent<FireTrapAnimation>();
        GameObject box = make("box", r.transform);
        trapBox(box);
        box.AddComponent<TileParticleAimation>();
        if (lightning)
        {
            GameObject strike = make("strike", r.transform);
            strike.tag = "lightStrike";
            f.effect = strike.AddComponent<ParticleSystem>();
        }
        else
        {
            f.effect = r.AddComponent<ParticleSystem>();
        }
        return r.transform;
    }

    static Transform trigger(string name, Transform parent, float x, float z)
    {
        GameObject t = make(name, parent);
        t.transform.position = new Vector3(x, -1, z);
        t.AddComponent<BoxCollider>().isTrigger = true;
        t.AddComponent<Trigger>();
        return t.transform;
    }

    /// <summary>A power button of the HUD: child 0 the bar (Image and Button), 1 its icon, 2 its label.</summary>
    static GameObject powerButton(string name, Transform hud, UnityAction use)
    {
        Transform b = rect(name, hud).transform;
        button("use_" + name, b, null, use);
        image("icon", b);
        text("label", b, "");
        return b.gameObject;
    }

    /// <summary>The message prefab: MessageAnimation, with its Text as child 0.</summary>
    static Transform msgPrefab(Transform prefabs)
    {
        GameObject m = rect("msg", prefabs);
        m.AddComponent<MessageAnimation>();
        text("text", m.transform, "");
        return m.transform;
    }

    static GameObject make(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        return g;
    }

    static GameObject rect(string name, Transform parent)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent, false);
        return g;
    }

    static Text text(string name, Transform parent, string s)
    {
        Text t = rect(name, parent).AddComponent<Text>();
        t.text = s;
        return t;
    }

    static Image image(string name, Transform parent)
    {
        return rect(name, parent).AddComponent<Image>();
    }

    /// <summary>A button, with its label as child 0 unless label is null.</summary>
    static Transform button(string name, Transform parent, string label, UnityAction onClick)
    {
        Image i = image(name, parent);
        i.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
        if (label != null)
            text("label", i.transform, label);
        return i.transform;
    }
}
