// Stand-in for Unity's components, which can't run here: no physics (the velocity is only kept), no rendering,
// and the sounds are silent clips that play for their length.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component CopyTo(GameObject gameObject)
        {
            Renderer copy = (Renderer)base.CopyTo(gameObject);
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, maxDistance = 500;
        public bool playOnAwake = true, loop;
        double playingUntil;

        public bool isPlaying => enabled && Time.now < playingUntil;

        public void Play()
        {
            playingUntil = loop ? double.MaxValue : Time.now + clip.length;
            Engine.Play(clip);
        }

        public void PlayOneShot(AudioClip clip) => Engine.Play(clip);

        public void Stop() => playingUntil = 0;

        /// <summary>
        /// Plays only when enabled turns from false to true, not when the source is added, unlike
        /// Unity, which also starts a playOnAwake source on awake.
        /// </summary>
        internal override void OnEnabled()
        {
            if (playOnAwake)
                Play();
        }
    }
}
