using UnityEngine;

public class PlayerMovement : MonoBehaviour {
    public float move_speed_max = 5f;

    /// <summary>
    /// Slows diagonal input so moving diagonally is not much faster than moving straight. For
    /// (1,1), the speed is about 0.93 instead of 1.41.
    /// </summary>
    private float diagonal_fix = 0.66f;
    private GameController game;
    private Rigidbody2D body;
    private Vector2 movement_in; //this is not the velocity. It represents the player input.
    private float move_speed;

    void Start() {
        GameObject ctrl = GameObject.Find("CTRL_Game");
        if(ctrl == null) {
            Debug.LogError("No CTRL_Game object present! This means trouble.");
        }
        game = ctrl.GetComponent<GameController>();

        move_speed = move_speed_max;

        body = GetComponent<Rigidbody2D>();
    }

    void Update() {
        if(game.allowPlayerMovement) {
            movement_in.x = Input.GetAxisRaw("Horizontal");
            movement_in.y = Input.GetAxisRaw("Vertical");
        } else {
            movement_in = new Vector2(0, 0);
        }
    }

    void FixedUpdate() {
        // A copy is scaled, so every physics step of a frame moves by the same amount.
        Vector2 movement = movement_in;
        if(movement_in.x != 0 && movement_in.y != 0) {
            movement *= diagonal_fix;
        }

        // MovePosition keeps the movement inside physics, so colliders still block the player.
        body.MovePosition(body.position + movement * move_speed * Time.fixedDeltaTime);
    }
}
