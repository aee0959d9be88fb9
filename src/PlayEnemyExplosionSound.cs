/*
 * Plays one of three enemy explosion clips each time another script sets playSound. The clip is
 * picked at random with equal odds and restarted from the beginning if it is already playing. The
 * flag is then cleared, so each request plays exactly one clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayEnemyExplosionSound : MonoBehaviour {

	public bool playSound;
	public AudioSource enemyExplosionSoundOne;
	public AudioSource enemyExplosionSoundTwo;
	public AudioSource enemyExplosionSoundThree;


	// Update is called once per frame
	void Update () {
        if (playSound)
        {
            // Integer Random.Range excludes the upper bound, so the value is 1, 2 or 3 and one of
            // the three branches always runs.
            int randomSelect = UnityEngine.Random.Range(1, 4);

            if (randomSelect == 1)
            {
                if (enemyExplosionSoundOne.isPlaying)
                {
                    enemyExplosionSoundOne.Stop();
                }
                enemyExplosionSoundOne.Play();
                playSound = false;
                // Each branch clears playSound itself before leaving, so the flag is reset
                // whichever clip is chosen.
                return;
            }
            else if (randomSelect == 2)
            {
                if (enemyExplosionSoundTwo.isPlaying)
                {
                    enemyExplosionSoundTwo.Stop();
                }
                enemyExplosionSoundTwo.Play();
                playSound = false;
                return;
            }
            else if (randomSelect == 3)
            {
                if (enemyExplosionSoundThree.isPlaying)
                {
                    enemyExplosionSoundThree.Stop();
                }
                enemyExplosionSoundThree.Play();
                playSound = false;
            }
        }
	}
}
