/*
 * Writes totalPoints into scoreLabel as "SCORE: " followed by the number, every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsManager : MonoBehaviour
{
	public int totalPoints;
	
	public Text scoreLabel;

	void Start ()
	{
	}

	void Update ()
	{
		scoreLabel.GetComponent<Text>().text = "SCORE: " + totalPoints.ToString();	
	}
}
