using UnityEngine;

public class Gate : MonoBehaviour
{
    public int goals;

    //Counting goals of the ball
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<BallScript>() != null)
            goals++;
    }
}
