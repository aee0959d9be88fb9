using UnityEngine;
using UnityEngine.SceneManagement;

public class AssignWaveNumber : MonoBehaviour
{
    private GameObject gameManager;

    public int waveNumber;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        // Copies the wave number once at creation, so the wave keeps the number it was born with.
        waveNumber = gameManager.GetComponent<WaveManagement>().waveNumber;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
