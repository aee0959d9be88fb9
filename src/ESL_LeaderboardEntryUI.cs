/*
 * Fills one leaderboard row's rank, name and score text, either from an entry or from raw values;
 * a null entry shows dashes.
 */
using UnityEngine;
using UnityEngine.UI;
using EasySteamLeaderboard;
public class ESL_LeaderboardEntryUI : MonoBehaviour {
    public Text RankText;
    public Text PlayerNameText;
    public Text ScoreText;

    public void Initialize(ESL_LeaderboardEntry entry) {
        if (entry == null) {
            Reset();
            return;
        }
        PlayerNameText.text = entry.PlayerName;
        RankText.text = entry.GlobalRank.ToString();
        ScoreText.text = entry.Score;
    }

    public void Initialize(string pname, int rank, string score) {
        PlayerNameText.text = pname;
        RankText.text =rank.ToString();
        ScoreText.text = score;
    }

    /// <summary>
    /// Reset is public, so a row can be blanked without passing an entry.
    /// </summary>
    public void Reset() {
        RankText.text = "-";
        PlayerNameText.text = "-";
        ScoreText.text = "-";
    }
}
