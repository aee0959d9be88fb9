/*
 * Loads the player's movement and eight-direction shooting key bindings from PlayerPrefs when the
 * object wakes, turning each stored key name into a KeyCode and falling back to a default when no
 * value is saved. Other code reaches the bindings through the static CM reference.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances never replace it.
    /// </summary>
    public static ControlManager CM;
    public KeyCode moveUp { get; set; }
    public KeyCode moveRight { get; set; }
    public KeyCode moveDown { get; set; }
    public KeyCode moveLeft { get; set; }

    public KeyCode shootUp { get; set; }
    public KeyCode shootUpRight { get; set; }
    public KeyCode shootRight { get; set; }
    public KeyCode shootDownRight { get; set; }
    public KeyCode shootDown { get; set; }
    public KeyCode shootDownLeft { get; set; }
    public KeyCode shootLeft { get; set; }
    public KeyCode shootUpLeft { get; set; }

    private void Awake() {
        // Only a null CM is claimed, but every instance still loads its own bindings below.
        if(CM == null) {
            CM = this;
        }

        // Enum.Parse matches the stored name against KeyCode member names, case-sensitively by
        // default, and throws if none matches, leaving later bindings unassigned.
        moveUp = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MoveUp", "W"));
        moveRight= (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MoveRight", "D"));
        moveDown= (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MoveDown", "S"));
        moveLeft = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MoveLeft", "A"));

        // Shooting defaults to the numeric keypad, with each direction on the digit in that
        // position, for example up-left on Keypad7.
        shootUp = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootUp", "Keypad8"));
        shootUpRight = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootUpRight", "Keypad9"));
        shootRight = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootRight", "Keypad6"));
        shootDownRight = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootDownRight", "Keypad3"));
        shootDown = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootDown", "Keypad2"));
        shootDownLeft = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootDownLeft", "Keypad1"));
        shootLeft = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootLeft", "Keypad4"));
        shootUpLeft = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShootUpLeft", "Keypad7"));
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
