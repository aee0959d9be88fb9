/*
 * Holds the chain id that each caught object passes to its new explosion.
 */
using UnityEngine;

public class ExplosionIDStorage : MonoBehaviour {
    public int explosionID;
}
