/*
 * A button handler broadcasts this selector's filter on a static event shared by all selectors;
 * nothing happens when there are no subscribers.
 */
using UnityEngine;

using EasySteamLeaderboard;

public class ESL_LeaderboardFilterSelector : MonoBehaviour {
    public static event System.Action<ESL_LeaderboardUI.LeaderboardFilter> onFilterSelected;
    public ESL_LeaderboardUI.LeaderboardFilter filterType;

    public void OnFilterSelected() {
        if (onFilterSelected != null) {
            onFilterSelected(filterType);
        }
    }
}
