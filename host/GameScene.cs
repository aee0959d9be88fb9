/*
 * Builds the game scene from code: a camera, unparented HUD labels, solid arena walls, two
 * switchable layouts, a chain of prefabs registered through Engine.Prefab, one live player, and a
 * GameManager whose components get their fields pointed at those prefabs and labels. Each prefab
 * is built before anything that holds it, so bullets, particles and explosions come before the
 * enemies and power-ups that reference them. Make adds a named sprite and a box collider, while
 * Sprites and Sources fill public Sprite and AudioSource fields by reflection. Commands.Start
 * registers Build as the GameScene builder.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

// GameScene in code: the objects, components and wired fields that the game scripts read, and the prefabs they
// instantiate. The playfield is x -12.8 to 12.8, y -5.8 to 5.8 (where CheckSpawnSpot puts enemies' centres);
// art and sound are named blank placeholders.
public static class GameScene
{
    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        // An orthographic size is half the view's height, so 7.2 shows y -7.2 to 7.2, taking in
        // the 11.6-unit-tall playfield and the bomb meter at 6.5.
        camera.AddComponent<Camera>().orthographicSize = 7.2f;
        camera.AddComponent<PixelPerfectCamera>();

        // The HUD; some labels serve the pause menu and the game-over menu alike.
        Text levelLabel = Label("LevelLabel");
        Text powerUpLabel = Label("PowerUpLabel");
        Text pauseLabel = Label("PauseLabel");
        Text resumeLabel = Label("ResumeLabel");
        Text exitLabel = Label("ExitLabel");
        Text submitLabel = Label("SubmitLabel");
        Text submittingLabel = Label("SubmittingLabel");
        Label("OutOfBoomLabel");
        // Width 0 gives the meter no collider; its scale stretches it to 4 by 0.3 units, above the
        // playfield's top at 5.8.
        GameObject bombMeter = Make("BombMeter", "BombMeter", 0, 0, true, 0, 6.5f);
        bombMeter.transform.localScale = new Vector3(4, 0.3f, 1);
        bombMeter.AddComponent<BombMeterManager>();

        // The arena: thick walls around the playfield, their inner faces at x +-13.4 and y +-6.4, clear of a 1x1
        // enemy anywhere in it; the zone to fart in, and the layouts SpawnEnemy switches.
        Make("LeftBoundry", "Boundry", 8, 30, false, -17.4f, 0);
        Make("RightBoundry", "Boundry", 8, 30, false, 17.4f, 0);
        Make("TopBoundry", "Boundry", 42, 8, false, 0, 10.4f);
        Make("BottomBoundry", "Boundry", 42, 8, false, 0, -10.4f);
        // On the Ignore Raycast layer, so the power-up spawns' free-spot raycasts pass it.
        Make("ExplosionZone", "ExplosionZone", 19.2f, 8.7f).layer = LayerMask.NameToLayer("Ignore Raycast");
        // Solid and 7 by 7 at the origin. Inactive objects are left out of FindObjectsOfType and
        // GameObject.Find, so show counts no Bumper tag until it is switched on.
        GameObject bumper = Make("Bumper", "Bumper", 7, 7, false);
        bumper.layer = LayerMask.NameToLayer("Bumper");
        bumper.SetActive(false);
        GameObject walls = new GameObject("WallLayout");
        // Side blocks 3.95 wide at x ±8.775 reach from 6.8 to 10.75 on the right, leaving a gap of
        // 2.65 to the arena's inner face at 13.4.
        Block(walls, -8.775f, 0, 3.95f, 3.8f);
        Block(walls, 8.775f, 0, 3.95f, 3.8f);
        // These two stand on the floor and the ceiling.
        Block(walls, 0, -4.4f, 3.8f, 4f, true);
        Block(walls, 0, 4.4f, 3.8f, 4f, true);
        // The layout is made inactive after its blocks are parented, so all of its blocks start
        // off together.
        walls.SetActive(false);

        // Prefabs, parts first.
        GameObject particle = Make("Particle", "Untagged", 0, 0);
        particle.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        // Light, so the scripts' pushes of 0.01 give about 2 units a second.
        particle.AddComponent<Rigidbody2D>().mass = 0.0001f;
        particle.AddComponent<FadeDestroyParticles>();
        Engine.Prefab(particle);
        GameObject playerDebris = Make("PlayerDebris", "Untagged", 0, 0);
        playerDebris.AddComponent<ThrowProjectilesAfterDeath>();
        playerDebris.AddComponent<DestroyOnInvisible>();
        Engine.Prefab(playerDebris);
        GameObject shell = Make("Shell", "Untagged", 0, 0);
        shell.AddComponent<ShellBehaviour>();
        shell.AddComponent<DestroyOnInvisible>();
        Engine.Prefab(shell);
        // Made with new GameObject rather than Make, so the label prefab has a TextMesh but no
        // sprite or collider.
        GameObject pointWorthLabel = new GameObject("PointWorthLabel");
        pointWorthLabel.AddComponent<TextMesh>();
        pointWorthLabel.AddComponent<ManagePointWorthDisplay>();
        Engine.Prefab(pointWorthLabel);
        GameObject enemyExplosion = Make("EnemyExplosion", "EnemyExplosion", 0.4f, 0.4f);
        enemyExplosion.AddComponent<ExplosionIDStorage>();
        enemyExplosion.AddComponent<ExplosionWorth>();
        enemyExplosion.AddComponent<AssignEnemyExplosionColour>();
        enemyExplosion.AddComponent<ExpandMenuExplosion>();
        Engine.Prefab(enemyExplosion);
        GameObject clusterExplosion = Make("ClusterExplosion", "Explosion", 2, 2);
        clusterExplosion.AddComponent<FadeClusterExplosion>();
        Engine.Prefab(clusterExplosion);
        GameObject bullet = Make("EnemyBullet", "Projectile", 0.3f, 0.3f);
        bullet.AddComponent<BulletBehavior>();
        bullet.AddComponent<DestroyOnInvisible>();
        // Wired like the enemies' ExplodeEnemy below, to the same explosion and point-label
        // prefabs.
        ExplodeEnemy bulletExplodes = bullet.AddComponent<ExplodeEnemy>();
        bulletExplodes.explosion = enemyExplosion;
        bulletExplodes.pointWorthLabel = pointWorthLabel;
        Engine.Prefab(bullet);
        GameObject mine = Make("EnemyMine", "Mine", 0.8f, 0.8f);
        // The mine's debris and bullet fields both take the enemy bullet prefab.
        mine.AddComponent<EnemyMine>().debris = bullet;
        mine.AddComponent<EnemyDroppedMine>().bullet = bullet;
        // Sprites names each blank frame after the object and field, so the first frame, also used
        // as the starting sprite, is named "EnemyMine.frame1".
        mine.GetComponent<SpriteRenderer>().sprite = Sprites(mine.AddComponent<AnimateEnemyMine>()).frame1;
        Engine.Prefab(mine);

        // Enemies
        GameObject Enemy<T>(string tag = "Enemy", bool angry = false) where T : Component
        {
            GameObject go = Make(typeof(T).Name, tag, 1, 1);
            go.AddComponent<Rigidbody2D>();
            foreach (Type t in new[] { typeof(LockEnemyInPlayfield), typeof(MoveEnemyIntoArena), typeof(PostWaveMovement),
                typeof(BounceOffBumper), typeof(WallCollisionCheck), typeof(NumberOfLastWave), typeof(ManagePushCoolDown),
                typeof(ManageEnemyWarp), typeof(GenericEnemyStartFunctions), typeof(AssignEnemyOrderInLayer),
                typeof(NormalMovementAfterWaveHit), typeof(T) })
            {
                go.AddComponent(t);
            }
            Sprites(go.AddComponent<AnimationManager>());
            ExplodeEnemy explode = go.AddComponent<ExplodeEnemy>();
            explode.explosion = enemyExplosion;
            explode.pointWorthLabel = pointWorthLabel;
            if (angry) go.AddComponent<AngerManagement>();
            return Engine.Prefab(go);
        }
        // The two spawn prefabs come first, for the cluster and the spawner that hold them.
        GameObject clusterSpawn = Enemy<EnemyClusterSpawn>();
        GameObject enemySpawn = Enemy<EnemySpawn>();
        // Both are laid inside the playfield.
        clusterSpawn.GetComponent<LockEnemyInPlayfield>().enteredPlayfield = true;
        enemySpawn.GetComponent<LockEnemyInPlayfield>().enteredPlayfield = true;
        GameObject cluster = Enemy<EnemyCluster>();
        // The cluster keeps both the spawn prefab and the cluster explosion, which was built with
        // the parts above.
        cluster.GetComponent<EnemyCluster>().clusterSpawn = clusterSpawn;
        cluster.GetComponent<EnemyCluster>().clusterExplosion = clusterExplosion;
        GameObject exploder = Enemy<EnemyExploder>();
        exploder.GetComponent<EnemyExploder>().bullet = bullet;
        // The four shooters and the spawner are angry, so they alone among enemies carry
        // AngerManagement.
        GameObject fourwayShooter = Enemy<EnemyFourwayShooter>(angry: true);
        fourwayShooter.GetComponent<EnemyFourwayShooter>().bullet = bullet;
        GameObject randomShooter = Enemy<EnemyRandomShooter>(angry: true);
        randomShooter.GetComponent<EnemyRandomShooter>().bullet = bullet;
        GameObject randomThreewayShooter = Enemy<EnemyRandomThreewayShooter>(angry: true);
        randomThreewayShooter.GetComponent<EnemyRandomThreewayShooter>().bullet = bullet;
        GameObject targetedShooter = Enemy<EnemyTargetedShooter>(angry: true);
        targetedShooter.GetComponent<EnemyTargetedShooter>().bullet = bullet;
        GameObject spawner = Enemy<EnemySpawner>(angry: true);
        spawner.GetComponent<EnemySpawner>().spawn = enemySpawn;
        GameObject mineDropper = Enemy<EnemyMineDropper>();
        mineDropper.GetComponent<EnemyMineDropper>().mine = mine;
        GameObject wanderThenChase = Enemy<EnemyWanderThenChase>();
        wanderThenChase.GetComponent<EnemyWanderThenChase>().shell = shell;
        // Roamers come in from off screen.
        GameObject roamer = Enemy<EnemyRoamer>("Roamer");
        roamer.GetComponent<MoveEnemyIntoArena>().movingToPlayfield = true;
        roamer.AddComponent<ManageRoamerAlpha>();
        roamer.AddComponent<DestroyRoamerOffscreen>();

        // Not built with Enemy<T>: tagged Untagged, it has only locking, wave number, animation
        // and its own script, and no ExplodeEnemy; LevelTimer is its only holder.
        GameObject deathChaser = Make("DeathChaser", "Untagged", 1, 1);
        deathChaser.AddComponent<Rigidbody2D>();
        deathChaser.AddComponent<LockEnemyInPlayfield>();
        deathChaser.AddComponent<NumberOfLastWave>();
        Sprites(deathChaser.AddComponent<AnimationManager>());
        deathChaser.AddComponent<EnemyDeathChaser>().debris = particle;
        Engine.Prefab(deathChaser);

        // Hazards and spawn markers
        GameObject levelMine = Make("LevelMine", "LevelMine", 1, 1);
        levelMine.AddComponent<LevelMine>().debris = particle;
        Sprites(levelMine.AddComponent<AnimationManager>());
        levelMine.AddComponent<CheckIfMineOverlapping>();
        Engine.Prefab(levelMine);
        GameObject wormhole = Make("Wormhole", "Wormhole", 1, 1);
        wormhole.AddComponent<WormHoleBehaviour>().debris = particle;
        Engine.Prefab(wormhole);
        // A bare 1x1 trigger tagged Enemy with no scripts; SpawnEnemy takes it as warpSpawn.
        GameObject warpSpawn = Engine.Prefab(Make("WarpSpawn", "Enemy", 1, 1));
        GameObject spawnTestObject = Make("SpawnTestObject", "Untagged", 1, 1);
        spawnTestObject.layer = LayerMask.NameToLayer("SpawnObject");
        spawnTestObject.AddComponent<CheckSpawnSpot>();
        Engine.Prefab(spawnTestObject);

        // Power-ups
        GameObject PowerUp(string name, string tag = "PowerUp")
        {
            GameObject go = Make(name, tag, 1, 1);
            go.AddComponent<DestroyPowerUpOnOverlap>().debris = particle;
            go.AddComponent<TriggerPowerUpNoise>();
            return Engine.Prefab(go);
        }
        GameObject explosionPowerUp = PowerUp("PowerUpExplosion");
        explosionPowerUp.AddComponent<ExplosionPowerUp>();
        // PowerUpCollisions leaves this one to AwardExtraBomb, which adds the fart and removes it.
        GameObject extraBomb = PowerUp("PowerUpExtraBomb");
        extraBomb.AddComponent<AwardExtraBomb>();
        // Tagged ExtraBomb rather than PowerUp but awarding like extraBomb; SpawnBombPowerUp gets
        // this one, PowerUpManager the other.
        GameObject bonusBomb = PowerUp("BonusBomb", "ExtraBomb");
        bonusBomb.AddComponent<AwardExtraBomb>();

        // The player and its mooves and fart
        GameObject Wave(string name, float width, float height)
        {
            GameObject go = Make(name, "Wave", width, height);
            go.AddComponent<MoveWave>();
            go.AddComponent<GrowWave>();
            go.AddComponent<AssignWaveNumber>();
            go.AddComponent<SinglePushEnemies>();
            go.AddComponent<DestroyOnInvisible>();
            return Engine.Prefab(go);
        }
        GameObject playerExplosion = Make("PlayerExplosion", "PlayerExplosion", 0.4f, 0.4f);
        playerExplosion.AddComponent<ExplosionIDStorage>();
        playerExplosion.AddComponent<ExpandPlayerExplosion>();
        Engine.Prefab(playerExplosion);
        // The player prefab's collider is solid, not a trigger, and it sits on the Player layer.
        GameObject playerPrefab = Make("Player", "Player", 1, 1, false);
        playerPrefab.layer = LayerMask.NameToLayer("Player");
        playerPrefab.AddComponent<Rigidbody2D>();
        playerPrefab.AddComponent<MovePlayer>();
        // FireWave's Sprite fields get blank frames named "Player." plus the field name.
        FireWave fire = Sprites(playerPrefab.AddComponent<FireWave>());
        fire.waveVertical = Wave("SinglePushWaveVertical", 2, 0.5f);
        fire.waveHorizontal = Wave("SinglePushWaveHorizontal", 0.5f, 2);
        playerPrefab.AddComponent<SelfExplode>().explosion = playerExplosion;
        playerPrefab.AddComponent<KillPlayer>().debris = playerDebris;
        playerPrefab.AddComponent<iFrameManager>();
        playerPrefab.AddComponent<PowerUpCollisions>();
        playerPrefab.GetComponent<SpriteRenderer>().sprite = Sprites(playerPrefab.AddComponent<PlayerAnimationManager>()).idleFrame;
        Engine.Prefab(playerPrefab);
        // The live player is a clone of the finished prefab; Unity names clones with a "(Clone)"
        // suffix, so the name is set back to Player. TimeManager gets this clone, while
        // RespawnPlayer gets the prefab.
        GameObject player = UnityEngine.Object.Instantiate(playerPrefab);
        player.name = "Player";

        GameObject gameManager = new GameObject("GameManager");
        gameManager.tag = "GameManager";
        gameManager.AddComponent<GameManager>();
        SpawnEnemy spawnEnemy = gameManager.AddComponent<SpawnEnemy>();
        // These four enemy prefabs are built only here, since nothing else holds them.
        spawnEnemy.wanderer = Enemy<EnemyWanderer>();
        spawnEnemy.patroller = Enemy<EnemyPatroller>();
        spawnEnemy.bouncer = Enemy<EnemyBouncer>();
        spawnEnemy.chaser = Enemy<EnemyChaser>();
        spawnEnemy.randomShooter = randomShooter;
        spawnEnemy.exploder = exploder;
        spawnEnemy.charger = Enemy<EnemyCharger>();
        spawnEnemy.wanderThenChase = wanderThenChase;
        spawnEnemy.cluster = cluster;
        spawnEnemy.targetedShooter = targetedShooter;
        spawnEnemy.mineDropper = mineDropper;
        spawnEnemy.fourwayShooter = fourwayShooter;
        spawnEnemy.randomThreewayShooter = randomThreewayShooter;
        spawnEnemy.spawner = spawner;
        spawnEnemy.levelMine = levelMine;
        spawnEnemy.wormhole = wormhole;
        spawnEnemy.warpSpawn = warpSpawn;
        spawnEnemy.spawnTestObject = spawnTestObject;
        spawnEnemy.bumperLayout = bumper;
        spawnEnemy.wallLayout = walls;
        spawnEnemy.levelLabel = levelLabel;
        gameManager.AddComponent<LevelManager>();
        gameManager.AddComponent<LevelTimer>().deathChaser = deathChaser;
        LiveManager lives = gameManager.AddComponent<LiveManager>();
        // LiveManager shows lives on a new label and game over on the level label, which
        // ManageTextAlpha also handles.
        lives.lifeDisplay = Label("LivesLabel");
        lives.gameOverDisplay = levelLabel;
        gameManager.AddComponent<PointsManager>().scoreLabel = Label("ScoreLabel");
        GameOverManagment gameOver = gameManager.AddComponent<GameOverManagment>();
        gameOver.restartText = resumeLabel;
        gameOver.pauseText = pauseLabel;
        gameOver.exitText = exitLabel;
        gameOver.submitText = submitLabel;
        gameOver.submittingText = submittingLabel;
        // The high score is shown on the power-up label, which PowerUpManager and ManageTextAlpha
        // also use.
        gameOver.highscoreText = powerUpLabel;
        gameManager.AddComponent<RespawnPlayer>().player = playerPrefab;
        gameManager.AddComponent<RoamerSpawner>().roamer = roamer;
        PowerUpManager powerUps = gameManager.AddComponent<PowerUpManager>();
        powerUps.debris = particle;
        powerUps.explosionPowerUp = explosionPowerUp;
        powerUps.extraBomb = extraBomb;
        powerUps.extraLife = PowerUp("PowerUpExtraLife");
        powerUps.slowDownExtension = PowerUp("PowerUpSlowDownExtension");
        powerUps.biggerWave = PowerUp("PowerUpBiggerWave");
        powerUps.powerUpDisplay = powerUpLabel;
        TimeManager time = gameManager.AddComponent<TimeManager>();
        time.thePlayer = player;
        time.text = Label("SlowMooLabel");
        PauseGame pause = gameManager.AddComponent<PauseGame>();
        pause.pausedText = pauseLabel;
        pause.resumeText = resumeLabel;
        pause.exitText = exitLabel;
        ManageTextAlpha alpha = gameManager.AddComponent<ManageTextAlpha>();
        alpha.levelLabel = levelLabel;
        alpha.powerUpLabel = powerUpLabel;
        alpha.pauseLabel = pauseLabel;
        alpha.resumeLabel = resumeLabel;
        alpha.exitLabel = exitLabel;
        alpha.submitLabel = submitLabel;
        alpha.submittingLabel = submittingLabel;
        // trackOne and trackTwo each get an AudioSource of their own on the GameManager, both set
        // to loop below.
        MusicManager music = Sources(gameManager.AddComponent<MusicManager>());
        music.trackOne.loop = true;
        music.trackTwo.loop = true;
        // Unity plays the first track on awake.
        music.trackOne.Play();
        gameManager.AddComponent<BombManager>();
        gameManager.AddComponent<ExplosionManager>();
        gameManager.AddComponent<WaveManagement>();
        gameManager.AddComponent<SpawnBombPowerUp>().bonusBomb = bonusBomb;
        gameManager.AddComponent<SpawnedCounter>();
        gameManager.AddComponent<EnemyOrderManagement>();
        gameManager.AddComponent<AchievementManager>();
        gameManager.AddComponent<StretchFillManager>().camera = camera;

        // Every Play...Sound component but PlayExplosionSound, which plays as it starts, then AdjustSoundVolume,
        // which sets the volume of all but the music.
        GameObject audioManager = new GameObject("AudioManager");
        audioManager.tag = "AudioManager";
        // Every type in the game scripts' assembly is scanned, so any class named Play...Sound,
        // such as PlayWaveSound, is added with its AudioSource fields filled, and a new one is
        // picked up with no change here.
        foreach (Type t in typeof(PlayWaveSound).Assembly.GetTypes())
        {
            if (t.Name.StartsWith("Play") && t.Name.EndsWith("Sound") && t != typeof(PlayExplosionSound)) Sources(audioManager.AddComponent(t));
        }
        audioManager.AddComponent<AdjustSoundVolume>();
    }

    // An object with a tag and a sprite named after it, and a box collider unless width is 0.
    static GameObject Make(string name, string tag, float width, float height, bool trigger = true, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        // With width 0 the height is ignored.
        if (width > 0)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
        return go;
    }

    static Text Label(string name)
    {
        // A bare Text with no parent or Canvas; its text starts empty, so show lists the label
        // only once a script writes to it.
        return new GameObject(name).AddComponent<Text>();
    }

    // A wall block of four faces, each named after the arena wall that turns enemies the same way (its left
    // face turns them back left, as the RightBoundry does). A block on the floor or ceiling has no face against
    // it, which would turn enemies out through the arena wall.
    static void Block(GameObject layout, float x, float y, float width, float height, bool onArenaWall = false)
    {
        // Each face is 0.5 thick and lies inside the block's edge: for x 8.775 and width 3.95 the
        // faces centre at 8.775 ± 1.725, that is 7.05 and 10.5, so their outer sides meet the
        // block's edges at 6.8 and 10.75.
        const float FACE = 0.5f;
        Make("RightBoundry", "Boundry", FACE, height, false, x - (width - FACE) / 2, y).transform.SetParent(layout.transform);
        Make("LeftBoundry", "Boundry", FACE, height, false, x + (width - FACE) / 2, y).transform.SetParent(layout.transform);
        // The lower face is named TopBoundry and the upper BottomBoundry. For the floor block at y
        // -4.4 with onArenaWall, the lower face at -6.15 is skipped and the upper at -2.65 kept;
        // for the ceiling block at 4.4 it is the reverse.
        if (!onArenaWall || y > 0) Make("TopBoundry", "Boundry", width, FACE, false, x, y - (height - FACE) / 2).transform.SetParent(layout.transform);
        if (!onArenaWall || y < 0) Make("BottomBoundry", "Boundry", width, FACE, false, x, y + (height - FACE) / 2).transform.SetParent(layout.transform);
    }

    // Fills every Sprite field (animation frames) with a blank sprite named after the object and the field.
    static T Sprites<T>(T component) where T : Component
    {
        // GetFields without flags lists only public fields; component.name is the object's name,
        // so a frame on the player reads "Player.idleFrame".
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(Sprite)) f.SetValue(component, new Sprite { name = component.name + "." + f.Name });
        }
        return component;
    }

    // Gives every AudioSource field a source of its own on the component's object, with a blank clip named
    // after the field ("trackOne" plays "TrackOne").
    static T Sources<T>(T component) where T : Component
    {
        // GetType, not typeof(T): the Play...Sound loop in Build passes components typed only as
        // Component, whose AudioSource fields typeof(T) would not list.
        foreach (FieldInfo f in component.GetType().GetFields())
        {
            if (f.FieldType != typeof(AudioSource)) continue;
            // A new source per field, so no two fields share one.
            AudioSource source = component.gameObject.AddComponent<AudioSource>();
            source.clip = new AudioClip { name = char.ToUpper(f.Name[0]) + f.Name.Substring(1) };
            f.SetValue(component, source);
        }
        return component;
    }
}
