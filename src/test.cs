/*
 * Connects to a Steam leaderboard and uploads a score to it. When SteamManager reports Steam is
 * initialized, Start asks for the leaderboard by name and starts a timer that pumps Steam
 * callbacks. It also schedules Test123 to upload a fixed score five seconds later. The find
 * callback stores the leaderboard handle in static state, which UpdateScore then uses; upload
 * results are only logged.
 */
using UnityEngine;
using Steamworks;
using System.Threading;

public class test : MonoBehaviour {
    const string s_leaderboardName = "HIGH_SCORES";
    /// <summary>
    /// ForceUpdate makes Steam keep the uploaded score even when it is lower than the stored one.
    /// </summary>
    const ELeaderboardUploadScoreMethod s_leaderboardMethod = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate;
    private static bool s_initialized = false;
    private static SteamLeaderboard_t s_currentLeaderboard;
    /// <summary>
    /// Each CallResult runs the handler bound with Set once its async call completes and callbacks
    /// are pumped.
    /// </summary>
    private static CallResult<LeaderboardFindResult_t> m_findResult = new CallResult<LeaderboardFindResult_t>(null);
    private static CallResult<LeaderboardScoreUploaded_t> m_uploadResult = new CallResult<LeaderboardScoreUploaded_t>(null);
    static System.Threading.Timer timer1;

    void Start()
    {
        if (SteamManager.Initialized)
        {
            Init();
            s_initialized = true;
            // Invoke calls Test123 by name once, five seconds after Start.
            Invoke("Test123", 5.0f);
        }
    }

    void Test123()
    {
        UpdateScore(13236);
    }

    public static void UpdateScore(int score)
    {
        if (!s_initialized) 
        {
            Debug.Log("Can't upload to the leaderboard because isn't loadded yet");
            return;
        }
        // The upload is asynchronous; the returned handle ties its completion to
        // OnLeaderboardUploadResult.
        SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(s_currentLeaderboard, s_leaderboardMethod, score, null, 0);
        m_uploadResult.Set(handle, OnLeaderboardUploadResult);
        var cSteamIDs = new CSteamID[] { SteamUser.GetSteamID() };
        print(SteamUserStats.DownloadLeaderboardEntriesForUsers(s_currentLeaderboard, cSteamIDs, cSteamIDs.Length));
    }
    
    public static void Init () {
        SteamAPICall_t handle = SteamUserStats.FindLeaderboard(s_leaderboardName);
        m_findResult.Set(handle, OnLeaderboardFindResult);
        InitTimer();
    }
    
    private static void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool failure)
    {
        s_currentLeaderboard = pCallback.m_hSteamLeaderboard;
        s_initialized = true;
    }

    private static void OnLeaderboardUploadResult(LeaderboardScoreUploaded_t pCallback, bool failure)
    {
        Debug.Log("STEAM LEADERBOARDS: failure - " + failure.ToString() + " Completed - " + pCallback.m_bSuccess + " NewScore: " + pCallback.m_nGlobalRankNew + " Score " + pCallback.m_nScore + " HasChanged - " + pCallback.m_bScoreChanged);
    }


    public static void InitTimer()
    {
        // Starts at once and repeats every 1000 ms on a thread-pool thread, not Unity's main
        // thread. The static field keeps the timer from being collected; a timer from an earlier
        // Start is stopped first.
        if (timer1 != null)
            timer1.Dispose();
        timer1 = new System.Threading.Timer(timer1_Tick, null, 0, 1000);
    }
    
    static void timer1_Tick(object state)
    {
        // Dispatches completed Steam calls, so the CallResult handlers run on this timer thread.
        SteamAPI.RunCallbacks();
    }
}
