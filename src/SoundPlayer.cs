/*
 * Plays a named clip once through the object's AudioSource, now or after a delay; MuteHaptic reads
 * a stored flag that is off unless saved as 1.
 */
using System.Collections;
using Tan.Pattern;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by clip name and keeps the haptic setting.
/// </summary>
public class SoundPlayer : Singleton<SoundPlayer>
{
    public AudioClip[] clips = new AudioClip[0];

    private AudioSource audioSource;

    protected SoundPlayer()
    {
    }

    public bool MuteHaptic
    {
        get { return PlayerPrefs.GetInt("MuteHaptic", 0) == 1; }
    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayOneShotEffect(string clipName, float delay = 0)
    {
        if (delay > 0)
        {
            // A positive delay waits in a coroutine, then plays with no delay.
            StartCoroutine(PlayDelayed(clipName, delay));
            return;
        }

        // Only the first clip with the name plays; an unknown name plays nothing.
        foreach (var clip in clips)
        {
            if (clip.name == clipName)
            {
                audioSource.PlayOneShot(clip);
                return;
            }
        }
    }

    private IEnumerator PlayDelayed(string clipName, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayOneShotEffect(clipName);
    }
}
