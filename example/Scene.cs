/*
 * Builds the ball, the player, two gates, a sphere prefab, the sound manager and Controll, and
 * writes their private serialized references through reflection. Engine.Clear runs first, so each
 * Scene starts from an empty engine at time zero. AddComponent runs Awake at once, so a component
 * that fetches its siblings in Awake must be added after them. References written afterwards exist
 * only from Start on. Shoot stands in for the missing physics for the final shot.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

//The game's scene built in code as Unity loads it, with the serialized fields set by name
public class Scene
{
    //Game time of one frame
    public const float FrameTime = 1f / 64;
    //The ending object sinks 2 a second and reaches the bottom as the final choice opens, at 244.8 s in both languages
    const float EndingHeight = 27 + 2 * 244.8f;

    public readonly Controll controll;
    public readonly GameObject ball, player, ending, spheres;
    public readonly Gate strzel, przepraszam;
    public readonly TextMeshProUGUI subtitles;
    public readonly Light lightOfScene;
    public readonly AudioSource music;

    public Scene()
    {
        Engine.Clear();
        lightOfScene = new GameObject("Directional Light").AddComponent<Light>();
        RenderSettings.ambientIntensity = 1;
        ending = new GameObject("Ending");
        ending.transform.position = new Vector3(0, EndingHeight, 0);
        subtitles = new GameObject("Subtitles").AddComponent<TextMeshProUGUI>();

        ball = new GameObject("Ball");
        ball.transform.position = new Vector3(0, 10, -25);
        ball.AddComponent<Collider>();
        ball.AddComponent<Light>().enabled = false;
        AudioSource sound = ball.AddComponent<AudioSource>();
        sound.clip = Clip("Ball", 1);
        BallScript ballScript = ball.AddComponent<BallScript>();
        ballScript.Rb = ball.AddComponent<Rigidbody>();

        player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1, -30);
        player.AddComponent<Rigidbody>();
        // Kicking's Awake looks up PlayerMovement straight away, which is why PlayerMovement is
        // added first.
        player.AddComponent<PlayerMovement>();
        Kicking kicking = player.AddComponent<Kicking>();
        Serialize(kicking, "ball", ballScript.Rb);
        Serialize(ballScript, "sound", sound);
        Serialize(ballScript, "KickingScript", kicking);

        strzel = CreateGate("Strzel", -50);
        przepraszam = CreateGate("Przepraszam", 50);

        spheres = new GameObject("Spheres");
        // The prefab is itself registered with Engine, so its Floating gets Start and Update every
        // frame like any copy spawned from it.
        GameObject prefab = new GameObject("Sphere");
        prefab.AddComponent<Renderer>();
        prefab.AddComponent<Light>();
        // Floating is added last because its Awake fetches the Renderer and Light at once and
        // would get null if they came after it.
        prefab.AddComponent<Floating>();

        GameObject sounds = new GameObject("SoundManager");
        music = sounds.AddComponent<AudioSource>();
        music.loop = true;
        SoundManager soundManager = sounds.AddComponent<SoundManager>();
        soundManager.sfxSource = sounds.AddComponent<AudioSource>();
        Serialize(soundManager, "musicSource", music);
        // SoundManager finds clips by these names, and a clip's length sets how long a non-looping
        // Play counts as playing.
        Serialize(soundManager, "clips", new List<AudioClip> {
            Clip("KidsFootballBackground", 60), Clip("Night", 60), Clip("FootballMatchBackground", 60), Clip("HeartBeat", 60),
            Clip("Crystal", 2), Clip("Light Switch", 1), Clip("Ending", 5) });

        controll = new GameObject("Controll").AddComponent<Controll>();
        // The gate itself has no text, so GetComponentInChildren falls through to the
        // TextMeshProUGUI on its Canvas child.
        controll.StrzelText = strzel.GetComponentInChildren<TextMeshProUGUI>();
        controll.PrzepraszamText = przepraszam.GetComponentInChildren<TextMeshProUGUI>();
        Serialize(controll, "textmeshPro", subtitles);
        Serialize(controll, "Strzel", strzel.gameObject);
        Serialize(controll, "Przepraszam", przepraszam.gameObject);
        Serialize(controll, "prefab", prefab);
        Serialize(controll, "parent", spheres.transform);
        Serialize(controll, "spawnedObjects", new List<GameObject>());
        Serialize(controll, "ending", ending);
        Serialize(controll, "lightOfScene", lightOfScene);
        Serialize(controll, "player", player.GetComponent<PlayerMovement>());
        Serialize(controll, "goodGoals", strzel);
        Serialize(controll, "badGoals", przepraszam);
        Serialize(controll, "ball", ball);
    }
    //The player stands behind the ball towards the gate and kicks; the ball's entry into the gate follows
    public void Shoot(Gate gate)
    {
        // Take the ball still at (0, 10, -25) and the Strzel gate at (-50, 2, -25). Then toGate is
        // about (-0.987, -0.158, 0), and the player goes to about (0.987, 10.158, -25), one unit
        // away and inside Kicking's reach of 2.
        Vector3 toGate = (gate.transform.position - ball.transform.position).normalized;
        player.transform.position = ball.transform.position - toGate;
        // Hold marks Mouse0 as newly down. Frame then runs Kicking.Update, which sees GetKeyDown
        // and kicks if EqActivated is at least 3. Frame then clears the down set, and the key is
        // released before any later frame.
        Input.Hold(KeyCode.Mouse0);
        Engine.Frame(FrameTime);
        Input.Hold(KeyCode.Mouse0, false);
        // Nothing moves the ball into the gate, so the trigger is sent by hand; Gate counts a goal
        // because the ball carries a BallScript.
        gate.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
    }

    Gate CreateGate(string name, float x)
    {
        GameObject gate = new GameObject(name) { tag = "Gate" };
        gate.transform.position = new Vector3(x, 2, -25);
        gate.AddComponent<Light>().enabled = false;
        GameObject canvas = new GameObject("Canvas");
        canvas.transform.parent = gate.transform;
        canvas.AddComponent<Canvas>().enabled = false;
        canvas.AddComponent<TextMeshProUGUI>().text = name;
        return gate.AddComponent<Gate>();
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    static void Serialize(object target, string field, object value)
    {
        // Finds a field of any access by its exact name on the target's runtime type. A misspelt
        // name makes GetField return null, and the call then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
