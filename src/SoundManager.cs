/*
 * Plays one-shot sounds on its own AudioSource, loading each clip from Sounds/ followed by the
 * SOUND value's name. IsPlayBackgroundMusic starts true.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; set; }
    public bool IsPlayBackgroundMusic { get; set; }

    void Awake()
    {
        Instance = this;
        IsPlayBackgroundMusic = true;
    }

    public void Play(SOUND sound)
    {
        GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sounds/" + sound, typeof(AudioClip)) as AudioClip);
    }
}
