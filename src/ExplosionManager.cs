using UnityEngine;

/// <summary>
/// Running worth of each explosion chain, indexed by chain id, and the id used last. A slot goes
/// back to 0 once no explosion with its id is left, so a reused id starts a fresh chain.
/// </summary>
public class ExplosionManager : MonoBehaviour
{
    public int lastExplosionID;

    // SelfExplode hands out ids 1 to 51.
    public int[] explosionNumber = new int[MAX_EXPLOSION_ID + 1];

    const int MAX_EXPLOSION_ID = 51;

    void Update ()
    {
        bool[] idInUse = new bool[explosionNumber.Length];

        foreach (ExplosionIDStorage explosion in FindObjectsOfType<ExplosionIDStorage>())
        {
            idInUse[explosion.explosionID] = true;
        }

        for (int i = 0; i < explosionNumber.Length; i++)
        {
            if (!idInUse[i])
            {
                explosionNumber[i] = 0;
            }
        }
    }
}
