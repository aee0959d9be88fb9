/*
 * Drives a running GameScene through Run commands ("wait", "axis", "press") and checks level
 * progress, layout and music bands, each enemy type, roamers, the death chaser, mines, wormholes
 * and power-ups. The static helpers fetch components from GameManager on every access, so they
 * always see the current scene after a reload. StartAt, QuietLevel and Place set up the scene,
 * WaitFor polls frame by frame, and ClearLevel ends a level by destroying its enemies. The game
 * records played sounds in Engine.sounds and thrown exceptions in Engine.exceptions; tests clear
 * the sounds before the step they check and end by asserting that no exception was thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Steamworks;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The level jobs: levels, layouts and music, the enemies, roamers, the death chaser, hazards, power-ups.</summary>
public class LevelTests : Play
{
    static SpawnEnemy Levels => GameManager.GetComponent<SpawnEnemy>();
    static LevelTimer Timer => GameManager.GetComponent<LevelTimer>();
    static PowerUpManager PowerUps => GameManager.GetComponent<PowerUpManager>();
    /// <summary>
    /// Copies made with Instantiate carry the "(Clone)" suffix, so this finds the chaser that Timer
    /// spawns and the ones the tests place.
    /// </summary>
    static GameObject Chaser => GameObject.Find("DeathChaser(Clone)");
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    /// <summary>
    /// Scans every Transform in the scene, so it can match objects that have no tag, such as
    /// bullets and mines, by their clone name.
    /// </summary>
    static IEnumerable<GameObject> Named(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name);

    /// <summary>Starts GameScene at a level, as the level select does, and waits until its enemies are all in.</summary>
    static void StartAt(int level)
    {
        CrossData.startingLevel = level;
        SceneManager.LoadScene("GameScene");
        Assert.True(WaitFor(() => Levels.readyForAllSpawn, 15));
    }

    /// <summary>Runs frames until done() holds or the time is up; says whether it holds.</summary>
    static bool WaitFor(Func<bool> done, float seconds)
    {
        // Allows at most seconds * 60 steps of "wait 0.01"; for example, 15 seconds gives up to
        // 900 steps, and the loop stops at the first step where done() holds.
        for (int i = 0; i < seconds * 60 && !done(); i++) Run("wait 0.01");
        // Checks again after the loop, so a condition that became true on the last step still
        // counts as success.
        return done();
    }

    static GameObject Place(GameObject prefab, float x, float y, bool entered = true)
    {
        GameObject go = Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        // Only prefabs with LockEnemyInPlayfield get the flag; other prefabs are returned
        // unchanged. Passing entered: false makes the enemy behave as if it had not yet come into
        // the arena.
        if (go.GetComponent<LockEnemyInPlayfield>() != null) go.GetComponent<LockEnemyInPlayfield>().enteredPlayfield = entered;
        return go;
    }

    /// <summary>Destroys the level's enemies; the level is cleared in the next frames.</summary>
    static void ClearLevel()
    {
        foreach (GameObject enemy in Tagged("Enemy")) Object.Destroy(enemy);
        // Destroy takes effect at the end of the frame, so the short wait lets the game see the
        // empty level and move on before the caller asserts.
        Run("wait 0.05");
    }

    /// <summary>
    /// Leaves one enemy that stays put in a corner (a patroller that has not entered the playfield does not move),
    /// so the level goes on without enemies roaming into the player.
    /// </summary>
    static GameObject QuietLevel()
    {
        foreach (GameObject enemy in Tagged("Enemy")) Object.Destroy(enemy);
        // Placed far from the origin at (12, -5), with entered: false so it stays there, and it
        // still counts as an enemy, so the level does not end.
        return Place(Levels.patroller, 12, -5, entered: false);
    }

    /// <summary>
    /// Sends the axis value and then zero in one Run call, so each call is a single shot and not a
    /// held button.
    /// </summary>
    static void Fire(string axis, int value) => Run($"axis {axis} {value}", $"axis {axis} 0");

    [Fact]
    public void ClearedLevelMovesOnWithTimeBonusHighestLevelAndAchievement()
    {
        StartAt(5);
        PointsManager points = GameManager.GetComponent<PointsManager>();
        // A roamer and the death chaser (which lives only while the player can be hit) are about; a laid spawn
        // still counts as one of the level's enemies.
        Player.GetComponent<iFrameManager>().timer = 0;
        Run("wait 0.05");
        // The roamer starts outside the arena at x = -21 and is not marked as entered; after the
        // level change the test checks that it survives.
        Place(GameManager.GetComponent<RoamerSpawner>().roamer, -21, 3, entered: false);
        Object.Instantiate(Timer.deathChaser, new Vector3(19.5f, 5, 0), Quaternion.identity);
        // The laid spawn is kept and every other enemy is destroyed, so this spawn alone decides
        // when level 5 ends.
        GameObject spawn = Place(Levels.spawner.GetComponent<EnemySpawner>().spawn, 10, 4);
        foreach (GameObject enemy in Tagged("Enemy").Where(e => e != spawn)) Object.Destroy(enemy);
        Run("wait 0.5");
        // Half a second later the level has not moved on, which shows that a laid spawn holds the
        // level open.
        Assert.Equal(5, Levels.levelNumber);
        Assert.NotNull(Chaser);

        // Removing the last enemy ends the level; the time left and the points are read in the
        // same frame, before the bonus is added.
        Object.Destroy(spawn);
        float timeLeft = Timer.levelTimer;
        int before = points.totalPoints;
        Engine.sounds.Clear();
        Run("wait 0.05");
        Assert.Equal(6, Levels.levelNumber);
        // Bonus is ten points per whole second left. For example, with timeLeft 117.05 the range
        // is (int)116.95 * 10 = 1160 to (int)117.05 * 10 = 1170, which allows for the frame that
        // passes before the bonus is added.
        Assert.InRange(points.totalPoints - before, (int)(timeLeft - 0.1f) * 10, (int)timeLeft * 10);
        Assert.Equal(6, PlayerPrefs.GetInt("Highest Level"));
        Assert.Contains("LEVEL_5", SteamUserStats.achievements);
        Assert.Contains("NewLevelSound", Engine.sounds);
        Assert.Equal("LEVEL 6", Find<Text>("LevelLabel").text);
        Assert.Single(Tagged("Roamer"));
        // The new level removes the chaser.
        Assert.Null(Chaser);
        // Level 6 brings its enemies in and the countdown starts again.
        Assert.True(WaitFor(() => Levels.readyForAllSpawn, 10));
        Assert.NotEmpty(Tagged("Enemy"));
        Assert.InRange(Timer.levelTimer, 119, 120);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ClearingLevel50OfARunFromLevel1WinsAt51()
    {
        StartGame();
        // StartGame begins the run at level 1 and the number is then moved to 50, so clearing it
        // counts as a one-credit finish.
        Levels.levelNumber = 50;
        // A level mine and a wormhole are placed to check that winning removes the hazards along
        // with the enemies.
        Place(Levels.levelMine, -6, -3);
        Place(Levels.wormhole, 6, 3);
        Run("wait 0.05");
        ClearLevel();
        Assert.Equal(51, Levels.levelNumber);
        Assert.Contains("LEVEL_50", SteamUserStats.achievements);
        Assert.Contains("GAME_COMPLETED", SteamUserStats.achievements);
        Assert.Contains("ONE_CREDIT_COMPLETE", SteamUserStats.achievements);
        Assert.Equal(51, PlayerPrefs.GetInt("Highest Level"));
        // Past the first roamers' time and a due power-up.
        PowerUps.nextSpawnTime = 1;
        Run("wait 10");
        // Each of these tags must have no objects left, so the winning screen stays empty of
        // enemies, roamers, hazards and power-ups.
        foreach (string tag in new[] { "Enemy", "Roamer", "LevelMine", "Wormhole", "PowerUp" }) Assert.Empty(Tagged(tag));
        Assert.Null(Chaser);
        Assert.True(GameManager.GetComponent<LiveManager>().gameOver);
        Assert.Equal("CONGRATULATIONS!\nA WINNER IS MOO!", Find<Text>("LevelLabel").text);
        Assert.Equal("RESTART", Find<Text>("ResumeLabel").text);
        Assert.Equal("EXIT", Find<Text>("ExitLabel").text);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LayoutsAndMusicFollowTheLevelBands()
    {
        StartAt(9);
        MusicManager music = GameManager.GetComponent<MusicManager>();
        // At level 9 the bumper layout and the first track are active; the next clear crosses into
        // the wall layout.
        Assert.True(Levels.bumperLayout.activeSelf);
        Assert.False(Levels.wallLayout.activeSelf);
        Assert.True(music.trackOne.isPlaying);

        Engine.sounds.Clear();
        ClearLevel();
        // Moving from 9 to 10 switches to walls and the second track, and plays the layout-change
        // sound once.
        Assert.Equal(10, Levels.levelNumber);
        Assert.False(Levels.bumperLayout.activeSelf);
        Assert.True(Levels.wallLayout.activeSelf);
        Assert.Contains("LayoutChangeSound", Engine.sounds);
        Assert.True(music.trackTwo.isPlaying);
        Assert.False(music.trackOne.isPlaying);

        // Same band, same track: no layout change.
        Assert.True(WaitFor(() => Levels.readyForAllSpawn, 10));
        Engine.sounds.Clear();
        ClearLevel();
        Assert.Equal(11, Levels.levelNumber);
        Assert.True(Levels.wallLayout.activeSelf);
        Assert.DoesNotContain("LayoutChangeSound", Engine.sounds);
        Assert.True(music.trackTwo.isPlaying);

        Assert.True(WaitFor(() => Levels.readyForAllSpawn, 10));
        // Jumping to 19 makes the next clear land on level 20, which brings back the bumpers and
        // the first track.
        Levels.levelNumber = 19;
        Engine.sounds.Clear();
        ClearLevel();
        Assert.True(Levels.bumperLayout.activeSelf);
        Assert.False(Levels.wallLayout.activeSelf);
        Assert.Contains("LayoutChangeSound", Engine.sounds);
        Assert.True(music.trackOne.isPlaying);
        Assert.False(music.trackTwo.isPlaying);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EnemiesBroughtInAtTheEdgeOrBesideAWallBlockStayInTheArena()
    {
        StartAt(40);
        // Empties the level so that only the six enemies placed below are tracked.
        foreach (GameObject enemy in Tagged("Enemy")) Object.Destroy(enemy);
        // The farthest spots CheckSpawnSpot picks, and the corners beside the blocks that stand on the arena wall.
        GameObject[] enemies =
        {
            Place(Levels.randomShooter, 12.7f, 4.3f), Place(Levels.randomShooter, -12.8f, -5.8f),
            Place(Levels.bouncer, 2.45f, -5.7f), Place(Levels.bouncer, -2.45f, -5.7f),
            Place(Levels.bouncer, 2.45f, 5.7f), Place(Levels.bouncer, -2.45f, 5.7f),
        };
        Run("wait 10");
        // After ten seconds each enemy must still be within |x| < 13.4 and |y| < 6.4, the bounds
        // used for the arena.
        Assert.All(enemies, e => Assert.True(Mathf.Abs(e.transform.position.x) < 13.4f && Mathf.Abs(e.transform.position.y) < 6.4f));
        ClearLevel();
        // Clearing still moves from 40 to 41, so none of these enemies has left the level's count
        // by escaping.
        Assert.Equal(41, Levels.levelNumber);
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData("wanderer")]
    [InlineData("patroller")]
    [InlineData("bouncer")]
    [InlineData("chaser")]
    [InlineData("randomShooter")]
    [InlineData("exploder")]
    [InlineData("charger")]
    [InlineData("wanderThenChase")]
    [InlineData("cluster")]
    [InlineData("targetedShooter")]
    [InlineData("mineDropper")]
    [InlineData("fourwayShooter")]
    [InlineData("randomThreewayShooter")]
    [InlineData("spawner")]
    public void EveryEnemyTypeActs(string field)
    {
        // Loads the scene without waiting for the level's own spawns, so the four-second check
        // starts right away.
        CrossData.startingLevel = 1;
        SceneManager.LoadScene("GameScene");
        // Reads the SpawnEnemy public field named by the test data through reflection. A name with
        // no matching field makes GetField return null, and GetValue then throws.
        GameObject prefab = (GameObject)typeof(SpawnEnemy).GetField(field).GetValue(Levels);
        GameObject enemy = Place(prefab, 6, 3);
        string[] made = { "EnemyBullet(Clone)", "EnemyMine(Clone)", "EnemySpawn(Clone)", "EnemyClusterSpawn(Clone)", "Shell(Clone)" };
        // An enemy counts as acting if it moves more than 0.2 from where it was placed, or if any
        // bullet, mine, spawn or shell appears anywhere within four seconds.
        Assert.True(WaitFor(() => Vector2.Distance(enemy.transform.position, new Vector2(6, 3)) > 0.2f
            || made.Any(n => Named(n).Any()), 4));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ShootersFireAndLayersLay()
    {
        StartGame();
        QuietLevel();
        // Sets the invincibility timer high, the opposite of the tests that set it to zero to make
        // the player hittable.
        Player.GetComponent<iFrameManager>().timer = 1000;
        var enemies = new Dictionary<GameObject, string>
        {
            [Place(Levels.randomShooter, -9, 3)] = "EnemyBullet(Clone)",
            [Place(Levels.fourwayShooter, -3, 3)] = "EnemyBullet(Clone)",
            [Place(Levels.randomThreewayShooter, 3, 3)] = "EnemyBullet(Clone)",
            [Place(Levels.targetedShooter, 9, 3)] = "EnemyBullet(Clone)",
            [Place(Levels.mineDropper, -6, -3)] = "EnemyMine(Clone)",
            [Place(Levels.spawner, 6, -3)] = "EnemySpawn(Clone)",
        };
        // Each new object is put down to the enemy it appears next to.
        var seen = new HashSet<GameObject>();
        var acted = new HashSet<GameObject>();
        WaitFor(() =>
        {
            // HashSet.Add returns false for objects already seen, so each new product is checked
            // only once; ToList fixes the set before the loop body runs.
            foreach (GameObject thing in enemies.Values.Distinct().SelectMany(Named).Where(seen.Add).ToList())
            {
                // Picks the nearest placed enemy that makes this kind of object, skipping
                // destroyed ones, which Unity compares equal to null.
                GameObject maker = enemies.Keys.Where(e => e != null && enemies[e] == thing.name)
                    .OrderBy(e => Vector2.Distance(e.transform.position, thing.transform.position)).First();
                // Only products within 0.5 of that enemy count, so a bullet first noticed after it
                // has travelled away is not credited to anyone.
                if (Vector2.Distance(maker.transform.position, thing.transform.position) < 0.5f) acted.Add(maker);
            }
            // Polling ends as soon as all six enemies have been credited, or after ten seconds.
            return acted.Count == enemies.Count;
        }, 10);
        // Lists the names of enemies that never acted, so a failure shows which type did not shoot
        // or lay.
        Assert.Empty(enemies.Keys.Except(acted).Select(e => e.name));
        // The three-way shooter fires three bullets an attack.
        foreach (GameObject thing in enemies.Keys.Concat(Named("EnemyBullet(Clone)"))) Object.Destroy(thing);
        Run("wait 0.05");
        Place(Levels.randomThreewayShooter, 0, 3);
        Assert.True(WaitFor(() => Named("EnemyBullet(Clone)").Any(), 6));
        // Counted in the same frame as the first bullet appears, so all three bullets of one
        // attack must come out together.
        Assert.Equal(3, Named("EnemyBullet(Clone)").Count());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void WaveSplitsTheClusterAndBurstsTheExploder()
    {
        StartGame();
        QuietLevel();
        Player.GetComponent<iFrameManager>().timer = 1000;
        GameObject exploder = Place(Levels.exploder, -4, 0);
        GameObject cluster = Place(Levels.cluster, 4, 0);
        // A wave sent left reaches the exploder at x = -4 first; it bursts into four bullets and
        // must not split any cluster.
        Fire("Fire Horizontal", -1);
        Run("wait 0.4");
        Assert.True(exploder == null);
        Assert.Equal(4, Named("EnemyBullet(Clone)").Count());
        Assert.Empty(Named("EnemyClusterSpawn(Clone)"));
        // The wave sent right then reaches the cluster at x = 4, which breaks into three cluster
        // spawns.
        Fire("Fire Horizontal", 1);
        Run("wait 0.4");
        Assert.True(cluster == null);
        Assert.Equal(3, Named("EnemyClusterSpawn(Clone)").Count());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void RoamersComeInFromTheEdgesDoNotBlockTheClearAndLeaveOffScreen()
    {
        StartAt(1);
        Assert.True(WaitFor(() => Tagged("Roamer").Length > 0, 15));
        GameObject[] roamers = Tagged("Roamer");
        // Each roamer appears beyond |x| = 20.9 or |y| = 11.9, outside the visible arena.
        Assert.All(roamers, r => Assert.True(Mathf.Abs(r.transform.position.x) > 20.9f || Mathf.Abs(r.transform.position.y) > 11.9f));
        Dictionary<GameObject, float> distance = roamers.ToDictionary(r => r, r => ((Vector2)r.transform.position).magnitude);
        Run("wait 1");
        // Within one second each roamer must be more than one unit closer to the origin than at
        // the start.
        Assert.All(roamers, r => Assert.True(((Vector2)r.transform.position).magnitude < distance[r] - 1));

        ClearLevel();
        Assert.Equal(2, Levels.levelNumber);
        // Roamers are not tagged Enemy, so the level moves on with them still alive and none are
        // removed.
        Assert.Equal(roamers.Length, Tagged("Roamer").Length);
        // Hidden while the new level flashes in, faded back in before the flash ends.
        Run("wait 0.5");
        // Half a second into the level change, every roamer's sprite is fully transparent.
        Assert.All(roamers, r => Assert.Equal(0, r.GetComponent<SpriteRenderer>().color.a));
        Assert.True(WaitFor(() => !Levels.flashingLevelChange, 3));
        Assert.All(roamers, r => Assert.True(r.GetComponent<SpriteRenderer>().color.a >= 0.99f));

        // Just short of the far side in its own direction, it passes out of bounds and is removed.
        GameObject roamer = roamers[0];
        // Maps the roamer's direction string to a vector; a value outside the four keys throws
        // KeyNotFoundException.
        Vector2 direction = new Dictionary<string, Vector2> { ["right"] = Vector2.right, ["left"] = Vector2.left, ["up"] = Vector2.up, ["down"] = Vector2.down }
            [roamer.GetComponent<EnemyRoamer>().movementDirection];
        // For "right" this puts the roamer at (29.5, 0), and for "up" at (0, 19.5), just short of
        // the far edge in its own direction.
        roamer.transform.position = new Vector3(direction.x * 29.5f, direction.y * 19.5f, 0);
        Run("wait 0.1");
        // Still present after 0.1 s, and gone by 0.6 s, once its own movement takes it past the
        // bounds.
        Assert.True(roamer != null);
        Run("wait 0.5");
        Assert.True(roamer == null);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void DeathChaserComesAfterTheChaserTimeChasesAndAnExplosionRemovesIt()
    {
        StartGame();
        QuietLevel();
        // A second, stationary patroller three units from the player gives the explosion a target,
        // while the corner patroller keeps the level going.
        GameObject nearby = Place(Levels.patroller, 3, 0, entered: false);
        Player.GetComponent<iFrameManager>().timer = 0;
        Run("wait 0.05");
        Assert.False(Player.GetComponent<KillPlayer>().invincable);
        // Starts the count just under a second before the chaser is due, as the following waits
        // check: none after 0.9 s, and one within the next 0.2 s.
        Timer.deathChaserTimer = 9;
        Run("wait 0.9");
        Assert.Null(Chaser);
        Assert.True(WaitFor(() => Chaser != null, 0.2f));
        Vector2 at = Chaser.transform.position;
        // The chaser appears on a side edge at x = ±19.5 with 0 < y < 5.8, or on a top or bottom
        // edge at y = ±11.5 with 0 < x < 12.8.
        Assert.True((Mathf.Abs(at.x) == 19.5f && at.y > 0 && at.y < 5.8f) || (Mathf.Abs(at.y) == 11.5f && at.x > 0 && at.x < 12.8f));
        float distance = Vector2.Distance(at, Player.transform.position);
        Run("wait 1");
        // Over one second the chaser must close between 0.9 and 1.2 units on the player.
        Assert.InRange(distance - Vector2.Distance(Chaser.transform.position, Player.transform.position), 0.9f, 1.2f);

        // The fart catches the enemy next to the player; its explosion resets the chaser timer and removes the chaser.
        Run("press Explode");
        Assert.True(WaitFor(() => nearby == null, 2));
        Run("wait 0.05");
        Assert.Null(Chaser);
        // The corner patroller survives the explosion, so the level stays at 1.
        Assert.Equal(1, Levels.levelNumber);
        Assert.True(Timer.deathChaserTimer < 0.5f);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void WaveSpeedsTheDeathChaserUpOncePerWave()
    {
        StartGame();
        QuietLevel();
        // An invincible player keeps removing the chaser.
        Player.GetComponent<iFrameManager>().timer = 0;
        // Two chasers made together: one in the line of fire, one that no wave meets.
        GameObject hit = Place(Timer.deathChaser, -7, 0);
        GameObject missed = Place(Timer.deathChaser, 10, 5);
        // Measures one step of movement for each chaser and returns how much farther the hit one
        // went, scaled by 60 to a per-second figure. For example, steps of 0.0205 and 0.0172 give
        // 0.0033 * 60 = 0.198.
        float Gain()
        {
            Vector2 a = hit.transform.position, b = missed.transform.position;
            Run("wait 0.01");
            return (Vector2.Distance(a, hit.transform.position) - Vector2.Distance(b, missed.transform.position)) * 60;
        }
        Run("wait 0.1");
        // Before any wave both chasers move at the same speed, so the gain is about zero.
        Assert.InRange(Gain(), -0.01f, 0.01f);
        Fire("Fire Horizontal", -1);
        Run("wait 0.8");
        // One wave adds about 0.2 to the speed of the chaser it meets.
        Assert.InRange(Gain(), 0.19f, 0.21f);
        // The same wave met again does not count twice; a new wave does.
        GameObject wave = GameObject.FindGameObjectWithTag("Wave");
        // Putting the chaser back inside the same wave does not add a second increase.
        hit.transform.position = wave.transform.position;
        Run("wait 0.05");
        Assert.InRange(Gain(), 0.19f, 0.21f);
        // Moved clear of the old wave, so the new wave sent left meets it as a separate wave and
        // raises the total gain to about 0.4.
        hit.transform.position = new Vector3(-5, 0, 0);
        Run("wait 0.3");
        Fire("Fire Horizontal", -1);
        Run("wait 0.8");
        Assert.InRange(Gain(), 0.39f, 0.41f);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void BumperBouncesAnEnemyAway()
    {
        CrossData.startingLevel = 5;
        SceneManager.LoadScene("GameScene");
        Run("wait 0.05");
        Engine.sounds.Clear();
        GameObject enemy = Place(Levels.wanderer, -3.8f, 1);
        Run("wait 0.05");
        Assert.True(enemy.GetComponent<BounceOffBumper>().beenBumped);
        Assert.Contains("BumperSound", Engine.sounds);
        Run("wait 1.5");
        Assert.True(enemy.transform.position.x < -5);
        Assert.True(enemy.transform.position.y > 1);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void MinesGoOffWhenTheirFuseOrTriggerSays()
    {
        StartGame();
        QuietLevel();
        Player.GetComponent<iFrameManager>().timer = 0;
        // A level mine is harmless while it arms, and kills the player who touches it once armed.
        GameObject levelMine = Place(Levels.levelMine, 5, 0);
        // One second into arming, the mine is moved onto the player at the origin, and the player
        // survives.
        Run("wait 1");
        levelMine.transform.position = Vector3.zero;
        Run("wait 0.1");
        Assert.NotNull(Player);
        levelMine.transform.position = new Vector3(5, 0, 0);
        // After two more seconds the mine is armed and fully opaque, and touching it kills the
        // player, taking one life to leave four.
        Run("wait 2");
        Assert.True(levelMine.GetComponent<LevelMine>().active);
        Assert.Equal(1, levelMine.GetComponent<SpriteRenderer>().color.a);
        levelMine.transform.position = Vector3.zero;
        Run("wait 0.05");
        Assert.Null(Player);
        Assert.Equal(4, GameManager.GetComponent<LiveManager>().numberOfLives);
        Object.Destroy(levelMine);

        // A laid mine bursts into four bullets when its 8 to 15 s fuse runs out, and into eight when the level changes.
        GameObject laid = Levels.mineDropper.GetComponent<EnemyMineDropper>().mine;
        GameObject mine = Place(laid, -5, 2);
        // Still present at 7.9 s and gone before 15.1 s, which matches the 8 to 15 s fuse.
        Run("wait 7.9");
        Assert.True(mine != null);
        Assert.True(WaitFor(() => mine == null, 7.2f));
        Assert.Equal(4, Named("EnemyBullet(Clone)").Count());
        mine = Place(laid, 5, -2);
        Run("wait 0.05");
        ClearLevel();
        Assert.Equal(2, Levels.levelNumber);
        Assert.True(mine == null);
        // Only bullets within 0.5 of the mine's spot are counted, so the eight from the level
        // change are told apart from the earlier four.
        Assert.Equal(8, Named("EnemyBullet(Clone)").Count(b => Vector2.Distance(b.transform.position, new Vector2(5, -2)) < 0.5f));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void WormholeSendsAnEnemyToTheOther()
    {
        StartGame();
        QuietLevel();
        Place(Levels.wormhole, -8, 3);
        GameObject enemy = Place(Levels.patroller, 0, 3, entered: false);
        // While the first of the pair is alone, it has nowhere to send the enemy.
        Run("wait 0.05");
        // Moved onto the lone wormhole, the enemy stays exactly where it was put.
        enemy.transform.position = new Vector3(-8.5f, 3, 0);
        Run("wait 0.05");
        Assert.Equal(new Vector2(-8.5f, 3), (Vector2)enemy.transform.position);
        enemy.transform.position = new Vector3(0, 3, 0);
        Place(Levels.wormhole, 8, -3);
        Run("wait 0.05");
        Engine.sounds.Clear();
        enemy.transform.position = new Vector3(-8.5f, 3, 0);
        Run("wait 0.05");
        // With the pair complete, touching the first hole puts the enemy exactly on the second one
        // at (8, -3).
        Assert.Equal(new Vector2(8, -3), (Vector2)enemy.transform.position);
        Assert.Contains("WormholeSound", Engine.sounds);
        // Arriving does not send it straight back; once it has left the arrival hole, that one sends it on.
        Run("wait 0.5");
        Assert.Equal(new Vector2(8, -3), (Vector2)enemy.transform.position);
        // Leaving the arrival hole and coming back to it at (8.5, -3) sends the enemy to the first
        // hole at (-8, 3).
        enemy.transform.position = new Vector3(0, -3, 0);
        Run("wait 0.05");
        enemy.transform.position = new Vector3(8.5f, -3, 0);
        Run("wait 0.05");
        Assert.Equal(new Vector2(-8, 3), (Vector2)enemy.transform.position);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PowerUpsSpawnWhenDueButNotOnAMine()
    {
        StartGame();
        QuietLevel();
        Engine.sounds.Clear();
        // Making the spawn due at once gives exactly one power-up within |x| <= 12.5 and |y| <=
        // 5.5, and sets the next one 14.9 to 45 seconds away.
        PowerUps.nextSpawnTime = 0.01f;
        Run("wait 0.05");
        GameObject powerUp = Assert.Single(Tagged("PowerUp"));
        Assert.InRange(powerUp.transform.position.x, -12.5f, 12.5f);
        Assert.InRange(powerUp.transform.position.y, -5.5f, 5.5f);
        Assert.Contains("PowerUpSpawn", Engine.sounds);
        Assert.InRange(PowerUps.nextSpawnTime, 14.9f, 45);
        // One that lands on a level mine is removed, and the next comes a second later.
        Place(Levels.levelMine, -6, -3);
        // An extra life placed on the same spot as the mine is removed. The power-up already in
        // place stays, and the next spawn time is reset to about one second.
        GameObject onMine = Place(PowerUps.extraLife, -6, -3);
        Run("wait 0.05");
        Assert.True(onMine == null);
        Assert.True(powerUp != null);
        Assert.InRange(PowerUps.nextSpawnTime, 0.9f, 1);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EachPowerUpGivesItsEffect()
    {
        StartGame();
        QuietLevel();
        Player.GetComponent<iFrameManager>().timer = 1000;
        Text banner = Find<Text>("PowerUpLabel");
        // Places the power-up on the player and checks that it is used up in the next frames, that
        // the banner text matches, and that the pickup sound plays.
        void Touch(GameObject prefab, string label)
        {
            Engine.sounds.Clear();
            GameObject p = Place(prefab, Player.transform.position.x, Player.transform.position.y);
            Run("wait 0.05");
            Assert.True(p == null);
            Assert.Equal(label, banner.text);
            Assert.Contains("PowerUpSound", Engine.sounds);
        }

        Touch(PowerUps.explosionPowerUp, "BIGGER FARTSPLOSION!");
        Assert.True(Player.GetComponent<SelfExplode>().poweredUp);
        Run("press Explode", "wait 0.05");
        // With the power-up on, the player's explosion grows to a maximum size of 33.
        Assert.Equal(33, Named("PlayerExplosion(Clone)").Single().GetComponent<ExpandPlayerExplosion>().maxSize);
        Assert.Contains(Engine.sounds, s => s.StartsWith("PlayerBig"));
        // A second one while the first is on shows still one status icon.
        Touch(PowerUps.explosionPowerUp, "BIGGER FARTSPLOSION!");
        Assert.Single(Named("PowerUpExplosion(Clone)"));

        Touch(PowerUps.extraLife, "EXTRA LIFE!");
        // A life is added, taking the count to six.
        Assert.Equal(6, GameManager.GetComponent<LiveManager>().numberOfLives);

        int farts = GameManager.GetComponent<BombManager>().bombCount;
        Touch(PowerUps.extraBomb, "EXTRA FART!");
        Assert.Equal(farts + 1, GameManager.GetComponent<BombManager>().bombCount);

        // The slow-motion meter refills past its usual 4 s.
        Touch(PowerUps.slowDownExtension, "SLOWMOO EXTENSION!");
        Assert.True(GameManager.GetComponent<TimeManager>().powerUpEnabled);
        Run("wait 1");
        // Skips the label's first nine characters and parses the rest as seconds in the invariant
        // culture; more than 5 s remain after using the meter for a second.
        Assert.True(float.Parse(Find<Text>("SlowMooLabel").text.Substring(9), System.Globalization.CultureInfo.InvariantCulture) > 5);

        // A wave grows as it goes.
        Touch(PowerUps.biggerWave, "BIGGER MOOVE!");
        Fire("Fire Vertical", -1);
        GameObject wave = GameObject.FindGameObjectWithTag("Wave");
        // Records the wave's width at launch; within 0.2 s it must grow by more than 0.15.
        float size = wave.transform.localScale.x;
        Run("wait 0.2");
        Assert.True(wave.transform.localScale.x > size + 0.15f);
        Assert.Empty(Engine.exceptions);
    }
}
