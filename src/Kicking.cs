/*
 * While the ball is within reach, turns mouse input into ball velocity, unlocked by
 * PlayerMovement's EqActivated: a flat kick from 3, a stronger lifted kick on the right button
 * from 4, and stopping the ball with the scroll wheel from 5. A kick sets the velocity directly
 * and holds kicked true for kickedTime seconds.
 */
using System.Collections;
using UnityEngine;

public class Kicking : MonoBehaviour
{
    //True for a short while after a kick
    public bool kicked;
    [SerializeField] private Rigidbody ball;
    [SerializeField] private float reach = 2f;
    [SerializeField] private float kickForce = 15f;
    [SerializeField] private float strongKickForce = 25f;
    [SerializeField] private float lift = 8f;
    [SerializeField] private float kickedTime = 0.5f;
    private PlayerMovement player;

    private void Awake()
    {
        player = GetComponent<PlayerMovement>();
    }

    void Update()
    {
        Vector3 toBall = ball.transform.position - transform.position;
        if (toBall.magnitude > reach)
            return;
        // The height difference is dropped before normalising, so kicks are aimed level: toBall
        // (1, 1, 0) gives direction (1, 0, 0) and a plain kick of (15, 0, 0).
        Vector3 direction = new Vector3(toBall.x, 0, toBall.z).normalized;
        if (player.EqActivated >= 3 && Input.GetKeyDown(KeyCode.Mouse0))
            Kick(direction * kickForce);
        if (player.EqActivated >= 4 && Input.GetKeyDown(KeyCode.Mouse1))
            Kick(direction * strongKickForce + Vector3.up * lift);
        //Putting out the ball
        if (player.EqActivated >= 5 && Input.GetAxis("Mouse ScrollWheel") != 0)
            ball.velocity = Vector3.zero;
    }

    void Kick(Vector3 velocity)
    {
        ball.velocity = velocity;
        StartCoroutine(Kicked());
    }

    IEnumerator Kicked()
    {
        kicked = true;
        yield return new WaitForSeconds(kickedTime);
        kicked = false;
    }
}
