/*
 * Fades the background music in and out, using FadeTime as a phase clock. UpdateMusic sets
 * FadeTime to -FADE_TIME; while it is below zero, Update fades the volume toward zero. It then
 * jumps the clip to a random point and fades up to NGUITools.soundVolume over FADE_TIME seconds.
 * Turning music off cuts the volume at once.
 */
using UnityEngine;

public class BackgroundMusicManager : MonoBehaviour {
	public static BackgroundMusicManager Instance;
	AudioSource AudioSource { get; set; }
	// Use this for initialization
	void Awake () {
		Instance = this;
		AudioSource = GetComponent<AudioSource> ();
		AudioSource.volume = 0;
		FadeTime = 0;
	}
	
	private bool IsFading;
	private float FadeTime = 2f,FADE_TIME=2f;

	public void UpdateMusic()
	{
		if (SoundManager.Instance.IsPlayBackgroundMusic) {
			IsFading = true;
			// With FADE_TIME 2, FadeTime starts at -2: two seconds of fade-out, then two of
			// fade-in.
			FadeTime = -FADE_TIME;
		} else {
			IsFading=false;
			FadeTime = 0;
			AudioSource.volume = 0;
		}
	}

    void Update()
    {
        if (IsFading)
        {
            FadeTime += Time.deltaTime;
            // Tests the value before this frame's step, so the frame that crosses zero still runs
            // the fade-out branch.
            if (FadeTime - Time.deltaTime < 0)
            {
                // t=(2+FadeTime)/2; at FadeTime -1 the volume is halfway down, and Lerp clamps t
                // at 1 once FadeTime passes zero.
                AudioSource.volume = Mathf.Lerp(NGUITools.soundVolume, 0, (FADE_TIME + FadeTime) / FADE_TIME);
                if (AudioSource.volume <= 0)
                {
                    AudioSource.volume = 0;
                    // Restarts from a random point in the clip so each fade-in resumes somewhere
                    // new.
                    AudioSource.time = UnityEngine.Random.Range(0f, AudioSource.clip.length);
                    FadeTime = 0;
                }
            }
            else
            {
                if (FadeTime > FADE_TIME)
                {
                    FadeTime = FADE_TIME;
                }
                AudioSource.volume = Mathf.Lerp(0, NGUITools.soundVolume, FadeTime / FADE_TIME);
                if (AudioSource.volume == NGUITools.soundVolume)
                {
                    IsFading = false;
                }
            }
        }
    }
}
