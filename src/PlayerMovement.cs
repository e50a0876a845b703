/*
 * Each frame replaces the Rigidbody's horizontal velocity with axis input times speed and keeps
 * the vertical part unless a jump sets it. EqActivated unlocks jumping at 1 and sprinting at 2.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    //Number of unlocked abilities
    public int EqActivated;
    [SerializeField] private float speed = 6f;
    [SerializeField] private float sprintSpeed = 10f;
    [SerializeField] private float jumpForce = 5f;
    private Rigidbody rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        float moveSpeed = EqActivated >= 2 && Input.GetKey(KeyCode.LeftShift) ? sprintSpeed : speed;
        // For example, Horizontal 1, Vertical 0 and Shift held at level 2 give (10, current y
        // velocity, 0).
        Vector3 velocity = new Vector3(Input.GetAxis("Horizontal") * moveSpeed, rb.velocity.y, Input.GetAxis("Vertical") * moveSpeed);
        if (EqActivated >= 1 && Input.GetKeyDown(KeyCode.Space))
            velocity.y = jumpForce;
        rb.velocity = velocity;
    }
}
