/*
 * Keeps one music player alive across scenes and plays random tracks from worldMusic back to back
 * once States.returnedToGameStartSound exceeds 2. It also sweeps the mixer parameter cutoffAffect
 * from 22000 down to 700 while the world view is open, and back up when it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class Music : MonoBehaviour {

    int trackNumber = 2; //starts on 2, when nothing works, otherwise starts on a random song.
    public AudioClip[] worldMusic;
    int previousTrackNumber;
    float speed = 0.4f;
    float cutoffValue;
    public AudioMixer MainMixer;

    float currentCutOffTime;
    float currentCutOffTime2;
    public AnimationCurve cutOffCurve;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    void Start ()
    {
        // Counter that gates playback; it is reset whenever this player starts.
        States.returnedToGameStartSound = 0;

        MainMixer.GetFloat("cutoffAffect", out cutoffValue);
        trackNumber = Random.Range(0, worldMusic.Length);
    }

    void Update ()
    {
        // Track 2 always plays in the scene at index levelsBeforeStart. After starting a clip, the
        // loop rerolls until the next track differs from it.
        if(!transform.GetComponent<AudioSource>().isPlaying && States.returnedToGameStartSound > 2)
        {
            if(SceneManager.GetActiveScene().buildIndex == States.levelsBeforeStart)
            {
                trackNumber = 2;
            }
            transform.GetComponent<AudioSource>().PlayOneShot(worldMusic[trackNumber]);
            previousTrackNumber = trackNumber;
            while(previousTrackNumber == trackNumber)
            {
                trackNumber = Random.Range(0, worldMusic.Length);
            }
        }

        // Downward sweep at full speed. The current value is read back from the mixer each frame,
        // and at the curve's end it is pinned to 700 so this branch stops.
        if(States.isInWorldView && cutoffValue > 700)
        {
            currentCutOffTime2 = 0;
            currentCutOffTime += Time.deltaTime;
            float s = cutOffCurve.Evaluate(currentCutOffTime);
            MainMixer.SetFloat("cutoffAffect", Mathf.Lerp(22000, 700, s));
            MainMixer.GetFloat("cutoffAffect", out cutoffValue);

            if(s >= 1f)
            {
                currentCutOffTime = 0f;
                cutoffValue = 700;
            }
        }

        // Upward sweep at 0.4 speed, so it takes 2.5 times as long in curve time. Each sweep
        // resets the other's timer so a reversal starts from the curve's beginning.
        if (!States.isInWorldView && cutoffValue < 22000)
        {
            currentCutOffTime = 0;
            currentCutOffTime2 += Time.deltaTime * speed;
            float s = cutOffCurve.Evaluate(currentCutOffTime2);
            MainMixer.SetFloat("cutoffAffect", Mathf.Lerp(700, 22000, s));
            MainMixer.GetFloat("cutoffAffect", out cutoffValue);

            if (s >= 1f)
            {
                currentCutOffTime2 = 0f;
                cutoffValue = 22000;
            }
        }
    }

}
