/*
 * Holds one public flag, starting false; nothing in this class changes it.
 */
using UnityEngine;

public class WallCollisionCheck : MonoBehaviour
{
    public bool wallCollision = false;
}
