// Stand-in for the Unity engine: audio sources, clips and mixers. No sound is output; a source
// plays for its clip's length, or until stopped when it has no clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class AudioSettings
    {
        public static int outputSampleRate { get { return 44100; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        float remaining;
        internal float[] output = new float[0];
        internal int outputChannels = 1;

        public bool isPlaying { get { return remaining > 0 && enabled && gameObject.activeInHierarchy; } }

        public void Play() { remaining = clip == null ? float.PositiveInfinity : clip.length; }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && remaining < clip.length) remaining = clip.length;
        }

        public void Stop() { remaining = 0; }

        // The samples of one channel of the last buffer the source's filters wrote.
        public void GetOutputData(float[] samples, int channel)
        {
            for (int i = 0; i < samples.Length; i++)
            {
                int at = i * outputChannels + channel;
                samples[i] = at < output.Length ? output[at] : 0;
            }
        }

        internal void Advance(float deltaTime) { remaining -= deltaTime; }
    }
}

namespace UnityEngine.Audio
{
    // Keeps the values of its exposed parameters.
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { values[name] = value; return true; }

        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
