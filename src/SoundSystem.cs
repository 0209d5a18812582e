using UnityEngine;

/// <summary>
/// Plays short sound effects, each a clip loaded from Resources by its name. Nothing is played
/// while this object is muted (soundMuted, e.g. a background scene out of view) or while sound is
/// switched off globally (SoundPreferences).
/// </summary>
public class SoundSystem : MonoBehaviour
{
    public bool soundMuted;

    private AudioSource audioSource;

    public void PlaySoundEffect(string clipName)
    {
        if (soundMuted || SoundPreferences.soundGlobalMute)
        {
            return;
        }
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        audioSource.mute = false;
        audioSource.PlayOneShot(Resources.Load<AudioClip>(clipName));
    }
}
