// Stand-in for the Easy Steam Leaderboard asset (namespace EasySteamLeaderboard, plus its global
// RFG_ESL_Singleton<T> and ESL_LeaderboardUI): a small working replacement that reads and writes the
// Steamworks stand-in's in-memory boards (SteamUserStats.Ranked / SetScore). Nothing in src pumps
// SteamAPI.RunCallbacks every frame, so results are handed to the callback at once, always Success.
using System;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;

namespace EasySteamLeaderboard
{
    public enum ESL_ResultCode
    {
        Success,
    }

    public class ESL_LeaderboardEntry
    {
        public string PlayerName;
        public int GlobalRank;
        public string Score;
    }

    public class ESL_Leaderboard
    {
        public ESL_ResultCode resultCode;
        public List<ESL_LeaderboardEntry> GlobalEntries = new List<ESL_LeaderboardEntry>();
        public List<ESL_LeaderboardEntry> FriendsEntries = new List<ESL_LeaderboardEntry>();
        public ESL_LeaderboardEntry SteamUserEntry;

        public class LeaderboardEntry
        {
            public enum EntryType
            {
                GlobalAroundUser,
            }
        }
    }

    public class ESL_UploadResult
    {
        public ESL_ResultCode resultCode;
    }

    public class EasySteamLeaderboards : RFG_ESL_Singleton<EasySteamLeaderboards>
    {
        // GlobalEntries: ranks start to end (1-based, inclusive).
        public void GetLeaderboard(string leaderboardName, Action<ESL_Leaderboard> onDone, int start, int end)
        {
            List<ESL_LeaderboardEntry> all;
            ESL_Leaderboard result = Read(leaderboardName, out all);
            result.GlobalEntries = all.FindAll(e => e.GlobalRank >= start && e.GlobalRank <= end);
            onDone(result);
        }

        // GlobalEntries: the ranks within range of the user's own (none when the user has no entry).
        public void GetLeaderboard(string leaderboardName, Action<ESL_Leaderboard> onDone, ESL_Leaderboard.LeaderboardEntry.EntryType entryType, int range)
        {
            List<ESL_LeaderboardEntry> all;
            ESL_Leaderboard result = Read(leaderboardName, out all);
            if (result.SteamUserEntry != null)
                result.GlobalEntries = all.FindAll(e => Math.Abs(e.GlobalRank - result.SteamUserEntry.GlobalRank) <= range);
            onDone(result);
        }

        public void UploadScoreToLeaderboard(string leaderboardName, int score, Action<ESL_UploadResult> onDone)
        {
            SteamUserStats.SetScore(leaderboardName, score);
            onDone(new ESL_UploadResult { resultCode = ESL_ResultCode.Success });
        }

        // The user is the only friend the stand-in knows, so FriendsEntries holds the user's entry if any.
        static ESL_Leaderboard Read(string leaderboardName, out List<ESL_LeaderboardEntry> all)
        {
            var result = new ESL_Leaderboard { resultCode = ESL_ResultCode.Success };
            all = new List<ESL_LeaderboardEntry>();
            List<LeaderboardRow> rows = SteamUserStats.Ranked(leaderboardName);
            for (int i = 0; i < rows.Count; i++)
            {
                var entry = new ESL_LeaderboardEntry { PlayerName = rows[i].name, GlobalRank = i + 1, Score = rows[i].score.ToString() };
                all.Add(entry);
                if (rows[i].user.m_SteamID == SteamUser.GetSteamID().m_SteamID)
                {
                    result.SteamUserEntry = entry;
                    result.FriendsEntries.Add(entry);
                }
            }
            return result;
        }
    }
}

// Instance: the scene's T, or a new GameObject carrying a new T when there is none.
public class RFG_ESL_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

public class ESL_LeaderboardUI : MonoBehaviour
{
    public enum LeaderboardFilter
    {
        Global,
    }
}
