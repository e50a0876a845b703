/*
 * Bobs its object around the height it had at Start, and fades its renderer's alpha and its
 * light's intensity together, starting invisible from Awake. Setting active to true is a one-shot
 * request: the next Update clears it, flips fadeFlag and starts a fade towards 1 when shown or 0
 * when hidden.
 */
using System.Collections;
using UnityEngine;

public class Floating : MonoBehaviour
{
    //Own phase of floating
    public float delta;
    //Switch of visibility
    public bool active;
    //True while shown
    public bool fadeFlag;
    [SerializeField] private float height = 0.5f;
    [SerializeField] private float fadeTime = 1f;
    [SerializeField] private float intensity = 1f;
    private Renderer rend;
    private Light glow;
    private float startHeight;
    private float visibility;

    private void Awake()
    {
        rend = GetComponent<Renderer>();
        glow = GetComponentInChildren<Light>();
        SetVisibility(0);
    }

    void Start()
    {
        // The height is read in Start rather than Awake because Instantiate sets the position only
        // after Awake.
        startHeight = transform.position.y;
    }

    void Update()
    {
        Vector3 position = transform.position;
        // With height 0.5, y swings between startHeight - 0.5 and startHeight + 0.5; delta shifts
        // the phase so copies need not move in step.
        transform.position = new Vector3(position.x, startHeight + Mathf.Sin(Time.time + delta) * height, position.z);
        if (active)
        {
            active = false;
            fadeFlag = !fadeFlag;
            StartCoroutine(Fade(fadeFlag ? 1 : 0));
        }
    }
    //Fading in or out
    IEnumerator Fade(float target)
    {
        while (visibility != target)
        {
            // MoveTowards lands exactly on the target, which ends the loop; with 1/64 s frames and
            // fadeTime 1, a full fade takes about 64 steps.
            SetVisibility(Mathf.MoveTowards(visibility, target, Time.deltaTime / fadeTime));
            yield return null;
        }
    }

    void SetVisibility(float alpha)
    {
        visibility = alpha;
        Color color = rend.material.color;
        color.a = alpha;
        rend.material.color = color;
        glow.intensity = alpha * intensity;
    }
}
