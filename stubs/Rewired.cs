// Stand-in for Rewired (input library): ReInput.players.GetPlayer(id) and the Player calls src makes,
// plus Rewired.UI.ControlMapper.ControlMapper (the remapping screen) shown and hidden by Open/Close.
// Stand-in only, not Rewired API: InputDevice, the one input device that every player reads.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();

        public class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId)
            {
                Player p;
                if (!byId.TryGetValue(playerId, out p))
                {
                    p = new Player();
                    byId[playerId] = p;
                }
                return p;
            }
        }
    }

    public class Player
    {
        public readonly ControllerHelper controllers = new ControllerHelper();

        public float GetAxis(string actionName) { return InputDevice.GetAxis(actionName); }
        public bool GetButton(string actionName) { return InputDevice.GetButton(actionName); }
        public bool GetButtonDown(string actionName) { return InputDevice.GetButtonDown(actionName); }

        public class ControllerHelper
        {
            public int joystickCount { get { return InputDevice.joystickCount; } }
        }
    }

    // Stand-in only: the program's input device, driven between frames (Engine.Step increments
    // Time.frameCount at the start of each frame, so "the next frame" is Time.frameCount + 1).
    //   Press(action)   button down for the next frame only (GetButton and GetButtonDown true then)
    //   Hold(action)    button pressed from the next frame until Release (GetButtonDown on its first frame)
    //   Release(action) button up
    //   SetAxis(action, value)  axis value, kept until changed
    //   joystickCount   what player.controllers.joystickCount reports
    public static class InputDevice
    {
        public static int joystickCount;

        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void Press(string action)
        {
            downFrame[action] = Time.frameCount + 1;
        }

        public static void Hold(string action)
        {
            if (held.Add(action))
                downFrame[action] = Time.frameCount + 1;
        }

        public static void Release(string action)
        {
            held.Remove(action);
            downFrame.Remove(action);
        }

        public static void SetAxis(string action, float value)
        {
            axes[action] = value;
        }

        internal static float GetAxis(string action)
        {
            float v;
            return axes.TryGetValue(action, out v) ? v : 0f;
        }

        internal static bool GetButtonDown(string action)
        {
            int f;
            return downFrame.TryGetValue(action, out f) && f == Time.frameCount;
        }

        internal static bool GetButton(string action)
        {
            int f;
            if (!downFrame.TryGetValue(action, out f))
                return false;
            return held.Contains(action) ? Time.frameCount >= f : f == Time.frameCount;
        }
    }
}

namespace Rewired.UI.ControlMapper
{
    // Open/Close show and hide the panel: the `panel` object if set, else this object's children.
    public class ControlMapper : MonoBehaviour
    {
        public GameObject panel;

        public void Open()
        {
            Show(true);
        }

        public void Close(bool save)
        {
            Show(false);
        }

        void Show(bool active)
        {
            if (panel != null)
            {
                panel.SetActive(active);
                return;
            }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(active);
        }
    }
}
