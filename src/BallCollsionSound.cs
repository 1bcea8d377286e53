/*
 * Generates a short procedural tone in Unity's audio filter callback and plays it when triggered.
 * playBounce, or the S key when debugTest is set, raises isBouncePlay; Update then restarts the
 * AudioSource, resets the sample counter and raises States.amountOfSoundsPlaying.
 * OnAudioFilterRead fills each buffer with the chosen waveform, scaled by the ADSR and Frequence
 * curves at the current progress through duration. When elapsed time passes duration it sets
 * endOfWave, and Update then stops the source and lowers the count again.
 */
using UnityEngine;

public class BallCollsionSound : MonoBehaviour
{
    private int sampleRate = 44100;
    public float amplitudeMax = 2f;
    private float amplitude = 80f;
    private float s; // Number of samples so far
    private float tempAmplitude = 2f;
    public float frequencyMax = 2f;
    private float frequency = 1f;
    public float duration = 1f;
    public AnimationCurve ADSR;
    public AnimationCurve Frequence;
    private float phase; // Save phase between OnAudioFilterRead() callbacks
    public WaveType TypeOfWave;
    public enum WaveType
    {
        Sine, Square, Sawtooth, Noise
    };
    public float offset;
    private float Timer;
    private bool isBouncePlay;
    private bool endOfWave;
    System.Random RandomNumber = new System.Random();
    public bool debugTest;

    void Start()
    {
        // The real output rate replaces the 44100 default, so s / sampleRate is elapsed seconds.
        sampleRate = AudioSettings.outputSampleRate;
    }
    void Update()
    {
        if(debugTest && Input.GetKeyDown(KeyCode.S))
        {
            isBouncePlay = true;
        }
        if (isBouncePlay)
        {
            // Stopping before Play restarts the tone from the beginning if a bounce is already
            // sounding; that bounce's count ends, as at the end of its wave.
            if (this.transform.GetComponent<AudioSource>().isPlaying)
            {
                States.amountOfSoundsPlaying--;
            }
            this.transform.GetComponent<AudioSource>().Stop();
            this.transform.GetComponent<AudioSource>().Play();
            s = 0;
            tempAmplitude = amplitude;
            States.amountOfSoundsPlaying++;
            isBouncePlay = false;
        }
        // endOfWave is raised by the audio callback, and the stop and count change happen here
        // rather than in that callback.
        if(endOfWave)
        {
            this.transform.GetComponent<AudioSource>().Stop();
            amplitude = tempAmplitude;
            endOfWave = false;
            States.amountOfSoundsPlaying--;
        }
    }
    void OnAudioFilterRead(float[] data, int channels)
    {
        int sample = 0;
        int lengthOfSample = data.Length;
        
        // Example: s = 22050 at 44100 Hz gives Timer 0.5 s, and with duration 1 progress is 0.5.
        Timer = s / sampleRate;
        float progress = Timer / duration;
        // Both curves are read once per buffer, so amplitude and frequency change in steps per
        // buffer, not per sample.
        amplitude = amplitudeMax * ADSR.Evaluate(progress);
        frequency = frequencyMax * Frequence.Evaluate(progress);
        // The reset comes after the curves are read, so this last buffer is still filled with
        // values from a progress just past 1.
        if (Timer > duration)
        {
            s = 0;
            Timer = 0;
            endOfWave = true;
        }
        // Phase step per frame; the channels of a frame share one value.
        float increment = (2 * Mathf.PI * frequency) / sampleRate;
        switch (TypeOfWave)
        {
            case WaveType.Sine:
                while (sample < lengthOfSample)
                {
                    s+=1;
                    phase = (phase + increment) % (2 * Mathf.PI);
                    // Convert.ToInt16 rounds to a whole number, then the result is held within -20
                    // to 20.
                    float Val = System.Convert.ToInt16(amplitude * Mathf.Sin(phase)+ offset);
                    if(Val < -20f)
                    {
                        Val = -20f;
                    }else if(Val>20f)
                    {
                        Val = 20f;
                    }
                    // Frames are interleaved, so each channel gets the same value.
                    for (var i = 0; i < channels; i++)
                    {
                        data[sample++] = System.Convert.ToInt16(Val);
                    }

                }
                break;
            case WaveType.Square:
                while (sample < lengthOfSample)
                {
                    s+=1;
                    phase = (phase + increment) % (2 * Mathf.PI);
                    float val=0.1f;
                    // A phase where the sine is exactly zero falls to the negative level.
                    if (Mathf.Sin(phase) > 0)
                    {
                        val = amplitude + offset;
                    } else
                    {
                        val = -amplitude + offset;
                    }

                    for (var i = 0; i < channels; i++)
                    {
                        data[sample++] = System.Convert.ToInt16(val);
                    }

                }
                break;
            case WaveType.Sawtooth:
                // Length of one ramp in buffer entries, sampleRate * channels / frequency; 44100
                // Hz, 441 Hz and 2 channels give 200. A frequency of 0 makes this infinite and
                // Convert.ToInt32 throws.
                int cycleLength = System.Convert.ToInt32(sampleRate / (frequency/channels));
                // The ramp climbs 2 * amplitude over one cycle; amplitude 2 over 200 entries gives
                // steps of 0.02.
                float volIncrement = amplitude * 2 / cycleLength;
                float value = 0;
                int wholeCounter = 0;
                while (wholeCounter < lengthOfSample)
                {
                    // The cast truncates toward zero, so amplitude 2.7 starts the ramp at -2, and
                    // each new buffer starts its ramp again from there.
                    value = (int)(-amplitude);
                    sample = 0;
                    while ((sample < cycleLength) && wholeCounter < lengthOfSample)
                    {
                        s+=1;
                        value += volIncrement;
                        data[wholeCounter] = value;
                        sample++;
                        wholeCounter++;
                    }
                }
                break;
            case WaveType.Noise:
                while (sample < lengthOfSample)
                {
                    s+=1;
                    phase = (phase + increment) % (2 * Mathf.PI);
                    // This local hides the field of the same name; Next excludes its upper bound,
                    // so values run from -(int)amplitude to (int)amplitude - 1, and 0 when that
                    // bound is 0.
                    float tempAmplitude = RandomNumber.Next((int)(-amplitude), (int)amplitude);

                    for (var i = 0; i < channels; i++)
                    {
                        data[sample++] = System.Convert.ToInt16(tempAmplitude);
                    }

                }
                break;
        }
    }


    private float BD(float p)
    {
        var env = Mathf.Clamp01(.1f - p % 1f) * 10f;
        var bdp = 30f + env * 100f;
        var t = (p % 1f) * bdp;
        return Mathf.Sin((t % 1f) * 6.28f) * env;
    }

    private float HH(float p)
    {
        return Mathf.PerlinNoise(p * 2000f, 0) * (1f - p);
    }

    private float bass(float p)
    {
        return Mathf.Sin((p * 4000f) + Mathf.Sin((p * 4000f) +
        Mathf.Sin((p) * 3.28f) * 1111f)) * Mathf.Sin((p * 64 / 3f % 1) * 3.141f);
    }
    /// <summary>
    /// Only sets the flag; the sound starts on the next Update, and nothing happens while sound is
    /// muted.
    /// </summary>
    public void playBounce()
    {
        if(States.SoundMuted)
            return;
         
        isBouncePlay = true;
    }
}
