// A plain stand-in for the Unity engine's sound, animation, particles, renderer and UI (with
// TextMeshPro's text), with only the members that src/ and the host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        // Every clip it has played, so a run can show it.
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Texture : Object
    {
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
