/*
 * Drives a set of looping audio sources as a background layer that survives scene loads, fading
 * each source toward a randomly chosen target volume. Each frame it keeps a shared pitch near the
 * entry of pitchLevels for the selected world, which is read 1-based, and lowers loudness as pitch
 * rises. When the shared countdown runs out it picks new targets and silences any source whose
 * pitch does not match yet. A source takes the new pitch only after it has faded to zero and been
 * switched off. strings must not grow after Start, because volumeLevels gets one entry per source
 * there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AmbientMixer : MonoBehaviour {
    /// <summary>
    /// Seconds left until the next set of volume targets is picked; it is static, so every instance
    /// shares it, and a pitch change sets it to zero to force an immediate pick.
    /// </summary>
    public static float timer = 0;

    public AudioSource[] strings;

    private bool isChanged = false;
    public float volumeDefault = 5f;
    private float volume = 1f;
    private float currentPitchLevel = 1f;
    private float mutationsTime = 5f;

    public List<float> pitchLevels = new List<float>();
    public float pitchLevel = 1f;
    private List<float> volumeLevels = new List<float>();

    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(transform.gameObject);
    }
    void Start () {
        foreach(AudioSource audioS in strings)
        {
            audioS.volume = 0f;
            volumeLevels.Add(audioS.volume);
        }
	}

    // Update is called once per frame
    void Update() {
        timer -= Time.deltaTime;
        // Snaps the pitch back to the world's base when it is more than 0.11 away, such as after
        // the selected world changes; random picks stay within 0.1, so they never trip this.
        if (pitchLevel > pitchLevels[States.currentWorldSelected - 1] + 0.11f || pitchLevel < pitchLevels[States.currentWorldSelected - 1] - 0.11f)
        {
            pitchLevel = pitchLevels[States.currentWorldSelected - 1];
        }

        // Loudness falls as pitch rises: with volumeDefault 5, a pitch of 1 gives 5 * (3 - 2) = 5
        // and a pitch of 1.1 gives 5 * 0.8 = 4.
        volume = volumeDefault * (3 - (2 * pitchLevel));

        // isChanged latches a win; once States.won clears again, a fresh pitch near the world's
        // base is drawn.
        if (States.won && !isChanged)
        {
            isChanged = true;
        }
        else if (!States.won && isChanged)
        {
            pitchLevel = Random.Range(pitchLevels[States.currentWorldSelected - 1] - 0.1f, pitchLevels[States.currentWorldSelected - 1] + 0.1f);
            isChanged = false;
        }


        if (currentPitchLevel != pitchLevel) {
            timer = 0;
            currentPitchLevel = pitchLevel;
        }

        if (timer <= 0)
        {
            // One chance in four of drifting to a new pitch on each pick, but not while a win is
            // latched.
            if (Random.Range(0, 4) == 0 && !isChanged)
            {
                pitchLevel = Random.Range(pitchLevels[States.currentWorldSelected - 1] - 0.1f, pitchLevels[States.currentWorldSelected - 1] + 0.1f);
            }
            for (int i = 0; i < strings.Length; i++)
            {
                volumeLevels[i] = Random.Range(0f, 0.02f * volume);
                // Targets below 0.004 * volume are dropped to silence, and so is any source still
                // at an old pitch, so that it can fade out and be retuned.
                if (volumeLevels[i] < 0.004f * volume || strings[i].pitch != pitchLevel)
                {
                    volumeLevels[i] = 0f;
                }
                // The first three sources are thinned further: index 0 keeps its target one time
                // in four, index 1 one in three and index 2 one in two.
                if (i < 3)
                {
                    if (Random.Range(0, 4 - i) != 0)
                    {
                        volumeLevels[i] = 0f;
                    }
                }
                // Set again on every pass of the loop, so the countdown comes from the last source
                // alone: 3 seconds if that one is still mistuned, otherwise 5 to 20.
                mutationsTime = Random.Range(5f, 20f);
                if ((strings[i].pitch) != pitchLevel)
                {
                    mutationsTime = 3f;
                }
                timer = mutationsTime;
            }
        }

        for (int i = 0; i < strings.Length; i++)
        {
            // Steps 0.0001 * volume per frame toward the target and snaps to it once within one
            // step, so the fade speed depends on frame rate.
            if (strings[i].volume < volumeLevels[i] - 0.0001f * volume)
            {
                strings[i].volume = strings[i].volume + (0.0001f * volume);
            }
            else if (strings[i].volume > volumeLevels[i] + 0.0001f * volume)
            {
                strings[i].volume = strings[i].volume - (0.0001f * volume);
            }
            else
            {
                strings[i].volume = volumeLevels[i];
            }
             
            // A silent source is deactivated and retuned, which is the only place a source's pitch
            // changes; it is reactivated once its volume rises above zero.
            if (strings[i].volume == 0f)
            {
                strings[i].gameObject.SetActive(false);
                strings[i].pitch = pitchLevel;
            } else if (!strings[i].gameObject.activeSelf)
            {
                strings[i].gameObject.SetActive(true);
            }
        }
    }

}
