using UnityEngine;

/// <summary>
/// Level 4's boss moves to BossMovePos while the player lives. eyes counts its children tagged
/// "Eye" that are still alive.
/// </summary>
public class EyeBossMovement : MonoBehaviour
{
    public static int eyes;
    private Transform posToMove;
    private float speed = 2f;

    void Start() {
        posToMove = GameObject.FindGameObjectWithTag("BossMovePos").transform;
    }

    void Update() {
        eyes = 0;
        foreach (Transform child in transform) {
            if (child.CompareTag("Eye")) {
                eyes++;
            }
        }
    }

    void FixedUpdate() {
        if (PlayerStat.isAlive == true) {
            transform.position = Vector2.MoveTowards(transform.position, posToMove.position, speed * Time.fixedDeltaTime);
        }
    }
}
