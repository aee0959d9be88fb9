using UnityEngine;

/// <summary>
/// The farts the player has left. A game starts with 10, the count a death refills to.
/// </summary>
public class BombManager : MonoBehaviour
{
    public int bombCount = 10;
}
