// Stand-in for the SteamManager script that Steamworks.NET users keep beside their code: Steam is always
// taken as started (the Steamworks stand-in needs no start-up).
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get { return true; } }
}
