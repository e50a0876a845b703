using UnityEngine;
public class BallScript : MonoBehaviour
{
    public Rigidbody Rb;
    public float time = 0;
    public LayerMask layer;

    [Header("Sound")]
    [SerializeField] AudioSource sound;

    [SerializeField] float speed;

    [SerializeField] Kicking KickingScript;
    void Update()
    {
        if (transform.position.y < 0 || transform.position.y > 200)
        {
            Teleport();
        }

        // Outside x -50..50 or z -50..0, time builds up and the ball resets after 3 continuous
        // seconds; coming back inside clears the timer.
        if (transform.position.x < -50 || transform.position.x > 50 || transform.position.z > 0 || transform.position.z < -50)
        {
            time += Time.deltaTime;
            if (time > 3)
            {
                Teleport();
                time = 0;
            }
        }
        else
        {
            time = 0;
        }

        // speed is read each frame from this object's own Rigidbody.
        speed = this.gameObject.GetComponent<Rigidbody>().velocity.magnitude;

        // A finished clip disables the source; while it plays, range grows with speed, e.g. speed
        // 10 gives maxDistance 70.
        if (!sound.isPlaying)
        {
            sound.enabled = false;
        }
        else
        {
            sound.maxDistance = 50 + speed * 2;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // Any collision while KickingScript.kicked is true also re-enables sound.
        if(collision.gameObject.tag == "Outside" || collision.gameObject.tag == "Gate" || collision.gameObject.tag == "Player" || KickingScript.kicked){
            sound.enabled = true;
        }
    }
    void Teleport(){
        // The reset point lies inside the allowed area, and velocity is zeroed too.
        transform.position = new Vector3(0, 10, -25);
        Rb.velocity = new Vector3(0, 0, 0);
    }
}
