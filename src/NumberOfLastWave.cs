/*
 * Stores a single public integer, lastWaveToHit, for other components.
 */
using UnityEngine;

public class NumberOfLastWave : MonoBehaviour
{
    public int lastWaveToHit;
}
