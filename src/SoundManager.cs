/*
 * Plays effects and mutes music or effects, each on its own source; PlayClip indexes clips by the
 * enum value, so clips needs one entry per ClipType.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum ClipType
    {
        Button
    }

    public AudioSource musicSource, sfxSource;
    /// <summary>
    /// One clip per ClipType, in the enum's order.
    /// </summary>
    public AudioClip[] clips;

    public void PlayClip(ClipType type)
    {
        sfxSource.clip = clips[(int)type];
        sfxSource.Play();
    }

    public void ToggleMusicMute(bool mute)
    {
        musicSource.mute = mute;
    }

    public void ToggleSFXMute(bool mute)
    {
        sfxSource.mute = mute;
    }
}
