/*
 * Drives the player's Rigidbody2D from the Rewired move axes at 8 units per second per full axis,
 * and freezes it while SpawnEnemy reports a level-change flash. Half the horizontal velocity is
 * passed to PlayerAnimationManager to pace the walk animation.
 */
using UnityEngine;
using Rewired;

public class MovePlayer : MonoBehaviour {

    GameObject gameManager;
    Rigidbody2D rb;
    private float moveSpeed = 8;

    //Player Rewiered
    public int playerId = 0; // The Rewired player id of this character
    private Player player; // The Rewired Player

    //Vector3 to store input values
    Vector3 moveVector;

    SpriteRenderer sr;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        sr = GetComponent<SpriteRenderer>();
        player = ReInput.players.GetPlayer(playerId);
    }

    void Update()
    {
        if (!gameManager.GetComponent<SpawnEnemy>().flashingLevelChange)
        {
            ProcessMovement();
        }
        else
        {
            rb.velocity = Vector2.zero;
        }
        GetComponent<PlayerAnimationManager>().movingSpeed = rb.velocity.x/2;
    }

    void ProcessMovement()
    {
        moveVector.x = player.GetAxis("Move Horizontal");
        moveVector.y = player.GetAxis("Move Vertical");

        // Velocity is set directly rather than added as a force; input of (1, 1) gives a speed of
        // about 11.3.
        rb.velocity = new Vector2(moveVector.x, moveVector.y) * moveSpeed;
    }
}
