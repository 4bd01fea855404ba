// Stands in for the engine's scene files, which are not written: builds in code the two scenes
// that the scripts load by name, with the objects, tags and inspector values they look up.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The panels of the loaded scene, and its on-screen buttons: each calls a script's method.
    /// </summary>
    public static List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Host.Click looks an entry up by method name, then calls that method on the entry's script.
    /// </summary>
    public static List<(GameObject panel, MonoBehaviour script, string method)> buttons = new List<(GameObject, MonoBehaviour, string)>();

    /// <summary>
    /// Must run before Engine.Load, which looks the builder up by name.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["Menu"] = Menu;
        SceneManager.builders["GameScene"] = GameScene;
    }

    /// <summary>
    /// The parent is set before the position, so x and y are taken as world coordinates and stored
    /// as an offset from the parent. The GenerationPoint, made at the camera's 0, 0 with y 7, stays
    /// 7 above the camera as it moves.
    /// </summary>
    static GameObject Make(string name, string tag, float x, float y, Transform parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static BoxCollider2D Box(GameObject o, float width, float height)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// A button is reachable only while its panel is active, so panels made with up false hide
    /// their buttons until a script shows them.
    /// </summary>
    static GameObject Panel(string name, bool up, MonoBehaviour script, params string[] methods)
    {
        var panel = new GameObject(name);
        panel.SetActive(up);
        panels.Add(panel);
        foreach (var method in methods)
        {
            buttons.Add((panel, script, method));
        }
        return panel;
    }

    /// <summary>
    /// Labels are children of the panel, so they are found and read only while their panel is
    /// active.
    /// </summary>
    static Text Label(GameObject panel, string name) => Make(name, "Untagged", 0, 0, panel.transform).AddComponent<Text>();

    static void Menu()
    {
        // The lists are static and outlive a scene load, so the previous scene's entries are
        // dropped here.
        panels.Clear();
        buttons.Clear();
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.menuUI = Panel("menuUI", true, menu, "StartGame", "Statistics", "Shop", "ResetStats");
        menu.statsUI = Panel("statsUI", false, menu);
        menu.shopUI = Panel("shopUI", false, menu);
        var stats = new GameObject("StatsManager").AddComponent<StatsManager>();
        stats.TotalHeight = Label(menu.statsUI, "TotalHeight");
        stats.TotalJumps = Label(menu.statsUI, "TotalJumps");
        stats.TotalDeaths = Label(menu.statsUI, "TotalDeaths");
        stats.TotalMoney = Label(menu.statsUI, "TotalMoney");
    }

    static void GameScene()
    {
        panels.Clear();
        buttons.Clear();
        var camera = Make("Main Camera", "MainCamera", 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<SmoothCamera2D>();
        var generationPoint = Make("GenerationPoint", "Untagged", 0, 7, camera.transform);
        Make("PlatformDestroyPoint", "Untagged", 0, -7, camera.transform);

        Make("PointA", "PointA", 0, 0).AddComponent<MouseFollow>();
        Make("PointB", "PointB", 0, 0);
        // The arrow and circle start hidden; the aiming test expects both renderers enabled while
        // the mouse is held.
        Make("Arrow", "Arrow", 0, 0).AddComponent<Renderer>().enabled = false;
        Make("Circle", "Circle", 0, 0).AddComponent<Renderer>().enabled = false;
        // The player's box of 0.5 reaches down to y -0.25.
        var player = Make("Player", "Player", -3, 0);
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.5f, 0.5f);
        player.AddComponent<playerController>();
        // StartPos, centred at -0.5 and 0.5 high, has its top at -0.25. The player at y 0 only
        // touches it: Overlaps needs a gap of 0.5 to be less than (0.5 + 0.5) / 2, so there is no
        // overlap at the start.
        Box(Make("StartPos", "StartPos", 0, -0.5f), 12, 0.5f);
        // A trigger box does not stop the player; it sends OnTriggerEnter2D instead.
        Box(Make("PowerUp", "PowerUpWall", -4.5f, 1), 1, 1).isTrigger = true;

        // The template stays inactive, so Engine.Live skips it and it never updates or collides.
        // Instantiate copies activeSelf, so copies also start inactive.
        var platform = Make("Platform", "Platform", 0, 0);
        Box(platform, 3, 0.5f);
        platform.AddComponent<PlatformDestroyer>();
        platform.SetActive(false);
        var pool = new GameObject("ObjectPooler").AddComponent<ObjectPooler>();
        pool.pooledObject = platform;
        // The pool starts with three platforms; the tests expect three at the start and more after
        // a climb.
        pool.pooledAmount = 3;
        var generator = Make("PlatformGenerator", "Untagged", 0.5f, 0).AddComponent<PlatformGenerator>();
        generator.thePlatform = platform;
        generator.generationPoint = generationPoint.transform;
        generator.theObjectPool = pool;
        generator.distanceBetweenHeightMin = 2;
        generator.distanceBetweenHeightMax = 2.2f;
        generator.maxWidthChange = 0.2f;
        // MaxWidthPoint rides 4.5 right of the camera; the platform test expects every platform x
        // within -4.5 to 4.5.
        generator.maxWidthPoint = Make("MaxWidthPoint", "Untagged", 4.5f, 0, camera.transform).transform;

        // Lava starts at y -6 with an offset of -6, the same distance the lava test allows between
        // lava and player.
        var lava = Make("Lava", "Danger", 0, -6);
        Box(lava, 20, 1);
        lava.AddComponent<RisingDanger>().m_YOffset = -6;
        var danger = new Material { name = "Danger" };
        var danger1 = new Material { name = "Danger1" };
        // Each wall is 1 wide, so the inner faces are at -6 and 6. The player's half width of 0.25
        // leaves it held at x -5.75 against the left wall.
        foreach (float x in new[] { -6.5f, 6.5f })
        {
            var wall = Make("Wall", "DangerWall", x, 0);
            // A height of 100000 spans 50000 units above and below the wall's centre.
            Box(wall, 1, 100000);
            var swapper = wall.AddComponent<MaterialSwapper>();
            swapper.Object = wall.AddComponent<Renderer>();
            // Both walls share the same two material objects.
            swapper.Danger = danger;
            swapper.Danger1 = danger1;
        }

        var hud = new GameObject("HUD");
        var score = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        score.scoreText = Label(hud, "scoreText");
        score.hiScoreText = Label(hud, "hiScoreText");
        score.XpText = Label(hud, "XpText");
        score.LavaSpeed = Label(hud, "LavaSpeed");
        score.pointsPerSecond = 1;
        score.scoreIncreasing = true;
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        new GameObject("GameManager").AddComponent<GameManager>();
        var pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.pauseMenuUI = Panel("pauseMenuUI", false, pause, "Resume", "LoadMenu", "ResetScore", "QuitGame");
        var death = new GameObject("DeathScreen").AddComponent<DeathScreen>();
        death.DeathScreenUI = Panel("DeathScreenUI", false, death, "PlayAgain");
        // The death panel also gets a LoadMenu button on the PauseMenu script. While the death
        // screen is up and the pause panel is down, "click LoadMenu" reaches this entry.
        buttons.Add((death.DeathScreenUI, pause, "LoadMenu"));
        // GoldText sits on the death panel, so it is shown and found only with it.
        score.GoldText = Label(death.DeathScreenUI, "GoldText");
    }
}
