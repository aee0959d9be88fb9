using UnityEngine;

/// <summary>
/// The gas meter: fills with time and with each explosion's comboIncrement, and gives an extra
/// fart when full. Its fill shows as the x scale of this object.
/// </summary>
public class BombMeterManager : MonoBehaviour
{
    // Set (not added to) by each ExplosionWorth; taken up once, then cleared.
    public float comboIncrement;

    float meter;
    Vector3 fullScale;
    GameObject gameManager;

    const float MAX_METER = 100f;
    const float FILL_SPEED = 2f;

    void Start ()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        fullScale = transform.localScale;
    }

    void Update ()
    {
        meter += FILL_SPEED * Time.deltaTime + comboIncrement;
        comboIncrement = 0;

        if (meter >= MAX_METER)
        {
            meter = 0;
            gameManager.GetComponent<BombManager>().bombCount += 1;
        }

        transform.localScale = new Vector3(fullScale.x * meter / MAX_METER, fullScale.y, fullScale.z);
    }
}
