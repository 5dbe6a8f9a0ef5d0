// Stand-in for the Unity engine, not the engine itself: cameras, sound and image effects. There is
// no sound device or renderer here, so playing only marks a source and Graphics.Blit draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public float minDistance, volume, spatialBlend;
        public AudioClip clip;
        public bool loop, mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Play(ulong delay)
        {
            isPlaying = true;
        }
    }

    public class RenderTexture : Object
    {
    }

    public class Shader : Object
    {
    }

    // Holds the values set on it by name, for the shader that no renderer here runs.
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
        }

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }

        public void SetVector(string name, Vector2 value)
        {
            values[name] = value;
        }

        public float GetFloat(string name)
        {
            return (float)values[name];
        }

        public Vector2 GetVector(string name)
        {
            return (Vector2)values[name];
        }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }
    }
}
