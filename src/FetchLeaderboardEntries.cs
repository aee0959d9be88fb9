/*
 * Reads and updates the HIGH_SCORES board through the leaderboard library singleton, with every
 * result handled in an asynchronous callback. FetchEntries appends each global entry to
 * currentScoresString and shows it in scoreTable, while FetchThisPlayerEntry only logs the user's
 * parsed score. UpdateScore reads the user's current score and uploads newScore only when it is
 * higher. In either case it then calls FetchEntries, which on the upload path runs inside the
 * upload's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class FetchLeaderboardEntries : MonoBehaviour {

    /// <summary>
    /// The score UpdateScore compares with the stored one and uploads if it is higher.
    /// </summary>
    int newScore = 800;
    private int currentUserScore;
    /// <summary>
    /// Not cleared in this class, so each FetchEntries call appends to the text left by earlier
    /// calls.
    /// </summary>
    private string currentScoresString;

    public GameObject scoreTable;
	// Use this for initialization
	void Start () {
		
	}

    void FetchEntries()
    {
        RFG_ESL_Singleton<EasySteamLeaderboard.EasySteamLeaderboards>.Instance.GetLeaderboard(
            "HIGH_SCORES",
            new System.Action<EasySteamLeaderboard.ESL_Leaderboard>(
            (result) =>
            {
                // Check success
                if (result.resultCode == EasySteamLeaderboard.ESL_ResultCode.Success)
                {
                    //Show scores
                    for (int i = 0; i < result.GlobalEntries.Count; i++)
                    {
                        currentScoresString += "Entry " + (i + 1) + " : " + result.GlobalEntries[i].PlayerName + " - " +
                            result.GlobalEntries[i].Score + "\n";

                        Debug.Log("Entry " + (i + 1) + " : " + result.GlobalEntries[i].PlayerName + " - " +
                            result.GlobalEntries[i].Score + "\n");
                    }

                    scoreTable.GetComponent<Text>().text = currentScoresString;
                }
                else
                    Debug.Log("Failed fetching: " + result.resultCode);
            }), // Func
            1, 100); // start/end index
    }

    void FetchThisPlayerEntry()
    {
        RFG_ESL_Singleton<EasySteamLeaderboard.EasySteamLeaderboards>.Instance.GetLeaderboard(
        "HIGH_SCORES",
        new System.Action<EasySteamLeaderboard.ESL_Leaderboard>(
        (result) =>
        {
            // Check success
            if (result.resultCode == EasySteamLeaderboard.ESL_ResultCode.Success)
            {
                // A player with no entry has no SteamUserEntry; the score then reads 0.
                int.TryParse(result.SteamUserEntry?.Score, out currentUserScore);
                Debug.Log(currentUserScore);
            }
            else
                Debug.Log("Failed fetching: " + result.resultCode);
        }), // Func
        1, 100); // start/end index
    }

    void UpdateScore()
    {
        //Update Last score obtained.
        RFG_ESL_Singleton<EasySteamLeaderboard.EasySteamLeaderboards>.Instance.GetLeaderboard(
        "HIGH_SCORES",
        new System.Action<EasySteamLeaderboard.ESL_Leaderboard>(
        (result) =>
        {
            // Check success
            if (result.resultCode == EasySteamLeaderboard.ESL_ResultCode.Success)
            {
                // With no entry the score parses as 0, so any positive newScore is uploaded.
                // Example: a stored 750 against 800 uploads, while a stored 900 only refreshes the
                // table.
                int.TryParse(result.SteamUserEntry?.Score, out currentUserScore);

                if (newScore > currentUserScore)
                {
                        // The upload result is not inspected; the table is refetched whatever the
                        // upload returned.
                        RFG_ESL_Singleton<EasySteamLeaderboard.EasySteamLeaderboards>.Instance
                            .UploadScoreToLeaderboard("HIGH_SCORES", newScore, new System.Action<EasySteamLeaderboard.ESL_UploadResult>(
                            (result2) =>
                            {
                                //Show scores     
                                FetchEntries();
                            }));
                }
                else
                {
                    FetchEntries();
                }

            }
            else
                Debug.Log("Failed fetching: " + result.resultCode);
        }), // Func
        1, 100); // start/end index
    }
}
