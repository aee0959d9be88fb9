/*
 * Tracks a slow-motion meter. Holding Slow Time while a Player-tagged object exists drains
 * slowdownTimer by real time and sets slowedDown, which other components use to scale their own
 * speeds; Time.timeScale is not changed here. Once the meter empties during a hold, usedUpTime
 * blocks slow motion until the button is released. Otherwise the meter refills, and the slowdown
 * power-up raises its cap for 60 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class TimeManager : MonoBehaviour 
{
	public float slowDownFactor = 0.3f;

	public GameObject thePlayer;

	GameObject gameManager;

	float slowdownTimer = MAX_SLOW_TIME;
	
	float powerUpTimer = MAX_POWERUP_TIMER;
	
	public bool slowedDown = false;
	
	bool usedUpTime;
	
	const float MAX_SLOW_TIME = 4.0f;
	
	const float POWERUP_SLOW_TIME = 8.0f;
	
	/// <summary>
	/// The meter refills at 1.25 times real time, so an empty 4 s meter is full again after 3.2 s,
	/// and an empty 8 s one after 6.4 s.
	/// </summary>
	const float SLOWDOWN_REPLENISH_SPEED = 1.25f;
	
	public Text text;

	bool SlowDownKeyPressed;
	
	public bool powerUpEnabled;
	
	const float MAX_POWERUP_TIMER = 60.0f;
	
	
	public int playerId = 0;
	
	Rewired.Player player;

	void Start () 
	{
		player = ReInput.players.GetPlayer(playerId);
		
		gameManager = GameObject.FindGameObjectWithTag ("GameManager");
	}

	void Update () 
	{
		if (!GetComponent<PauseGame>().paused && !GetComponent<LiveManager>().gameOver)
		{
			thePlayer = GameObject.FindGameObjectWithTag ("Player");

			if (player.GetButton ("Slow Time") && thePlayer != null)
			{
				SlowDownKeyPressed = true;
			}
			else
			{
				SlowDownKeyPressed = false;
			}

			if (SlowDownKeyPressed && slowdownTimer > 0 && !usedUpTime)
			{
				DoSlowMotion();

				slowedDown = true;
			}
			else if (SlowDownKeyPressed && slowdownTimer <= 0 && !usedUpTime)
			{
				DoNormalTime();

				slowedDown = false;

				usedUpTime = true;
			}
			else if (SlowDownKeyPressed && usedUpTime)
			{
				// The button is still held after the meter ran out: the meter refills, but slow
				// motion stays off until a release clears usedUpTime.
				DoNormalTime();
			}
			else if (!SlowDownKeyPressed)
			{
				DoNormalTime();

				slowedDown = false;

				usedUpTime = false;
			}
			
			if (powerUpEnabled)
			{
				if (gameManager.GetComponent<SpawnEnemy>().readyForAllSpawn)
				{
					powerUpTimer -= Time.deltaTime;
				}
			
				if (powerUpTimer <= 0)
				{
					powerUpTimer = MAX_POWERUP_TIMER;
				
					powerUpEnabled = false;
				}
			}
			
			text.GetComponent<Text>().text = "SLOWMOO: " + slowdownTimer.ToString("F1");
		}

		// This runs outside the first block so that the flags are cleared even though game over
		// stops the normal handling.
		if (GetComponent<LiveManager>().gameOver)
		{
			SlowDownKeyPressed = false;
			
			slowedDown = false;
		}
	}

	public void DoSlowMotion()
	{
		slowdownTimer -= Time.unscaledDeltaTime;
	}
	
	public void DoNormalTime()
	{
		if (powerUpEnabled)
		{
			if (slowdownTimer < POWERUP_SLOW_TIME)
			{
				slowdownTimer += Time.unscaledDeltaTime * SLOWDOWN_REPLENISH_SPEED;
			}
			else
			{
				slowdownTimer = POWERUP_SLOW_TIME;
			}
		}
		else
		{
			// When the power-up ends with more than 4 s stored, the next call drops the meter
			// straight to the cap; for example, 7.0 becomes 4.0.
			if (slowdownTimer < MAX_SLOW_TIME)
			{
				slowdownTimer += Time.unscaledDeltaTime * SLOWDOWN_REPLENISH_SPEED;
			}
			else
			{
				slowdownTimer = MAX_SLOW_TIME;
			}
		}
	}
}
