using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays once, when this object starts: the big clip if the player's SelfExplode is powered up,
/// otherwise the small one.
/// </summary>
public class PlayExplosionSound : MonoBehaviour
{
    public AudioSource smallExplosion;
    public AudioSource bigExplosion;
    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged Player to exist at creation.
        player = GameObject.FindGameObjectWithTag("Player");

        if (player.GetComponent<SelfExplode>().poweredUp)
        {
            bigExplosion.Play();
        }
        else
        {
            smallExplosion.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
