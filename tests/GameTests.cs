/*
 * Xunit tests that play the game through the example host's text commands and check the scripts'
 * statics, the scene objects, the saved preferences file and the printed output. Every test runs
 * on one shared engine and one set of static fields, so parallel runs are switched off, and the
 * constructor resets the statics and sends Console output into a buffer. Helpers turn a
 * world-space aim into "mouse" screen coordinates, step frames with "run" and find objects by tag
 * or name. Many asserted numbers follow from the layout built in Scenes.GameScene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program: no preferences, the scripts' statics at their
/// first values, "Menu" loaded by the example; then it plays through the example's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Console output is redirected here in the constructor, so tests can check the "sound:" lines
    /// and other prints.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // These statics persist from test to test, so each is reset before a new run.
        ScoreManager.scoreCount = ScoreManager.hiScoreCount = ScoreManager.StatsScore = ScoreManager.NewStatScore = 0;
        ScoreManager.Money = ScoreManager.moneySaved = ScoreManager.Jumps = ScoreManager.Deaths = 0;
        playerController.dead = PauseMenu.GameIsPaused = DeathScreen.DeathScreenActive = MaterialSwapper.WallPower = false;
        Application.quitRequested = false;
        Time.timeScale = 1;
        Console.SetOut(output);
        // An empty preferences file makes this run behave as a first run.
        Saved("");
    }

    /// <summary>
    /// Starts the program anew with these preferences saved.
    /// </summary>
    static void Saved(string prefs)
    {
        // Setting path drops the cached values, so the next read comes from this new file.
        PlayerPrefs.path = Path.GetTempFileName();
        File.WriteAllText(PlayerPrefs.path, prefs);
        // Loading "Menu" again destroys every object of the previous scene.
        Host.Start();
    }

    static void Do(params string[] commands) => Array.ForEach(commands, Host.Do);
    static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
    /// <summary>
    /// Find returns only active objects, and the implicit bool is false for null, so this tells
    /// whether the named panel is shown.
    /// </summary>
    static bool Up(string panel) => GameObject.Find(panel);
    static string Prefs => File.ReadAllText(PlayerPrefs.path);
    static Transform Player => Tagged("Player").transform;

    /// <summary>
    /// Holds the mouse down at dx, dy world units from the player for some frames.
    /// </summary>
    static void Aim(float dx, float dy)
    {
        // The camera stub shows 10 units over 600 pixels, so one unit is 60 pixels from the centre
        // at 400, 300. With the player at x -3, the camera at 0 and dx 0, the mouse x is 400 +
        // (-3) * 60 = 220.
        var at = Player.position - Camera.main.transform.position;
        // Twenty frames let the scripts see the held button and set up the aim before any release.
        Do(FormattableString.Invariant($"mouse {400 + (at.x + dx) * 60} {300 + (at.y + dy) * 60}"), "press", "run 20");
    }

    static void Jump(float dx, float dy, int frames)
    {
        Aim(dx, dy);
        Do("release", "run " + frames);
    }

    /// <summary>
    /// The first frame gives the menu scripts Awake and Start; the 30 frames after the click let
    /// the load finish and the game scene start.
    /// </summary>
    static void StartGame() => Do("run 1", "click StartGame", "run 30");

    // From the start platform onto the first platform.
    static void JumpOntoPlatform() => Jump(-0.5f, -2.27f, 120);

    /// <summary>
    /// Aiming 2 right and 0.5 down sends the player up and to the left into the wall at -6.5.
    /// </summary>
    static void DieAgainstTheWall() => Jump(2, -0.5f, 40);

    /// <summary>
    /// Lifts the player high above the scene, as a climb would, and lets the camera follow.
    /// </summary>
    static void Climb()
    {
        // Moving the player straight up, with no jump, lets the camera, generator and destroy
        // point follow over 40 frames.
        Player.position = new Vector3(-3, 30);
        Do("run 40");
    }

    static void At(float x, float y, GameObject o)
    {
        Assert.Equal(x, o.transform.position.x, 2);
        Assert.Equal(y, o.transform.position.y, 2);
    }

    /// <summary>
    /// Ordered by height, so index 0 is the lowest platform.
    /// </summary>
    static PlatformDestroyer[] Platforms => UnityEngine.Object.FindObjectsOfType<PlatformDestroyer>().OrderBy(p => p.transform.position.y).ToArray();

    [Fact]
    public void Menu_opens_and_loads_the_saved_stats_or_keeps_its_defaults()
    {
        // With no HighScore key saved, the value already in memory is kept.
        ScoreManager.hiScoreCount = 7;
        Do("run 1");
        Assert.True(Up("menuUI"));
        Assert.Equal(7, ScoreManager.hiScoreCount);

        Saved("HighScore=12\nTotalHeight=30\nTotalJumps=4\nTotalDeaths=2\nMoneySaved=10");
        Do("run 1");
        Assert.Equal((12f, 30f, 30f, 4, 2, 10f), (ScoreManager.hiScoreCount, ScoreManager.NewStatScore, ScoreManager.StatsScore, ScoreManager.Jumps, ScoreManager.Deaths, ScoreManager.Money));
    }

    [Fact]
    public void Statistics_show_the_saved_totals_after_a_restart()
    {
        Saved("TotalHeight=30\nTotalJumps=4\nTotalDeaths=2\nMoneySaved=10");
        Do("run 1", "click Statistics", "run 1");
        Assert.True(Up("statsUI") && !Up("menuUI"));
        // Only the labels of the active stats panel are live, in the order Scenes.Menu made them.
        Assert.Equal(new[] { "Total Height Reached: 30m", "Total Jumps: 4", "Total Deaths: 2", "Money: 10$" },
            UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text));
    }

    [Fact]
    public void Start_game_loads_the_game_scene_unpaused()
    {
        PauseMenu.GameIsPaused = true;
        Do("run 1", "click StartGame", "run 1");
        Assert.Equal("GameScene", Engine.scene);
        Assert.False(PauseMenu.GameIsPaused);
        Assert.NotNull(Tagged("Player"));
    }

    [Fact]
    public void Shop_opens()
    {
        Do("run 1", "click Shop");
        Assert.True(Up("shopUI") && !Up("menuUI"));
    }

    [Fact]
    public void Reset_stats_clears_the_preferences_and_totals_and_reloads_the_menu()
    {
        Saved("HighScore=12\nTotalHeight=30\nTotalJumps=4\nTotalDeaths=2\nMoneySaved=10");
        Do("run 1");
        var menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        Do("click ResetStats", "run 2");
        // DeleteAll clears the values and saves, which writes an empty file.
        Assert.Equal("", Prefs);
        Assert.Equal((0f, 0f, 0f, 0, 0, 0f, 0f), (ScoreManager.hiScoreCount, ScoreManager.NewStatScore, ScoreManager.StatsScore, ScoreManager.Jumps, ScoreManager.Deaths, ScoreManager.Money, ScoreManager.moneySaved));
        // The old MainMenu was destroyed by the reload and now compares equal to null.
        Assert.True(menu == null && Up("menuUI"));
    }

    [Fact]
    public void Aiming_shows_the_arrow_and_circle_sized_and_turned_by_the_pull_in_slow_motion()
    {
        StartGame();
        Aim(0, -2);
        var p = Player.position;
        At(p.x, p.y - 2, Tagged("PointA"));
        At(p.x, p.y + 2, Tagged("PointB"));
        var arrow = Tagged("Arrow");
        Assert.True(arrow.GetComponent<Renderer>().enabled && Tagged("Circle").GetComponent<Renderer>().enabled);
        // The scale is 0.01 plus the base-2 log of one plus half the pull distance, times 2. A
        // pull of 2 gives 0.01 + 2 * log2(2) = 2.01.
        Assert.Equal(0.01f + Mathf.Log(1 + Mathf.Abs(Vector3.Distance(p, Tagged("PointA").transform.position)) / 2, 2) * 2, arrow.transform.localScale.x, 4);
        Assert.Equal(arrow.transform.localScale.x, Tagged("Circle").transform.localScale.x);
        Assert.Equal(-90, arrow.transform.eulerAngles.z, 3);
        // Aiming slows time to 0.2 of normal.
        Assert.Equal(0.2f, Time.timeScale);
        Do("release");
    }

    [Fact]
    public void Launch_throws_the_player_opposite_the_pull_capped_at_maxdistance()
    {
        StartGame();
        Jump(0, -5, 1);
        var velocity = Tagged("Player").GetComponent<Rigidbody2D>().velocity;
        // Power 4 times the capped pull of 3, along the pull that includes PointA's depth of -0.8.
        Assert.Equal(12 * 5 / Mathf.Abs(new Vector3(0, 5, 0.8f).magnitude) - 9.81f / 60, velocity.y, 3);
        Assert.Equal(0, velocity.x, 3);
        Assert.Equal(1, ScoreManager.Jumps);
        Assert.Contains("TotalJumps=1", Prefs);
        Assert.Contains("sound: Jump", output.ToString());
        Assert.Equal(1, Time.timeScale);
        Assert.False(Player.GetComponent<playerController>().JumpReady);
        Assert.False(Tagged("Arrow").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void Landing_on_the_start_platform_or_a_platform_makes_the_next_jump_ready()
    {
        StartGame();
        Jump(0, -1, 80);
        Assert.Equal(0, Player.position.y, 2);
        Assert.True(Player.GetComponent<playerController>().JumpReady);
        output.GetStringBuilder().Clear();
        JumpOntoPlatform();
        Assert.Equal(Platforms[0].transform.position.y + 0.5f, Player.position.y, 2);
        Assert.True(Player.GetComponent<playerController>().JumpReady);
        // Only two sounds are printed across the jump and the landing, because the buffer was
        // cleared after the first jump.
        Assert.Equal("sound: Jump\nsound: playerHit\n", output.ToString());
    }

    [Fact]
    public void Wall_power_up_makes_the_walls_hold_the_player_for_five_seconds_of_game_time()
    {
        StartGame();
        Aim(1.25f, -1.2f);
        Do("release");
        int frames = 0;
        // Counts the frames after release until the power-up wall is reached.
        for (; !MaterialSwapper.WallPower; frames++)
        {
            Do("run 1");
        }
        // Brings the total since release up to 40 frames, whatever the count above was.
        Do("run " + (40 - frames));
        Assert.True(Player && Player.GetComponent<playerController>().JumpReady);
        Assert.Equal(-5.75f, Player.position.x, 2);
        Assert.Contains("sound: playerHit", output.ToString());
        Assert.Equal("Danger1", GameObject.Find("Wall").GetComponent<Renderer>().material.name);
        // These frames plus the earlier ones end 290 frames after the power came on, still under
        // five seconds of 1/60 s frames; the next 15 pass the 300 mark.
        Do("run " + (250 + frames));
        Assert.True(MaterialSwapper.WallPower);
        Do("run 15");
        Assert.False(MaterialSwapper.WallPower || !Player.GetComponent<playerController>().DangerWall);
        Assert.Equal("Danger", GameObject.Find("Wall").GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void A_wall_kills_without_the_power_up()
    {
        StartGame();
        DieAgainstTheWall();
        Assert.True(playerController.dead && !Tagged("Player"));
        Assert.Equal(1, ScoreManager.Deaths);
    }

    [Fact]
    public void Death_by_lava_saves_the_run_and_shows_the_death_screen()
    {
        StartGame();
        JumpOntoPlatform();
        float score = ScoreManager.scoreCount;
        Do("run 600");
        Assert.True(playerController.dead && !Tagged("Player"));
        // A lava death saves a third of the height as money and adds the height to both stats
        // totals.
        Assert.Equal((1, score / 3, score, score), (ScoreManager.Deaths, ScoreManager.moneySaved, ScoreManager.StatsScore, ScoreManager.NewStatScore));
        Assert.Contains(FormattableString.Invariant($"TotalHeight={score:R}"), Prefs);
        Assert.Contains(FormattableString.Invariant($"MoneySaved={score / 3:R}"), Prefs);
        Assert.Contains("TotalDeaths=1", Prefs);
        Assert.EndsWith("sound: death\n", output.ToString());
        Assert.True(Up("DeathScreenUI"));
        Assert.Equal("Money: 1$", GameObject.Find("GoldText").GetComponent<Text>().text);
        // The death screen stops time and the lava's acceleration.
        Assert.Equal((0f, 0f), (Time.timeScale, RisingDanger.lavaAcc));
    }

    [Fact]
    public void Play_again_starts_a_new_run_with_time_running()
    {
        StartGame();
        DieAgainstTheWall();
        Do("click PlayAgain", "run 30");
        Assert.True(Tagged("Player") && !playerController.dead && !Up("DeathScreenUI"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Tagged("Danger").transform.position.y > -6);
    }

    [Fact]
    public void Escape_pauses_and_resumes_but_not_while_the_death_screen_is_up()
    {
        StartGame();
        Do("key Escape", "run 1");
        float lava = RisingDanger.lavaAcc;
        Do("run 10");
        Assert.True(Up("pauseMenuUI") && PauseMenu.GameIsPaused);
        Assert.Equal((0f, lava), (Time.timeScale, RisingDanger.lavaAcc));
        Do("key Escape", "run 10");
        Assert.False(Up("pauseMenuUI") || PauseMenu.GameIsPaused);
        Assert.True(Time.timeScale == 1 && RisingDanger.lavaAcc > lava);
        DieAgainstTheWall();
        Do("key Escape", "run 1");
        Assert.False(Up("pauseMenuUI") || PauseMenu.GameIsPaused);
    }

    [Fact]
    public void Pause_menu_restarts_with_slow_lava_and_the_high_score_kept_goes_to_the_menu_and_quits()
    {
        ScoreManager.hiScoreCount = 9;
        StartGame();
        Do("run 100", "key Escape", "run 1", "click ResetScore", "run 2");
        Assert.Equal("GameScene", Engine.scene);
        Assert.Equal(9f, ScoreManager.hiScoreCount);
        // One frame after the restart, the expected value is 0.01 plus a single step of 0.0025,
        // the same form the lava test uses.
        Assert.Equal(0.0125f, RisingDanger.lavaAcc, 4);
        Do("key Escape", "run 1", "click LoadMenu", "run 1");
        Assert.Equal(("Menu", 1f), (Engine.scene, Time.timeScale));
        StartGame();
        Assert.True(RisingDanger.lavaAcc > 0.05f);
        Do("key Escape", "run 1", "click QuitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Score_and_high_score_follow_the_height_climbed()
    {
        StartGame();
        JumpOntoPlatform();
        float height = Player.position.y - Tagged("StartPos").transform.position.y;
        Assert.Equal(height, ScoreManager.scoreCount);
        Assert.Equal("Score: " + Mathf.Round(height) + "m", GameObject.Find("scoreText").GetComponent<Text>().text);
        Assert.Equal("High Score: " + Mathf.Round(ScoreManager.hiScoreCount) + "m", GameObject.Find("hiScoreText").GetComponent<Text>().text);
        Assert.True(ScoreManager.hiScoreCount > height);
        Assert.Contains(FormattableString.Invariant($"HighScore={ScoreManager.hiScoreCount:R}"), Prefs);
        Assert.StartsWith("Lava Speed: 0.", GameObject.Find("LavaSpeed").GetComponent<Text>().text);
    }

    [Fact]
    public void Platforms_come_from_the_pool_above_the_camera_within_the_width_as_it_climbs_and_the_pool_grows()
    {
        StartGame();
        var platforms = Platforms;
        Assert.Equal(3, platforms.Length);
        // New platforms appear at or above the generation point, 7 above the camera.
        Assert.True(platforms[2].transform.position.y >= 7);
        for (int i = 1; i < platforms.Length; i++)
        {
            var step = platforms[i].transform.position - platforms[i - 1].transform.position;
            // Gaps of 2 to 2.2 plus the platform's 0.5 height give steps of 2.5 to 2.7.
            Assert.InRange(step.y, 2.5f, 2.7f);
            // Each x moves at most maxWidthChange, 0.2, from the previous platform's x.
            Assert.InRange(step.x, -0.2f, 0.2f);
        }
        // With a large width change, only the MaxWidthPoint limit of 4.5 bounds x.
        UnityEngine.Object.FindObjectOfType<PlatformGenerator>().maxWidthChange = 10;
        Climb();
        Assert.All(Platforms, p => Assert.InRange(p.transform.position.x, -4.5f, 4.5f));
        Assert.True(Platforms.Last().transform.position.y >= Camera.main.transform.position.y + 7);
        Assert.True(Platforms.Length > 3);
    }

    [Fact]
    public void Rotation_mode_tilts_platforms_at_fixed_x_with_double_gaps()
    {
        Do("run 1", "click StartGame", "run 1");
        UnityEngine.Object.FindObjectOfType<PlatformGenerator>().RotationTrue = true;
        Do("run 30");
        var platforms = Platforms;
        // Gaps double in rotation mode: 2 * 2.5 = 5 to 2 * 2.7 = 5.4.
        Assert.InRange(platforms[0].transform.position.y, 5, 5.4f);
        Assert.InRange(platforms[1].transform.position.y - platforms[0].transform.position.y, 5, 5.4f);
        Climb();
        Assert.All(Platforms, p => Assert.Contains(p.transform.position.x, new[] { -20f, 5, 30 }));
        Assert.All(Platforms, p => Assert.Contains(p.transform.eulerAngles.z, new[] { 0f, 45, -45, 90 }));
        Assert.Contains(Platforms, p => p.transform.eulerAngles.z != 0);
    }

    [Fact]
    public void Platforms_below_the_destroy_point_go_back_to_the_pool()
    {
        StartGame();
        var first = Platforms;
        Climb();
        float bottom = GameObject.Find("PlatformDestroyPoint").transform.position.y;
        Assert.All(Platforms, p => Assert.True(p.transform.position.y >= bottom));
        // The lowest platform of the start is reused after the climb, so it came back to the pool
        // rather than being destroyed.
        Assert.Contains(first[0], Platforms);
    }

    [Fact]
    public void Lava_rises_faster_over_time_and_never_lags_more_than_its_offset()
    {
        StartGame();
        var lava = Tagged("Danger").transform;
        float start = lava.position.y;
        Do("run 100");
        float first = lava.position.y - start;
        Do("run 100");
        Assert.True(lava.position.y - start > 3 * first);
        // The expected value grows by 0.0025 for each of 229 frames on top of 0.01.
        Assert.Equal(0.01f + 0.0025f * 229, RisingDanger.lavaAcc, 3);
        Player.position = new Vector3(-3, 30);
        Do("run 1");
        // After the player is moved up, a single frame brings the lava back to within its offset
        // of 6.
        Assert.True(lava.position.y >= Player.position.y - 6);
    }

    [Fact]
    public void Camera_follows_the_player_height()
    {
        StartGame();
        JumpOntoPlatform();
        Do("run 60");
        // The camera keeps x 0 and matches the player's height.
        At(0, Player.position.y, Camera.main.gameObject);
    }

    [Fact]
    public void Sounds_load_from_resources_and_play_by_name_and_an_unknown_name_plays_nothing()
    {
        StartGame();
        output.GetStringBuilder().Clear();
        SoundManager.PlaySound("death");
        // Names are case-sensitive here: "Death" finds no clip and prints nothing.
        SoundManager.PlaySound("Death");
        Assert.Equal("sound: death\n", output.ToString());
    }
}
