using System.Linq;
using System.Reflection;
using Rewired;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's jobs in level 1: moving, mooves, farts and their chains, the fart supply, slow motion.</summary>
public class PlayerTests : Play
{
    static SpawnEnemy Levels => GameManager.GetComponent<SpawnEnemy>();
    static ExplosionManager Chains => GameManager.GetComponent<ExplosionManager>();
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    static int Bombs
    {
        get => GameManager.GetComponent<BombManager>().bombCount;
        set => GameManager.GetComponent<BombManager>().bombCount = value;
    }

    /// <summary>
    /// Starts level 1 and holds its four wanderers still in the bottom-left corner, where they neither touch
    /// the player nor let the level clear; returns them.
    /// </summary>
    static GameObject[] StartHeld()
    {
        StartGame();
        GameObject[] enemies = Tagged("Enemy");
        Assert.Equal(4, enemies.Length);
        foreach (GameObject enemy in enemies) Place(enemy, -12, -5);
        return enemies;
    }

    /// <summary>Puts an enemy at (x, y) with its own movement (the component named after it) switched off.</summary>
    static GameObject Place(GameObject enemy, float x, float y)
    {
        ((Behaviour)enemy.GetComponent(enemy.name.Replace("(Clone)", ""))).enabled = false;
        enemy.transform.position = new Vector3(x, y, 0);
        return enemy;
    }

