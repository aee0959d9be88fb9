/*
 * Only stores a public orderInLayer value; Start and Update are empty.
 */
using UnityEngine;

public class ExplosionOrderManagement : MonoBehaviour
{
    public int orderInLayer;

    void Start()
    {

    }

    void Update()
    {

    }
}
