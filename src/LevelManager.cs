using UnityEngine;

/// <summary>
/// Copies SpawnEnemy's level number every frame, so it matches at most one frame late.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public int levelNumber;

    void Start()
    {
        levelNumber = GetComponent<SpawnEnemy>().levelNumber;
    }

    void Update()
    {
        levelNumber = GetComponent<SpawnEnemy>().levelNumber;
    }
}
