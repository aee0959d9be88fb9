/*
 * Registers the three scene builders with Engine and loads the first scene, then turns each typed
 * line into one action: an input or UI change followed by one Engine.Step, a run of steps for
 * wait, or a text snapshot for show, which also empties the sound log. Program calls Start once,
 * then Run for each line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;
using Steamworks;

// The typed commands: input for the next frame, waiting, and a printout of what the scene shows.
public static class Commands
{
    public static void Start(string scene = "MenuScene")
    {
        Engine.RegisterScene("MenuScene", MenuScene.Build);
        Engine.RegisterScene("GameScene", GameScene.Build);
        Engine.RegisterScene("SteamTest", MenuScene.BuildSteamTest);
        SceneManager.LoadScene(scene);
    }

    public static string Run(string line)
    {
        // Split drops repeated spaces; a line with no words would make the indexing below throw,
        // which Program avoids by skipping blank lines.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // For "axis Move Horizontal 0.5", rest is "Move Horizontal 0.5", head is "Move Horizontal"
        // and last is "0.5".
        string rest = string.Join(" ", words.Skip(1));                  // ACTION or NAME
        string head = string.Join(" ", words.Skip(1).SkipLast(1));       // before VALUE
        string last = words[words.Length - 1];
        switch (words[0])
        {
            case "press": InputDevice.Press(rest); break;
            case "hold": InputDevice.Hold(rest); break;
            case "release": InputDevice.Release(rest); break;
            case "axis": InputDevice.SetAxis(head, Number(last)); break;
            case "joystick": InputDevice.joystickCount = int.Parse(rest); break;
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(rest)); break;
            // GameObject.Find only sees active objects, so a name inside an inactive panel gives a
            // NullReferenceException here.
            case "click": GameObject.Find(rest).GetComponent<Button>().onClick.Invoke(); break;
            // A new value calls onValueChanged, as in Unity.
            case "slider": GameObject.Find(head).GetComponent<Slider>().value = Number(last); break;
            // Any last word other than "on", including "ON", turns the toggle off.
            case "toggle": GameObject.Find(head).GetComponent<Toggle>().isOn = last == "on"; break;
            case "wait":
                // Seconds become 60 steps each and are rounded: wait 0.5 gives 30 steps, wait 0.01
                // gives 1, and zero or less gives none. It returns without the extra step that
                // input commands take.
                for (int i = (int)Math.Round(Number(rest) * 60); i > 0 && !Engine.quit; i--)
                {
                    Engine.Step();
                }
                return "";
            case "show": return Show();
            default: return "unknown command: " + line;
        }
        // An input counts from the next frame on, so it runs that frame.
        Engine.Step();
        return "";
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("Scene: " + SceneManager.GetActiveScene().name);
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (!string.IsNullOrEmpty(t.text)) sb.AppendLine(t.name + ": " + t.text.Replace("\n", "\\n"));
        }
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
        {
            if (!string.IsNullOrEmpty(t.text)) sb.AppendLine(t.name + ": " + t.text.Replace("\n", "\\n"));
        }
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            Vector3 p = player.transform.position;
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Player at: {0:0.00}, {1:0.00}", p.x, p.y));
        }
        // Tags of active objects are counted and sorted ordinally, so two enemies and a player
        // always print as "Enemy 2, Player 1".
        var tags = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.tag).Where(t => t != "Untagged")
            .GroupBy(t => t).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.Key + " " + g.Count());
        sb.AppendLine("Tags: " + string.Join(", ", tags));
        sb.AppendLine("Sounds: " + string.Join(", ", Engine.sounds));
        // Clearing after the print means each show lists only the sounds played since the one
        // before.
        Engine.sounds.Clear();
        sb.AppendLine("Achievements: " + string.Join(", ", SteamUserStats.achievements));
        foreach (string board in SteamUserStats.leaderboards.Keys.ToList())
        {
            sb.AppendLine("Leaderboard " + board + ": " + string.Join(", ", SteamUserStats.Ranked(board).Select(r => r.name + " " + r.score)));
        }
        return sb.ToString().TrimEnd('\n');
    }
}
