/*
 * Creates a child GameObject at another object's position and rotation, gives it a fully 3D
 * AudioSource, optionally starts playback and optionally schedules its destruction, then returns
 * the configured source.
 */
using UnityEngine;

public class RTCCreateAudioSource : MonoBehaviour
{

    // ---- CREATES A SPATIAL AUDIO POINT AT A LOCATION ----
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished, ulong delay)
    {
        GameObject audioPoint = new GameObject(audioName);
        audioPoint.transform.position = go.transform.position;
        audioPoint.transform.rotation = go.transform.rotation;
        // The world position and rotation are set first, so once parented the point sits on the
        // parent and follows it.
        audioPoint.transform.parent = go.transform;
        audioPoint.AddComponent<AudioSource>();

        audioPoint.GetComponent<AudioSource>().minDistance = minDistance;
        audioPoint.GetComponent<AudioSource>().volume = volume;
        audioPoint.GetComponent<AudioSource>().clip = audioClip;
        audioPoint.GetComponent<AudioSource>().loop = loop;
        // A value of 1.0 makes the source fully 3D, so minDistance governs attenuation.
        audioPoint.GetComponent<AudioSource>().spatialBlend = 1.0f;

        if (playNow)
        {
            audioPoint.GetComponent<AudioSource>().Play(delay);
        }

        if (destroyAfterFinished)
        {
            if (audioClip)
            {
                // The timer is the clip length in seconds, counted from this call.
                Destroy(audioPoint, audioClip.length);
            }
            else
            {
                // With no clip, the object is destroyed without waiting.
                Destroy(audioPoint);
            }
        }

        return audioPoint.GetComponent<AudioSource>();
    }
}
