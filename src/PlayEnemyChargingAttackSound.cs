using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Requests made in the same frame merge into one play, since playSound is a flag and not a count.
/// </summary>
public class PlayEnemyChargingAttackSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource chargingAttackSound;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (chargingAttackSound.isPlaying)
            {
                chargingAttackSound.Stop();
            }
            chargingAttackSound.Play();
            playSound = false;
        }
    }
}
