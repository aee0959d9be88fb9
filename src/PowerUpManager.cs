/*
 * Spawns collectible power-ups at random times and applies the ones granted through its public
 * flags. While the level is not 51 and the game is not over, Update counts down the on-screen
 * message and the spawn timer. When the spawn timer runs out, it clears old pickups, rolls which
 * prefab comes next and then tries a random spot each frame until one is free of colliders.
 * maintainPowerups expires the timed effects and their status icons. ActivatePowerUps handles each
 * Given flag once by playing a sound, showing a message and clearing the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpManager : MonoBehaviour
{
	GameObject gameManager;

	GameObject player;
	
	GameObject nextSpawn;
	
	/// <summary>
	/// Status icons sit in a row at this height: explosion at leftPos, slowdown at middlePos and
	/// bigger wave at rightPos.
	/// </summary>
	float statusYPos = 8.48f;
	
	float leftPos = -1.5f;
	float rightPos = 1.5f;
	
	public GameObject debris;
	
	public GameObject explosionPowerUp;
	
	public GameObject extraBomb;
	
	public GameObject extraLife;
	
	public GameObject slowDownExtension;
	
	public GameObject biggerWave;

	const float MIN_SPAWN_TIMER = 15.0f;
	
	const float MAX_SPAWN_TIMER = 45.0f;
	
	/// <summary>
	/// Seconds until the next spawn attempt, drawn uniformly between 15 and 45.
	/// </summary>
	public float nextSpawnTime;
	
	const float X_SPAWN_POS = 12.5f;
	
	const float Y_SPAWN_POS = 5.5f;
	
	/// <summary>
	/// Lifetime in seconds of the explosion and bigger-wave effects once granted.
	/// </summary>
	const float MAX_POWERUP_TIMER = 30.0f;
	
	float explosionPowerUpTimer;
	
	float biggerWaveTimer;
	
	public bool biggerWaveEnabled;
	
	float middlePos;
	
	
	GameObject leftStatus;
	GameObject midStatus;
	GameObject rightStatus;
	
	public Text powerUpDisplay;
	
	public float displayTimer;
	/// <summary>
	/// Seconds a power-up message stays visible before Update blanks it.
	/// </summary>
	public float MAX_DISPLAY_TIMER = 2.0f;
	
	/// <summary>
	/// ActivatePowerUps reads and then clears each Given flag, so setting one applies its effect
	/// once.
	/// </summary>
	public bool extraBombGiven;
	
	public bool extraLifeGiven;
	
	public bool explosionPowerGiven;
	
	public bool slowdownPowerGiven;
	
	public bool wavePowerGiven;
	
	/// <summary>
	/// Stays true across frames until a free spot is found, so the spawn is retried rather than
	/// dropped.
	/// </summary>
	bool readyToSpawn;
	
	GameObject audioManager;
	
	void Start ()
	{
		gameManager = GameObject.FindGameObjectWithTag ("GameManager");
		
		player = GameObject.FindGameObjectWithTag ("Player");
		
		nextSpawnTime = Random.Range (MIN_SPAWN_TIMER, MAX_SPAWN_TIMER);
		
		audioManager = GameObject.FindGameObjectWithTag ("AudioManager");

		displayTimer = MAX_DISPLAY_TIMER;
	}

	void Update ()
	{
		if (gameManager.GetComponent<SpawnEnemy>().levelNumber != 51 && !GetComponent<LiveManager>().gameOver)
		{
			// When no player object is held, it is looked up again by tag each frame until one
			// exists.
			if (player == null)
			{
				player = GameObject.FindGameObjectWithTag ("Player");
			}
			
			if (displayTimer >= 0)
			{
				displayTimer -= Time.deltaTime;
			}
			else
			{
				powerUpDisplay.text = "";
			}
			
			nextSpawnTime -= Time.deltaTime;
			
			// The timer is reset only after a successful spawn, so while no free spot is found
			// this sweep and the roll repeat every frame.
			if (nextSpawnTime <= 0)
			{
				GameObject[] powerUpsToDestroy;
			
				powerUpsToDestroy = GameObject.FindGameObjectsWithTag ("PowerUp");
			
				for (int i = 0; i < powerUpsToDestroy.Length; i++)
				{
					// Only pickups below y 5 are removed; objects at statusYPos, 8.48, are above
					// that line and are never removed here.
					if (powerUpsToDestroy[i].transform.position.y < 5)
					{
						Destroy(powerUpsToDestroy[i]);
					}
				}
				
				powerUpsToDestroy = null;
				
				int randomClassRanger;
				
				// The integer overload excludes its maximum, giving 1 to 70. An extra bomb takes
				// 35 values (50%), slowdown, explosion and bigger wave take 10 each (about 14%
				// each), and an extra life takes 5 (about 7%).
				randomClassRanger = Random.Range (1, 71);
				
				nextSpawn = null;
					
				if (randomClassRanger >= 1 && randomClassRanger < 36)
				{		
					nextSpawn = extraBomb;
				}
				else if (randomClassRanger >= 36 && randomClassRanger < 46)
				{
					nextSpawn = slowDownExtension;
				}
				else if (randomClassRanger >= 46 && randomClassRanger < 56)
				{
					nextSpawn = explosionPowerUp;
				}
				else if (randomClassRanger >= 56 && randomClassRanger < 66)
				{
					nextSpawn = biggerWave;
				}
				else if (randomClassRanger >= 66 && randomClassRanger <= 70)
				{
					nextSpawn = extraLife;
				}
				
				readyToSpawn = true;
			}
		
			if (readyToSpawn)
			{
				Vector2 spawnSpot;
			
				spawnSpot = new Vector2(Random.Range(-X_SPAWN_POS, X_SPAWN_POS), Random.Range(-Y_SPAWN_POS, Y_SPAWN_POS));
			
				// A raycast with a zero direction reports only colliders overlapping its origin,
				// so each one is a point test. The spot is used when the centre and the four
				// points 0.5 away along each axis are all clear.
				RaycastHit2D hit = Physics2D.Raycast (spawnSpot, Vector2.zero, 10);
				
				RaycastHit2D hit2 = Physics2D.Raycast (new Vector2(spawnSpot.x + 0.5f, spawnSpot.y), Vector2.zero, 10);
				
				RaycastHit2D hit3 = Physics2D.Raycast (new Vector2(spawnSpot.x - 0.5f, spawnSpot.y), Vector2.zero, 10);
				
				RaycastHit2D hit4 = Physics2D.Raycast (new Vector2(spawnSpot.x, spawnSpot.y + 0.5f), Vector2.zero, 10);
				
				RaycastHit2D hit5 = Physics2D.Raycast (new Vector2(spawnSpot.x, spawnSpot.y - 0.5f), Vector2.zero, 10);
				
				RaycastHit2D hit6 = Physics2D.Raycast (new Vector2(spawnSpot.x + 1.0f, spawnSpot.y), Vector2.zero, 10);
				
				RaycastHit2D hit7 = Physics2D.Raycast (new Vector2(spawnSpot.x - 1.0f, spawnSpot.y), Vector2.zero, 10);
				
				RaycastHit2D hit8 = Physics2D.Raycast (new Vector2(spawnSpot.x, spawnSpot.y + 1.0f), Vector2.zero, 10);
				
				RaycastHit2D hit9 = Physics2D.Raycast (new Vector2(spawnSpot.x, spawnSpot.y - 1.0f), Vector2.zero, 10);
		
				if (!hit && !hit2 && !hit3 && !hit4 && !hit5)
				{
					readyToSpawn = false;
				
					nextSpawnTime = Random.Range (MIN_SPAWN_TIMER, MAX_SPAWN_TIMER);
				
					// The pickup appears at the tested spot, and debris is thrown out from the
					// same point.
					Instantiate (nextSpawn, spawnSpot, Quaternion.identity);
				
					ShootOutParticles(spawnSpot);
				}
			}
			
			maintainPowerups();
			
			ActivatePowerUps();
		}
	}
	
	void maintainPowerups()
	{
		if (player != null)
		{
			// The explosion timer counts down only while SpawnEnemy.readyForAllSpawn is true, so
			// time spent while it is false does not use up the 30 s.
			if (player.GetComponent<SelfExplode>().poweredUp)
			{
				if (gameManager.GetComponent<SpawnEnemy>().readyForAllSpawn)
				{
					explosionPowerUpTimer -= Time.deltaTime;
				}
			
				if (explosionPowerUpTimer <= 0)
				{
					player.GetComponent<SelfExplode>().poweredUp = false;
				
					Destroy(leftStatus);
				}
			}
		}

		if (biggerWaveEnabled)
		{
			if (gameManager.GetComponent<SpawnEnemy>().readyForAllSpawn)
			{
				biggerWaveTimer -= Time.deltaTime;
			}
		
			if (biggerWaveTimer <= 0)
			{
				biggerWaveEnabled = false;
			
				Destroy (rightStatus);
			}
		}
	
		// TimeManager times the slowdown effect, so its icon is removed whenever that component's
		// powerUpEnabled is off.
		if (!gameManager.GetComponent<TimeManager>().powerUpEnabled)
		{
			Destroy (midStatus);
		}
	}
	
	void ActivatePowerUps()
	{
		if (extraBombGiven)
		{
			audioManager.GetComponent<PlayPowerupSound>().playSound = true;
			
			displayTimer = MAX_DISPLAY_TIMER;
			
			powerUpDisplay.text = "EXTRA FART!";
			
			extraBombGiven = false;
		}
		
		if (extraLifeGiven)
		{
			audioManager.GetComponent<PlayPowerupSound>().playSound = true;
			
			gameManager.GetComponent<LiveManager>().numberOfLives += 1;
			
			displayTimer = MAX_DISPLAY_TIMER;
			
			powerUpDisplay.text = "EXTRA LIFE!";
			
			extraLifeGiven = false;
		}
		
		if (explosionPowerGiven)
		{
			audioManager.GetComponent<PlayPowerupSound>().playSound = true;

			// Another explosion pickup taken while one is active restarts the timer at 30 s and
			// replaces the old icon, so icons do not stack.
			player.GetComponent<SelfExplode>().poweredUp = true;
		
			explosionPowerUpTimer = MAX_POWERUP_TIMER;	
		
			Destroy (leftStatus);
			
			leftStatus = Instantiate (explosionPowerUp, new Vector2(leftPos ,statusYPos), Quaternion.identity);
			
			displayTimer = MAX_DISPLAY_TIMER;
			
			powerUpDisplay.text = "BIGGER FARTSPLOSION!";
			
			explosionPowerGiven = false;
		}
		
		if (slowdownPowerGiven)
		{
			audioManager.GetComponent<PlayPowerupSound>().playSound = true;
			
			// Turning this on raises TimeManager's slow-motion cap from 4 to 8 seconds for as long
			// as it stays on.
			gameManager.GetComponent<TimeManager>().powerUpEnabled = true;
			
			explosionPowerUpTimer = MAX_POWERUP_TIMER;	
			
			Destroy (midStatus);
			
			midStatus = Instantiate (slowDownExtension, new Vector2(middlePos ,statusYPos), Quaternion.identity);
			
			displayTimer = MAX_DISPLAY_TIMER;
			
			powerUpDisplay.text = "SLOWMOO EXTENSION!";
			
			slowdownPowerGiven = false;
		}
		
		if (wavePowerGiven)
		{
			audioManager.GetComponent<PlayPowerupSound>().playSound = true;
			
			biggerWaveEnabled = true;
			
			biggerWaveTimer = MAX_POWERUP_TIMER;	
			
			Destroy (rightStatus);
			
			rightStatus = Instantiate (biggerWave, new Vector2(rightPos ,statusYPos), Quaternion.identity);
			
			displayTimer = MAX_DISPLAY_TIMER;
			
			powerUpDisplay.text = "BIGGER MOOVE!";
			
			wavePowerGiven = false;
		}
	}
	
	/// <summary>
	/// Each of the eight debris pieces gets one small push. The diagonal ones use 0.0125 per axis,
	/// a total of about 0.018, against 0.01 for the straight ones.
	/// </summary>
	void ShootOutParticles(Vector2 spawnSpot)
	{
		//Order is right, up, down, left, upLeft, downRight, upRight, downLeft.
		
		for (int i = 0; i < 8; i++)
		{
			GameObject newPart;
			
			newPart = Instantiate (debris, spawnSpot, Quaternion.identity);
			
			if (i == 0)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(0.01f, 0));
			}
			else if (i == 1)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(0, 0.01f));
			}
			else if (i == 2)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(0, -0.01f));
			}
			else if (i == 3)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(-0.01f, 0));
			}
			else if (i == 4)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(-0.0125f, 0.0125f));
			}
			else if (i == 5)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(0.0125f, -0.0125f));
			}
			else if (i == 6)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(0.0125f, 0.0125f));
			}
			else if (i == 7)
			{
				newPart.GetComponent<Rigidbody2D>().AddForce (new Vector2(-0.0125f, -0.0125f));
			}
		}
	}
}
