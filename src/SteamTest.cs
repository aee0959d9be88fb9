using UnityEngine;
using Steamworks;

public class SteamTest : MonoBehaviour {
    // Use this for initialization
    void Start () {
        if (!SteamManager.Initialized) { return; }

    }

    // Update is called once per frame
    void Update () {
        
    }
}
