using UnityEngine;
using UnityEngine.UI;

public class HighScoreManager : MonoBehaviour {

    public Text highscoreLabel;
    private float highScore;

    // Use this for initialization
    void Start ()
    {
        // Defaults to 0 when nothing is stored.
        highScore = PlayerPrefs.GetFloat("High Score", 0);
        // Handed on through CrossData so a later scene can compare a new score with this one.
        CrossData.lastHighScore = highScore;

        highscoreLabel.text = "HIGH SCORE: " + highScore.ToString();
    }
	
	// Update is called once per frame
	void Update ()
    { 

		}
}
