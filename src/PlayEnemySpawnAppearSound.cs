using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Raising playSound plays spawnAppearSound on the next frame; the flag then drops back to false.
/// </summary>
public class PlayEnemySpawnAppearSound : MonoBehaviour {

	public bool playSound;
	public AudioSource spawnAppearSound;
	
	// Start is called before the first frame update
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (playSound)
		{
			if (spawnAppearSound.isPlaying)
			{
				spawnAppearSound.Stop();
			}
			spawnAppearSound.Play();
			playSound = false;
		}
	}
}
