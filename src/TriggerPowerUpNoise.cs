using UnityEngine;

public class TriggerPowerUpNoise : MonoBehaviour
{
    // Start is called before the first frame update
    GameObject audioManager;
    /// <summary>
    /// Fires once on Start and needs an AudioManager-tagged object carrying PlayPowerUpSpawnSound.
    /// </summary>
    void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        audioManager.GetComponent<PlayPowerUpSpawnSound>().playSound = true;
    }
}
