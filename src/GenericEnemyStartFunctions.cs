/*
 * Plays the enemy appear sound at Start through the audio manager, only when the enemy is not
 * flagged as moving into the playfield.
 */
using UnityEngine;

public class GenericEnemyStartFunctions : MonoBehaviour {

    
    //PRIVATE
    GameObject audioManager;

	// Use this for initialization
	void Start () {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");

        if (!GetComponent<MoveEnemyIntoArena>().movingToPlayfield)
        {
            audioManager.GetComponent<PlayEnemyAppearSound>().playSound = true;
        }
	}
}
