using UnityEngine;

/// <summary>
/// Holds a public count for other scripts to read or change.
/// </summary>
public class SpawnedCounter : MonoBehaviour
{
    public int count;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
