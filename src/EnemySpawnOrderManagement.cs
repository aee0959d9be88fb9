using UnityEngine;

/// <summary>
/// Holds a public order-in-layer value. Start and Update do nothing.
/// </summary>
public class EnemySpawnOrderManagement : MonoBehaviour
{
    public int orderInLayer;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
