/*
 * Synthesizes a short sound into this object's audio buffer: playBounce requests it unless sound
 * is muted, Update restarts the AudioSource and sample counter, and OnAudioFilterRead writes the
 * chosen wave, shaped over duration seconds by the ADSR and Frequence curves. Once the counter
 * passes the duration, the audio callback raises endOfWave and Update stops the source.
 * States.amountOfSoundsPlaying rises on each start and falls when a playing sound ends or is
 * restarted.
 */
using System;
using UnityEngine;

public class SoundMixer : MonoBehaviour {

    private int sampleRate = 44100;

    public float amplitudeMax = 2f;
    float amplitude = 80f;
    float tempAmplitude = 2f;
    public float frequencyMax = 2f;
    float frequency = 1f;

    bool isBouncePlay;

    public AnimationCurve ADSR;
    public AnimationCurve Frequence;

    public float duration = 1;

    float s = 0;
    float phase;

    public enum WaveType { Sine, Square, Sawtooth, Noise }

    public WaveType TypeOfWave;

    System.Random RandomNumber = new System.Random();

    public float offset = 0;

    float Timer = 0;

    bool endOfWave = false;

    public bool debugTest;
    // Use this for initialization
    void Start() {
        // Uses the output device's actual rate so that the time and pitch calculations match
        // playback.
        sampleRate = AudioSettings.outputSampleRate;
    }

    // Update is called once per frame
    void Update() {
        if (debugTest && Input.GetKeyDown(KeyCode.S)) {
            isBouncePlay = true;
        }

        if (isBouncePlay) {
            // A bounce still sounding is restarted from the start of its envelope, and its count
            // ends as at the end of its wave.
            if (transform.GetComponent<AudioSource>().isPlaying) {
                States.amountOfSoundsPlaying--;
            }
            transform.GetComponent<AudioSource>().Stop();
            transform.GetComponent<AudioSource>().Play();
            s = 0;
            tempAmplitude = amplitude;
            States.amountOfSoundsPlaying++;
            isBouncePlay = false;
        }

        if (endOfWave) {
            transform.GetComponent<AudioSource>().Stop();
            amplitude = tempAmplitude;
            endOfWave = false;
            States.amountOfSoundsPlaying--;
        }
    }

    void OnAudioFilterRead(float[] data, int channels) {
        int i = 0;
        int dataLen = data.Length;
        // Example: at 44100 Hz, with s at 22050 and duration 1, Timer is 0.5 s, and both curves
        // are sampled at progress 0.5, then scaled by amplitudeMax and frequencyMax.
        Timer = s / sampleRate;
        float progress = Timer /duration;
        amplitude = amplitudeMax * ADSR.Evaluate(progress);
        frequency = frequencyMax * Frequence.Evaluate(progress);

        // Past the end, the counter resets and Update is told to stop the source, since the audio
        // callback does not stop it itself.
        if (Timer > duration) {
            s = 0f;
            Timer = 0;
            endOfWave = true;
        }
        
        // The phase advances once per frame, not per channel sample.
        float increment = 1 * frequency * 2 * Mathf.PI / sampleRate;
        // Example increment: frequency 440 at 44100 Hz advances the phase about 0.0627 radians per
        // frame; the phase wraps at 2π and carries over between buffers.
        switch (TypeOfWave) {
            case WaveType.Sine:
                while (i < dataLen) {
                    s=s+1;
                   
                    phase = (phase + increment) % (2 * Mathf.PI);
                    float value = Convert.ToInt16(amplitude * Mathf.Sin(phase) + offset);
                    
                    if (value < -20) {
                        value = -20;
                    } else if (value > 20) {
                        value = 20;
                    }
                    // Each frame's value is copied to every channel, so data is filled in
                    // interleaved order.
                    for (int ch = 0; ch < channels; ch++) {
                        data[i++] = Convert.ToInt16(value);
                    }
                }
                break;

            case WaveType.Square:
                while (i < dataLen) {
                    s = s + 1;
                    
                    phase = (phase + increment) % (2 * Mathf.PI);
                    float value = 0.1f;

                    // The square wave follows the sine's sign, jumping between plus and minus
                    // amplitude, each shifted by offset.
                    if (Mathf.Sin(phase) > 0) {
                        value = (amplitude) + offset;
                    }
                    else {
                        value = (-amplitude) + offset;
                    }

                    for (int ch = 0; ch < channels; ch++) {
                        data[i++] = Convert.ToInt16(value);
                    }
                }
                break;

            case WaveType.Sawtooth:
                // The sawtooth walks the buffer index directly: with 44100 Hz, frequency 2 and 2
                // channels, one ramp spans 44100 entries, each rising by 2*amplitude/44100 from
                // the truncated -amplitude.
                int numberPerWave = Convert.ToInt32(sampleRate / (frequency / channels));
                float addForEachSample = amplitude * 2 / numberPerWave;
                float value2 = 0;
                int counterSpecial = 0;
                while (counterSpecial < dataLen) {
                    value2 = (int)(-amplitude);
                    i = 0;
                    while (i < numberPerWave && counterSpecial < dataLen) {
                        s = s + 1;
                        value2 += addForEachSample;
                        data[counterSpecial] = value2;
                        i++;
                        counterSpecial++;
                    }
                }
                break;

            case WaveType.Noise:

                while (i < dataLen) {
                    s = s + 1;
                    
                    phase = (phase + increment) % (2 * Mathf.PI);
                    // Next excludes its upper bound, so after truncation to int the noise values
                    // run from -amplitude up to amplitude minus one.
                    float value = RandomNumber.Next((int)-amplitude, (int)amplitude);
                    for (int ch = 0; ch < channels; ch++) {
                        data[i++] = Convert.ToInt16(value);
                    }
                }
                break;
        }
    }

    float BD(float p) {
        float mod = Mathf.Clamp01(0.1f - (p % 1)) * 10;
        float low = 30 + mod * 100;
        float bd = (p % 1) * low;
        return Mathf.Sin((bd % 1) * 6.28f) * mod;
    }


    float HH(float p) {
        return Mathf.PerlinNoise(p * 2000, 0) * (1 - p);
    }

    float bass(float p) {
        float u = p * 4000;
        var synth = Mathf.Sin(u + Mathf.Sin(u + Mathf.Sin(p * 3.28f) * 1111f));
        var seq = Mathf.Sin(((p) * 64f) / 3 % 1 * 3.141f);

        return synth * seq;
    }
    
    /// <summary>
    /// Only sets a flag; the restart itself happens in the next Update on the main thread.
    /// </summary>
    public void playBounce() {
        if (States.SoundMuted) {
            return;
        }
        isBouncePlay = true;
    }
}
