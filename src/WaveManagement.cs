using UnityEngine;

/// <summary>
/// Number of the last wave fired. FireWave adds 1 per wave and AssignWaveNumber copies it into the
/// new wave, so no wave carries 0.
/// </summary>
public class WaveManagement : MonoBehaviour
{
    public int waveNumber = 0;
}
