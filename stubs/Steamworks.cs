// Stand-in for Steamworks.NET (the Steam sign-in, stats and leaderboard service), with only the calls src
// makes. Nothing is sent anywhere: achievements and leaderboards live in memory, the signed-in user is a
// fixed local one, and the results of async calls (FindLeaderboard, UploadLeaderboardScore) are queued
// and handed to their CallResult only by SteamAPI.RunCallbacks (test.cs pumps it from a timer thread).
// Stand-in only, not Steamworks API:
//   SteamUserStats.achievements   List<string>: achievement names sent by StoreStats, in the order first set
//   SteamUserStats.leaderboards   board name -> List<LeaderboardRow> (user, name, score), in upload order
//   SteamUserStats.SetScore(board, score)  stores the local user's score on a board (creates the board)
//   SteamUserStats.Ranked(board)  the board's rows by score, highest first
//   SteamUser.personaName         the local user's display name
//   LeaderboardRow                one stored leaderboard entry
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id) { m_SteamID = id; }
    }

    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;

        public override string ToString() { return m_SteamAPICall.ToString(); }
    }

    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;
    }

    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodForceUpdate,
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
    }

    public struct LeaderboardScoreUploaded_t
    {
        public bool m_bSuccess;
        public int m_nScore;
        public bool m_bScoreChanged;
        public int m_nGlobalRankNew;
    }

    // Stand-in only.
    public class LeaderboardRow
    {
        public CSteamID user;
        public string name;
        public int score;
    }

    public static class SteamUser
    {
        public static string personaName = "Player";

        public static CSteamID GetSteamID() { return new CSteamID(1); }
    }

    public static class SteamUserStats
    {
        public static readonly List<string> achievements = new List<string>();
        public static readonly Dictionary<string, List<LeaderboardRow>> leaderboards = new Dictionary<string, List<LeaderboardRow>>();

        static readonly List<string> unsent = new List<string>();
        static readonly List<string> boardNames = new List<string>(); // handle n is boardNames[n - 1]

        public static bool SetAchievement(string name)
        {
            if (!achievements.Contains(name) && !unsent.Contains(name))
                unsent.Add(name);
            return true;
        }

        public static bool StoreStats()
        {
            achievements.AddRange(unsent);
            unsent.Clear();
            return true;
        }

        public static SteamAPICall_t FindLeaderboard(string name)
        {
            Board(name);
            var result = new LeaderboardFindResult_t();
            result.m_hSteamLeaderboard.m_SteamLeaderboard = (ulong)(boardNames.IndexOf(name) + 1);
            return SteamAPI.Queue(result);
        }

        // Scores stay as uploaded, ranked only when read; details are not kept.
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t board, ELeaderboardUploadScoreMethod method, int score, int[] details, int detailsCount)
        {
            var result = new LeaderboardScoreUploaded_t();
            ulong n = board.m_SteamLeaderboard;
            if (n >= 1 && n <= (ulong)boardNames.Count)
            {
                string name = boardNames[(int)n - 1];
                LeaderboardRow own = Own(name);
                result.m_bScoreChanged = own == null || own.score != score;
                SetScore(name, score);
                result.m_bSuccess = true;
                result.m_nScore = score;
                result.m_nGlobalRankNew = Ranked(name).IndexOf(Own(name)) + 1;
            }
            return SteamAPI.Queue(result);
        }

        // No result type for the download is used in src, so nothing is queued for it.
        public static SteamAPICall_t DownloadLeaderboardEntriesForUsers(SteamLeaderboard_t board, CSteamID[] users, int count)
        {
            return SteamAPI.NewCall();
        }

        // Stand-in only.
        public static void SetScore(string board, int score)
        {
            LeaderboardRow own = Own(board);
            if (own == null)
            {
                own = new LeaderboardRow { user = SteamUser.GetSteamID(), name = SteamUser.personaName };
                Board(board).Add(own);
            }
            own.score = score;
        }

        static List<LeaderboardRow> Board(string name)
        {
            List<LeaderboardRow> rows;
            if (!leaderboards.TryGetValue(name, out rows))
            {
                rows = new List<LeaderboardRow>();
                leaderboards[name] = rows;
            }
            if (!boardNames.Contains(name))
                boardNames.Add(name);
            return rows;
        }

        static LeaderboardRow Own(string board)
        {
            return Board(board).Find(r => r.user.m_SteamID == SteamUser.GetSteamID().m_SteamID);
        }

        // Stand-in only: the board's rows by score, highest first (ties keep upload order).
        public static List<LeaderboardRow> Ranked(string board)
        {
            return Board(board).OrderByDescending(r => r.score).ToList();
        }
    }

    public class CallResult<T>
    {
        public CallResult(Action<T, bool> func)
        {
        }

        // The result reaches func (with no I/O failure) at a later SteamAPI.RunCallbacks.
        public void Set(SteamAPICall_t call, Action<T, bool> func)
        {
            SteamAPI.Register(call, r => func((T)r, false));
        }
    }

    public static class SteamAPI
    {
        static readonly object gate = new object();
        static ulong lastCall;
        static readonly Dictionary<ulong, object> done = new Dictionary<ulong, object>();
        static readonly Dictionary<ulong, Action<object>> waiting = new Dictionary<ulong, Action<object>>();

        // Hands every finished call whose CallResult is set to it; the others wait for their Set.
        public static void RunCallbacks()
        {
            var ready = new List<KeyValuePair<Action<object>, object>>();
            lock (gate)
            {
                foreach (ulong id in new List<ulong>(done.Keys))
                {
                    Action<object> f;
                    if (waiting.TryGetValue(id, out f))
                    {
                        ready.Add(new KeyValuePair<Action<object>, object>(f, done[id]));
                        done.Remove(id);
                        waiting.Remove(id);
                    }
                }
            }
            foreach (var r in ready)
                r.Key(r.Value);
        }

        internal static SteamAPICall_t NewCall()
        {
            lock (gate)
                return new SteamAPICall_t { m_SteamAPICall = ++lastCall };
        }

        internal static SteamAPICall_t Queue(object result)
        {
            SteamAPICall_t call = NewCall();
            lock (gate)
                done[call.m_SteamAPICall] = result;
            return call;
        }

        internal static void Register(SteamAPICall_t call, Action<object> f)
        {
            lock (gate)
                waiting[call.m_SteamAPICall] = f;
        }
    }
}