    [Fact]
    public void PlayerMovesWithTheStickStopsAtTheWallsAndHoldsStillDuringTheLevelFlash()
    {
        StartHeld();
        Run("axis Move Horizontal 1", "wait 0.5");
        Assert.InRange(Player.transform.position.x, 3.8f, 4.2f);
        Run("axis Move Horizontal 0", "axis Move Vertical 1", "wait 0.25");
        Assert.InRange(Player.transform.position.y, 1.8f, 2.2f);
        // Right up to the wall (its face at x 13.4; the player is 1 wide), and up to the top one (y 6.4).
        Run("axis Move Vertical 0", "axis Move Horizontal 1", "wait 1.5", "axis Move Horizontal 0", "axis Move Vertical 1", "wait 1");
        Assert.InRange(Player.transform.position.x, 12.79f, 12.91f);
        Assert.InRange(Player.transform.position.y, 5.79f, 5.91f);
        // A level flash holds the player still for its 2 s; then the stick works again.
        Levels.flashingLevelChange = true;
        Levels.flashTimer = 1.5f;
        Vector3 held = Player.transform.position;
        Run("axis Move Vertical 0", "axis Move Horizontal -1", "wait 1.5");
        Assert.Equal(held, Player.transform.position);
        Assert.Equal(Vector2.zero, Player.GetComponent<Rigidbody2D>().velocity);
        Run("wait 1");
        Assert.True(Player.transform.position.x < held.x - 2);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void MooveFiredAtAnEnemyPushesItAwayUntilItDriftsToAStop()
    {
        GameObject enemy = Place(StartHeld()[0], 3, 0);
        PostWaveMovement drift = enemy.GetComponent<PostWaveMovement>();
        Run("axis Fire Horizontal 1", "axis Fire Horizontal 0", "wait 0.5");
        Assert.True(drift.postWaveMoving);
        Assert.True(drift.xSpeed > 0);
        Assert.Equal(0, drift.ySpeed);
        Assert.True(enemy.transform.position.x > 3.5f);
        Assert.Equal(1, enemy.GetComponent<NumberOfLastWave>().lastWaveToHit);
        Assert.True(enemy.GetComponent<ManagePushCoolDown>().coolingDown);
        // The wave fades out after its hit.
        Assert.Empty(Tagged("Wave"));
        Run("wait 1.5");
        Assert.False(drift.postWaveMoving);
        float stopped = enemy.transform.position.x;
        Assert.InRange(stopped, 5, 7);
        Run("wait 0.5");
        Assert.Equal(stopped, enemy.transform.position.x);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void WavesAreNumberedAndFireAtMostOnceEvery0_3Seconds()
    {
        StartHeld();
        WaveManagement waves = GameManager.GetComponent<WaveManagement>();
        // Letting go and pushing again does not cut the cooldown short.
        Run("axis Fire Vertical -1", "axis Fire Vertical 0", "axis Fire Vertical -1", "wait 0.2");
        Assert.Equal(1, waves.waveNumber);
        Run("wait 0.1");
        Assert.Equal(2, waves.waveNumber);
        Assert.Equal(new[] { 1, 2 }, Object.FindObjectsOfType<AssignWaveNumber>().Select(w => w.waveNumber).OrderBy(n => n));
        Assert.All(Tagged("Wave"), w => Assert.True(w.GetComponent<MoveWave>().up && w.transform.position.y > 0));
        // Without the bigger-moove power-up a wave still grows as it goes, half as fast.
        Assert.InRange(Object.FindObjectsOfType<AssignWaveNumber>().Single(w => w.waveNumber == 1).transform.localScale.x, 1.1f, 1.2f);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void StickTurnedFromUpRightToDownRightFiresDownRight()
    {
        StartHeld();
        Run("axis Fire Horizontal 1", "axis Fire Vertical -1", "axis Fire Vertical 1", "wait 0.3");
        MoveWave wave = Object.FindObjectsOfType<AssignWaveNumber>().Single(w => w.waveNumber == 2).GetComponent<MoveWave>();
        Assert.True(wave.downRight);
        Assert.False(wave.upRight);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void JoystickDownLeftFiresDownLeftNotStraightDown()
    {
        StartHeld();
        Run("joystick 1", "axis Fire Horizontal -0.7", "axis Fire Vertical 1");
        FireWave fire = Player.GetComponent<FireWave>();
        Assert.True(fire.downLeft);
        Assert.False(fire.down);
        GameObject wave = Assert.Single(Tagged("Wave"));
        Assert.True(wave.GetComponent<MoveWave>().downLeft);
        Assert.False(wave.GetComponent<MoveWave>().down);
        Run("wait 0.2");
        Assert.True(wave.transform.position.x < -1 && wave.transform.position.y < -1);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void FartExplodesNearbyEnemiesTheirExplosionsChainAndTheChainScores()
    {
        GameObject[] enemies = StartHeld();
        // The fart reaches 4.6 from the player; each enemy explosion 2 from its enemy.
        Place(enemies[0], 4, 0);
        Place(enemies[1], 5.5f, 0);
        Place(enemies[2], 7, 0);
        Run("press Explode");
        Assert.Equal(9, Bombs);
        Run("wait 2.1");
        Assert.True(enemies[0] == null && enemies[1] == null && enemies[2] == null);
        Assert.True(enemies[3] != null);
        // Each explosion is worth the chain so far plus 25, and each worth goes to the score.
        Assert.Equal(new[] { "25", "50", "75" }, Object.FindObjectsOfType<TextMesh>().Select(t => t.text).OrderBy(t => t));
        Assert.Equal("SCORE: 150", Find<Text>("ScoreLabel").text);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void FartOutsideTheZoneOnlyWarns()
    {
        StartHeld();
        Run("axis Move Horizontal 1", "wait 1.5", "axis Move Horizontal 0");
        Engine.sounds.Clear();
        Run("press Explode", "wait 0.1");
        Assert.Equal("OUT OF BOOM ZONE!", Find<Text>("OutOfBoomLabel").text);
        Assert.Contains("OutOfZoneSound", Engine.sounds);
        Assert.Equal(10, Bombs);
        Assert.Empty(Tagged("PlayerExplosion"));
        Run("wait 0.7");
        Assert.Equal("", Find<Text>("OutOfBoomLabel").text);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void OneFartAtATimeAndTheChainSlotClearsOnceTheChainIsOver()
    {
        GameObject[] enemies = StartHeld();
        Place(enemies[0], 1.5f, 0);
        Run("press Explode");
        GameObject fart = Assert.Single(Tagged("PlayerExplosion"));
        int id = fart.GetComponent<ExplosionIDStorage>().explosionID;
        // A second press while the fart is there does nothing.
        Run("wait 1", "press Explode");
        Assert.Single(Tagged("PlayerExplosion"));
        Assert.Equal(9, Bombs);
        Assert.Equal(25, Chains.explosionNumber[id]);
        // The enemy's explosion is over, the fart is not: the slot is kept.
        Run("wait 0.5");
        Assert.Empty(Tagged("EnemyExplosion"));
        Assert.Equal(25, Chains.explosionNumber[id]);
        // The fart removes itself; the slot goes back to 0 and the next press farts.
        Run("wait 0.7");
        Assert.True(fart == null);
        Assert.Equal(0, Chains.explosionNumber[id]);
        Run("press Explode");
        Assert.Single(Tagged("PlayerExplosion"));
        Assert.Equal(8, Bombs);
        // After 49, with a chain still holding 50, the fart takes 51; the next one wraps round to 1.
        Run("wait 2.2");
        typeof(SelfExplode).GetField("explosionNumber", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Player.GetComponent<SelfExplode>(), 49);
        new GameObject("Chain50").AddComponent<ExplosionIDStorage>().explosionID = 50;
        Chains.explosionNumber[50] = 25;
        Run("press Explode");
        Assert.Equal(51, Assert.Single(Tagged("PlayerExplosion")).GetComponent<ExplosionIDStorage>().explosionID);
        Run("wait 2.2", "press Explode");
        Assert.Equal(1, Assert.Single(Tagged("PlayerExplosion")).GetComponent<ExplosionIDStorage>().explosionID);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void GasMeterGivesAFartWhenFullAndStartsAgain()
    {
        StartHeld();
        BombMeterManager meter = GameObject.FindGameObjectWithTag("BombMeter").GetComponent<BombMeterManager>();
        float Fill() => meter.transform.localScale.x / 4;
        // About 6 s of filling at 2 a second.
        Assert.InRange(Fill(), 0.11f, 0.14f);
        // As an explosion worth 800 sets it: taken up once.
        meter.comboIncrement = 800 / 16;
        Run("wait 0.02");
        Assert.Equal(0, meter.comboIncrement);
        Assert.InRange(Fill(), 0.61f, 0.64f);
        Assert.Equal(10, Bombs);
        meter.comboIncrement = 800 / 16;
        Run("wait 0.02");
        Assert.Equal(11, Bombs);
        Assert.InRange(Fill(), 0, 0.001f);
        Run("wait 1");
        Assert.InRange(Fill(), 0.019f, 0.021f);
        Assert.Equal(11, Bombs);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void WithNoFartsExplodeSaysSoAndABonusBombGivesOne()
    {
        StartHeld();
        Bombs = 0;
        Engine.sounds.Clear();
        Run("press Explode", "wait 0.1");
        Assert.Contains("NoFartsSound", Engine.sounds);
        Assert.Empty(Tagged("PlayerExplosion"));
        GameObject bonus = Assert.Single(Tagged("ExtraBomb"));
        Run("wait 0.5");
        Assert.Same(bonus, Assert.Single(Tagged("ExtraBomb")));
        bonus.transform.position = Player.transform.position;
        Run("wait 0.05");
        Assert.Equal(1, Bombs);
        Assert.True(bonus == null);
        Assert.Equal("EXTRA FART!", Find<Text>("PowerUpLabel").text);
        Run("wait 0.5");
        Assert.Empty(Tagged("ExtraBomb"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void HoldingSlowTimeSlowsTheGameWhileTheMeterLasts()
    {
        StartHeld();
        TimeManager time = GameManager.GetComponent<TimeManager>();
        Run("hold Slow Time", "axis Fire Horizontal 1", "axis Fire Horizontal 0", "wait 0.5");
        Assert.True(time.slowedDown);
        Assert.Equal("SLOWMOO: 3.5", Find<Text>("SlowMooLabel").text);
        // A moove goes at 0.4 of its 11.6 a second.
        Assert.InRange(Assert.Single(Tagged("Wave")).transform.position.x, 2.2f, 2.5f);
        // Empty after 4 s of holding: normal speed, though still held.
        Run("wait 3.5");
        Assert.False(time.slowedDown);
        Run("release Slow Time", "wait 5");
        Assert.Equal("SLOWMOO: 4.0", Find<Text>("SlowMooLabel").text);
        Run("hold Slow Time");
        Assert.True(time.slowedDown);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ExplodingEnemiesSetTheirAchievementsPlayTheirSoundAndCountSpawnsDown()
    {
        GameObject[] enemies = StartHeld();
        Place(enemies[0], -2.5f, 0);
        GameObject spawnPrefab = Levels.spawner.GetComponent<EnemySpawner>().spawn;
        Place(Object.Instantiate(spawnPrefab), 1.5f, 0);
        // As the spawner raised it when laying the spawn.
        GameManager.GetComponent<SpawnedCounter>().count = 1;
        Engine.sounds.Clear();
        Run("press Explode", "wait 1");
        Assert.Contains("KILLED_WANDERER", SteamUserStats.achievements);
        Assert.Contains("KILLED_ENEMY_SPAWN", SteamUserStats.achievements);
        Assert.Equal(0, GameManager.GetComponent<SpawnedCounter>().count);
        // One of the three clips for each of the two explosions.
        string[] booms = Engine.sounds.Where(s => s.StartsWith("EnemyExplosionSound")).ToArray();
        Assert.Equal(2, booms.Length);
        Assert.All(booms, s => Assert.Contains(s, new[] { "EnemyExplosionSoundOne", "EnemyExplosionSoundTwo", "EnemyExplosionSoundThree" }));
        Assert.Empty(Engine.exceptions);
    }
}
