using UnityEngine;

/// <summary>
/// Values carried from MenuScene into GameScene. Until the menu writes them they hold the stored
/// values, with the same defaults the menu's options use.
/// </summary>
public static class CrossData
{
    public static int startingLevel = 1;
    public static float lastHighScore = PlayerPrefs.GetFloat("High Score", 0);
    public static float musicVolume = PlayerPrefs.GetFloat("Music Volume", 0.4f);
    public static float soundVolume = PlayerPrefs.GetFloat("Sound Volume", 0.5f);
    public static bool fartsOn = PlayerPrefs.GetInt("Farts On", 1) == 1;
    public static bool stretchOn = PlayerPrefs.GetInt("Stretch On", 1) == 1;
}
