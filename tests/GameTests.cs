/*
 * Drives the whole game scene frame by frame under xUnit and checks the story subtitles, both
 * ending choices, sphere spawning and fading, abilities unlocked in turn, ball return and sounds,
 * music and lighting. Every test calls Load first, which sets the language flag before the Scene
 * is constructed and hooks played clips and quitting into this instance's lists. Frame advances
 * the engine one fixed step and records each change of subtitle. RunUntil repeats Frame until a
 * condition holds, and Press holds a key for exactly one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class GameTests
{
    Scene scene;
    /// <summary>
    /// Subtitle history with no consecutive repeats. Because LastOrDefault is null on an empty
    /// list, the first frame always records, even an empty text, so the first spoken line sits at
    /// shown[1].
    /// </summary>
    readonly List<string> shown = new List<string>();
    readonly List<string> sounds = new List<string>();
    bool quit;

    Scene Load(bool english)
    {
        Language.english = english;
        scene = new Scene();
        // Each clip the engine reports as played is logged by name, in order, for the music test.
        Engine.played += clip => sounds.Add(clip.name);
        Application.quitting += () => quit = true;
        return scene;
    }

    int Frame()
    {
        // Its result is handed back so a caller can keep stepping until it reaches zero, as the
        // Strzał ending test does.
        int waiting = Engine.Frame(Scene.FrameTime);
        if (scene.subtitles.text != shown.LastOrDefault())
            shown.Add(scene.subtitles.text);
        return waiting;
    }

    void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            // The cap of 40000 frames turns a story that never reaches the condition into a
            // failure instead of an endless loop.
            Assert.True(frame < 40000, "the story got stuck");
            Frame();
        }
    }

    void Press(KeyCode key)
    {
        // The key is down for one Frame only, so a single press is seen and then released.
        Input.Hold(key);
        Frame();
        Input.Hold(key, false);
    }

    /// <summary>
    /// Each child of the spheres container is mapped to its Floating component, in child order.
    /// </summary>
    IEnumerable<Floating> Spheres() => scene.spheres.transform.Cast<Transform>().Select(sphere => sphere.GetComponent<Floating>());

    [Fact]
    public void PolishStoryShowsSubtitlesAtTheirTimes()
    {
        Load(false);
        RunUntil(() => scene.subtitles.text != "");
        // The first line appears at 3 seconds of game time.
        Assert.Equal(3f, Time.time);
        Assert.Equal("Zaczęło się niewinnie.", scene.subtitles.text);
        Assert.False(Cursor.visible);
        RunUntil(() => scene.subtitles.text.Contains("skakać"));
        Assert.Equal(15f, Time.time);
        // The expected text carries nested rich-text colour tags, so they must match exactly.
        Assert.Equal("<color=white>Z czasem nauczyłeś się <color=yellow>*skakać* [spacja]</color>.</color>", scene.subtitles.text);
        RunUntil(() => scene.subtitles.text == "Czujesz jednak, że są puste.");
        Assert.Equal(FontStyles.Italic, scene.subtitles.fontStyle);
        RunUntil(() => scene.subtitles.text == "Podajesz piłkę do kolegi z zespołu.");
        Assert.Equal(FontStyles.Normal, scene.subtitles.fontStyle);
    }

    [Fact]
    public void EnglishStoryEndsSorryAndQuits()
    {
        Load(true);
        RunUntil(() => scene.controll.isEnding);
        Assert.Equal("Shoot", scene.strzel.GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.Equal("Sorry", scene.przepraszam.GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.Equal("It all started innocently.", shown[1]);
        Assert.True(scene.ball.GetComponent<Light>().enabled);
        scene.Shoot(scene.przepraszam);
        RunUntil(() => quit);
        // SkipWhile and Take(2) check that the family line comes directly after the apology.
        Assert.Equal(new[] { "*I'm sorry*", "You don't know how many years have passed since you last saw your family." },
            shown.SkipWhile(line => line != "*I'm sorry*").Take(2));
        Assert.Contains("<color=white><color=yellow>'I'm sorry.'</color></color>", shown);
        Assert.Equal("deserve a second chance?", shown.Last());
        // Choosing the apology must never show the Shoot ending's line.
        Assert.DoesNotContain("*Shoot*", shown);
        Assert.False(scene.ball.GetComponent<Light>().enabled);
        Assert.All(Spheres(), sphere => Assert.True(sphere.fadeFlag));
    }

    [Fact]
    public void ShotIntoStrzelShowsEndingS()
    {
        Load(false);
        RunUntil(() => scene.controll.isEnding);
        Assert.True(scene.strzel.GetComponent<Light>().enabled && scene.strzel.GetComponentInChildren<Canvas>().enabled);
        Assert.Equal(0, scene.ball.transform.position.x);
        scene.Shoot(scene.strzel);
        // The shot sends the ball from x = 0 towards negative x at 15, compared to 3 decimal
        // places.
        Assert.Equal(-15, scene.ball.GetComponent<Rigidbody>().velocity.x, 3);
        // Steps until Frame reports nothing left waiting.
        while (Frame() > 0) { }
        Assert.Equal(new[] { "*Strzał*", "Nie ważne jak ciemno, ona zawsze będzie oświecać Ci drogę." },
            shown.SkipWhile(line => line != "*Strzał*").Take(2));
        Assert.Equal("Piłka to Ty", shown.Last());
        Assert.False(quit);
        Assert.False(scene.przepraszam.GetComponent<Light>().enabled || scene.przepraszam.GetComponentInChildren<Canvas>().enabled);
    }

    [Fact]
    public void SpheresAppearAtFreePlacesAndFadeInGroups()
    {
        Load(false);
        // Waits until all 30 spheres exist and the last one is flagged to fade, then lets one more
        // second pass.
        RunUntil(() => Spheres().Count() == 30 && Spheres().Last().fadeFlag);
        float spawned = Time.time;
        RunUntil(() => Time.time > spawned + 1);
        // Thirty distinct (x, z) pairs show that no two spheres share a place.
        Assert.Equal(30, Spheres().Select(sphere => (sphere.transform.position.x, sphere.transform.position.z)).Distinct().Count());
        Assert.All(Spheres().Take(2), parent => Assert.Equal(Color.green, parent.GetComponent<Renderer>().material.color));
        Assert.All(Spheres(), sphere => Assert.Equal(1, sphere.GetComponentInChildren<Light>().intensity));
        float height = Spheres().First().transform.position.y;
        // One frame later the first sphere's height differs, so the spheres keep moving.
        Frame();
        Assert.NotEqual(height, Spheres().First().transform.position.y);

        List<int> groups = new List<int>();
        float lastFade = 0;
        int showing = 30;
        // A drop in flagged spheres more than 1 second after the previous drop opens a new group,
        // otherwise it adds to the last one. The expected groups 6+5+5+3+5+4+2 account for all 30
        // spheres.
        RunUntil(() =>
        {
            int now = Spheres().Count(sphere => sphere.fadeFlag);
            if (now < showing)
            {
                if (Time.time - lastFade > 1)
                    groups.Add(0);
                groups[^1] += showing - now;
                lastFade = Time.time;
                showing = now;
            }
            return scene.controll.isEnding;
        });
        Assert.Equal(new[] { 6, 5, 5, 3, 5, 4, 2 }, groups);
        Assert.All(Spheres(), sphere => Assert.Equal(0, sphere.GetComponentInChildren<Light>().intensity));
    }

    [Fact]
    public void StoryUnlocksAbilitiesInTurn()
    {
        Load(false);
        PlayerMovement movement = scene.player.GetComponent<PlayerMovement>();
        Rigidbody player = scene.player.GetComponent<Rigidbody>(), ball = scene.ball.GetComponent<Rigidbody>();
        AudioSource sound = scene.ball.GetComponent<AudioSource>();
        Input.SetAxis("Horizontal", 1);
        Input.Hold(KeyCode.LeftShift);
        // With the axis at 1 and shift held, space gives (6, 0): no jump and no faster run before
        // the first unlock.
        Press(KeyCode.Space);
        Assert.Equal((6f, 0f), (player.velocity.x, player.velocity.y));
        RunUntil(() => movement.EqActivated == 1);
        Press(KeyCode.Space);
        // After the first unlock the same press adds an upward 5.
        Assert.Equal((6f, 5f), (player.velocity.x, player.velocity.y));
        RunUntil(() => movement.EqActivated == 2);
        Frame();
        // After the second unlock the held shift raises the speed to 10.
        Assert.Equal(10f, player.velocity.x);

        scene.ball.transform.position = scene.player.transform.position + new Vector3(0, 0, 1);
        Press(KeyCode.Mouse0);
        // The ball is 1 unit ahead in z, but a left click does nothing before the third unlock.
        Assert.Equal(0, ball.velocity.magnitude);
        RunUntil(() => movement.EqActivated == 3);
        Press(KeyCode.Mouse1);
        Assert.Equal(0, ball.velocity.magnitude);
        Press(KeyCode.Mouse0);
        // After the third unlock a right click still does nothing, while a left click kicks the
        // ball forward at 15.
        Assert.Equal((0f, 0f, 15f), (ball.velocity.x, ball.velocity.y, ball.velocity.z));
        // SendMessage calls the ball's collision handler directly with a game object named Pitch.
        scene.ball.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Pitch") });
        Frame();
        Assert.True(sound.isPlaying);
        Assert.Equal(80, sound.maxDistance);

        RunUntil(() => movement.EqActivated == 4);
        Input.SetAxis("Mouse ScrollWheel", 1);
        scene.ball.transform.position = scene.player.transform.position + new Vector3(3, 0, 0);
        Press(KeyCode.Mouse1);
        // With the scroll axis at 1, a right click with the ball 3 units away leaves it still,
        // while at 1 unit it sends the ball off at (25, 8, 0).
        Assert.Equal(0, ball.velocity.x);
        scene.ball.transform.position = scene.player.transform.position + new Vector3(1, 0, 0);
        Press(KeyCode.Mouse1);
        Assert.Equal((25f, 8f, 0f), (ball.velocity.x, ball.velocity.y, ball.velocity.z));
        RunUntil(() => movement.EqActivated == 5);
        // The velocity survives the unlock itself and is zeroed on the frame after.
        Assert.Equal(25f, ball.velocity.x);
        Frame();
        Assert.Equal(0, ball.velocity.magnitude);
    }

    [Fact]
    public void BallReturnsAndSoundsOnTaggedCollisions()
    {
        Load(false);
        Frame();
        AudioSource sound = scene.ball.GetComponent<AudioSource>();
        scene.ball.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Pitch") });
        // A Pitch hit on the first frame leaves the ball's sound disabled, while a hit from the
        // player plays it.
        Assert.False(sound.enabled);
        scene.ball.SendMessage("OnCollisionEnter", new Collision { gameObject = scene.player });
        Assert.True(sound.isPlaying);

        // From x = 60 the ball is back at x = 0 after about 3 seconds, at height 10 with its z of
        // -25 kept and its velocity cleared.
        scene.ball.transform.position = new Vector3(60, 5, -25);
        scene.ball.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        float left = Time.time;
        RunUntil(() => scene.ball.transform.position.x == 0);
        Assert.Equal(3, Time.time - left, 1);
        Assert.Equal((10f, -25f), (scene.ball.transform.position.y, scene.ball.transform.position.z));
        Assert.Equal(0, scene.ball.GetComponent<Rigidbody>().velocity.magnitude);
        // The test moves the ball out again, waits until more than 5 seconds have passed, touches
        // x = 0 for one frame, then moves it out again and checks the same 3-second return.
        scene.ball.transform.position = new Vector3(60, 5, -25);
        RunUntil(() => Time.time - left > 5);
        scene.ball.transform.position = new Vector3(0, 5, -25);
        Frame();
        scene.ball.transform.position = new Vector3(60, 5, -25);
        left = Time.time;
        RunUntil(() => scene.ball.transform.position.x == 0);
        Assert.Equal(3, Time.time - left, 1);
        // At height -1 the ball is put back at x = 0, height 10, within one frame.
        scene.ball.transform.position = new Vector3(5, -1, -25);
        Frame();
        Assert.Equal((0f, 10f), (scene.ball.transform.position.x, scene.ball.transform.position.y));
    }

    [Fact]
    public void MusicFollowsTheStoryAndStopsAtTheChoice()
    {
        Load(true);
        List<(string, float)> music = new List<(string, float)>();
        RunUntil(() =>
        {
            // A clip is recorded with its volume only when it plays and differs from the last one
            // recorded.
            if (scene.music.isPlaying && scene.music.clip.name != music.LastOrDefault().Item1)
                music.Add((scene.music.clip.name, scene.music.volume));
            return scene.controll.isEnding;
        });
        Assert.Equal(new[] { ("KidsFootballBackground", 1f), ("Night", 0.6f), ("FootballMatchBackground", 0.6f), ("HeartBeat", 0.6f) }, music);
        // Ball sounds are filtered out, and what remains must come in exactly this order up to the
        // light switch.
        Assert.Equal(new[] { "Crystal", "KidsFootballBackground", "Night", "FootballMatchBackground", "HeartBeat", "Ending", "Light Switch" },
            sounds.Where(name => name != "Ball"));
        Frame();
        Assert.False(scene.music.isPlaying);
    }

    [Fact]
    public void LightFallsAsEndingSinks()
    {
        Load(false);
        // While the ending object sinks, the light stays at 1 until below 36, reaches 0.5 by 31,
        // ambient light follows it, and by the ending (at or below 27) ambient light is 0.
        RunUntil(() => scene.ending.transform.position.y < 36);
        Assert.Equal(1, scene.lightOfScene.intensity);
        RunUntil(() => scene.ending.transform.position.y < 31);
        Assert.Equal(0.5f, scene.lightOfScene.intensity, 2);
        Assert.Equal(scene.lightOfScene.intensity, RenderSettings.ambientIntensity);
        RunUntil(() => scene.controll.isEnding);
        Assert.True(scene.ending.transform.position.y <= 27);
        Assert.Equal(0, RenderSettings.ambientIntensity, 2);
    }
}
