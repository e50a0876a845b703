/*
 * Keeps the background music in line with the title field. Update restarts musicSource with the
 * clip of that name whenever title differs from the last one played, and it applies savedVolume
 * every frame. PlaySFX plays a named clip once on sfxSource, and Instance refers to the last
 * manager to run Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }
    [HeaderAttribute("Sources")]
    [SerializeField] private AudioSource musicSource;
    public AudioSource sfxSource;
    [HeaderAttribute("Clips")]
    [SerializeField] private List<AudioClip> clips;
    //Background music and its volume
    public float savedVolume = 1f;
    public string title;
    private string playingTitle;

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // playingTitle starts null, so nothing plays until title is set. Mute leaves playingTitle
        // as it is, so setting the same title again does not restart the music.
        if (title != playingTitle)
        {
            playingTitle = title;
            musicSource.clip = FindClip(title);
            musicSource.Play();
        }
        musicSource.volume = savedVolume;
    }
    //Playing sound effect once
    public void PlaySFX(string name)
    {
        sfxSource.PlayOneShot(FindClip(name));
    }
    //Silencing background music
    public void Mute()
    {
        musicSource.Stop();
    }

    AudioClip FindClip(string name)
    {
        // Gives null when no clip has the name.
        return clips.Find(clip => clip.name == name);
    }
}
