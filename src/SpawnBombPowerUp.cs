/*
 * Puts a bonus bomb on the field when bombCount is zero or less and no ExtraBomb-tagged object
 * exists. On each frame that condition holds, a new random spot within ±15.5 by ±6.65 is picked.
 * The bomb is spawned only once that spot and the four points 0.4 away along each axis are all
 * free of colliders.
 */
using UnityEngine;

public class SpawnBombPowerUp : MonoBehaviour 
{
	public GameObject bonusBomb;

	float xSpawnRange = 15.5f;
	float ySpawnRange = 6.65f;
	float spawnPosX;
	float spawnPosY;

	Vector2 newSpawnSpot = Vector2.zero;

	bool spawningBomb;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		// Comparing the found object with false uses Unity's object-to-bool conversion, which is
		// true only when an object was found.
		if (GetComponent<BombManager>().bombCount <= 0 && GameObject.FindGameObjectWithTag ("ExtraBomb") == false)
		{
			spawningBomb = true;

			spawnPosX = Random.Range (-xSpawnRange, xSpawnRange);
			spawnPosY = Random.Range (-ySpawnRange, ySpawnRange);

			newSpawnSpot = new Vector2 (spawnPosX, spawnPosY);
		}

		if (spawningBomb)
		{
			RaycastHit2D hit = Physics2D.Raycast (newSpawnSpot, Vector2.zero, 10);
			RaycastHit2D hit2 = Physics2D.Raycast (new Vector2 (newSpawnSpot.x + 0.4f, newSpawnSpot.y), Vector2.zero, 10);
			RaycastHit2D hit3 = Physics2D.Raycast (new Vector2 (newSpawnSpot.x - 0.4f, newSpawnSpot.y), Vector2.zero, 10);
			RaycastHit2D hit4 = Physics2D.Raycast (new Vector2 (newSpawnSpot.x, newSpawnSpot.y + 0.4f), Vector2.zero, 10);
			RaycastHit2D hit5 = Physics2D.Raycast (new Vector2 (newSpawnSpot.x, newSpawnSpot.y - 0.4f), Vector2.zero, 10);

			if (!hit && !hit2 && !hit3 && !hit4 && !hit5)
			{
				spawningBomb = false;

				Instantiate (bonusBomb, new Vector2 (spawnPosX, spawnPosY), Quaternion.identity);
			}
		}
	}
}
