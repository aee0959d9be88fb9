/*
 * Unlocks Steam achievements through the Steamworks user-stats API. One achievement unlocks by
 * itself when the component starts. Every other one has its own public method, which sets one
 * fixed achievement ID and at once asks Steam to store stats. The class keeps no state of its own:
 * unlock status lives in Steam, so the methods need no particular call order.
 */
using UnityEngine;
using Steamworks;

public class AchievementManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Unity calls Start once, when the component is first enabled, so this runs each time an
        // object carrying it enters a scene; Steam keeps an achievement unlocked after the first
        // time.
        SteamUserStats.SetAchievement("GAME_STARTED");
        // SetAchievement changes only the local Steam client's copy; StoreStats is what sends the
        // change to the Steam servers.
        SteamUserStats.StoreStats();
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    //LEVEL COMPLETION
    public void Level5Achievement()
    {
        // The level achievements go in steps of five, from LEVEL_5 to LEVEL_50. Nothing here
        // checks the level reached, so the caller decides when each one applies.
        SteamUserStats.SetAchievement("LEVEL_5");
        SteamUserStats.StoreStats();
    }

    public void Level10Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_10");
        SteamUserStats.StoreStats();
    }

    public void Level15Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_15");
        SteamUserStats.StoreStats();
    }

    public void Level20Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_20");
        SteamUserStats.StoreStats();
    }

    public void Level25Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_25");
        SteamUserStats.StoreStats();
    }

    public void Level30Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_30");
        SteamUserStats.StoreStats();
    }

    public void Level35Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_35");
        SteamUserStats.StoreStats();
    }

    public void Level40Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_40");
        SteamUserStats.StoreStats();
    }

    public void Level45Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_45");
        SteamUserStats.StoreStats();
    }

    public void Level50Achievement()
    {
        SteamUserStats.SetAchievement("LEVEL_50");
        SteamUserStats.StoreStats();
    }

    public void CompleteGameAchievement()
    {
        SteamUserStats.SetAchievement("GAME_COMPLETED");
        SteamUserStats.StoreStats();
    }

    public void OneCreditCompletion()
    {
        SteamUserStats.SetAchievement("ONE_CREDIT_COMPLETE");
        SteamUserStats.StoreStats();
    }


    //ENEMY KILLED
    public void KilledBouncer()
    {
        // Each enemy method unlocks one ID named after that enemy. The IDs must match those
        // defined for the app on Steam, or SetAchievement returns false and nothing unlocks.
        SteamUserStats.SetAchievement("KILLED_BOUNCER");
        SteamUserStats.StoreStats();
    }

    public void KilledCharger()
    {
        SteamUserStats.SetAchievement("KILLED_CHARGER");
        SteamUserStats.StoreStats();
    }

    public void KilledChaser()
    {
        SteamUserStats.SetAchievement("KILLED_CHASER");
        SteamUserStats.StoreStats();
    }

    public void KilledCluster()
    {
        SteamUserStats.SetAchievement("KILLED_CLUSTER");
        SteamUserStats.StoreStats();
    }

    public void KilledClusterSpawn()
    {
        // KILLED_CLUSTER_SPAWN is an ID separate from KILLED_CLUSTER, so calling one of these two
        // methods never sets the other's achievement.
        SteamUserStats.SetAchievement("KILLED_CLUSTER_SPAWN");
        SteamUserStats.StoreStats();
    }

    public void KilledExploder()
    {
        SteamUserStats.SetAchievement("KILLED_EXPLODER");
        SteamUserStats.StoreStats();
    }

    public void KilledFourwayShooter()
    {
        SteamUserStats.SetAchievement("KILLED_FOURWAY_SHOOTER");
        SteamUserStats.StoreStats();
    }

    public void KilledMineDropper()
    {
        SteamUserStats.SetAchievement("KILLED_MINE_DROPPER");
        SteamUserStats.StoreStats();
    }

    public void KilledRandomShooter()
    {
        SteamUserStats.SetAchievement("KILLED_RANDOM_SHOOTER");
        SteamUserStats.StoreStats();
    }

    public void KilledThreewayShooter()
    {
        SteamUserStats.SetAchievement("KILLED_THREEWAY_SHOOTER");
        SteamUserStats.StoreStats();
    }

    public void KilledRoamer()
    {
        SteamUserStats.SetAchievement("KILLED_ROAMER");
        SteamUserStats.StoreStats();
    }

    public void KilledPatroller()
    {
        SteamUserStats.SetAchievement("KILLED_PATROLLER");
        SteamUserStats.StoreStats();
    }

    public void KilledEnemySpawn()
    {
        // In the same way, KILLED_ENEMY_SPAWN and KILLED_SPAWNER are two distinct IDs set by two
        // different methods.
        SteamUserStats.SetAchievement("KILLED_ENEMY_SPAWN");
        SteamUserStats.StoreStats();
    }

    public void KilledSpawner()
    {
        SteamUserStats.SetAchievement("KILLED_SPAWNER");
        SteamUserStats.StoreStats();
    }

    public void KilledTargetedShooter()
    {
        SteamUserStats.SetAchievement("KILLED_TARGETED_SHOOTER");
        SteamUserStats.StoreStats();
    }

    public void KilledWanderer()
    {
        SteamUserStats.SetAchievement("KILLED_WANDERER");
        SteamUserStats.StoreStats();
    }

    public void KilledWandererChaser()
    {
        // StoreStats runs after every single unlock, so an unlock set just before the game closes
        // is still sent.
        SteamUserStats.SetAchievement("KILLED_WANDERER_CHASER");
        SteamUserStats.StoreStats();
    }
}
