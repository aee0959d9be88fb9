/*
 * Start and Update are both empty, and the component keeps no state.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
