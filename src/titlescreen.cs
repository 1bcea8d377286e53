/*
 * Runs the title screen. The start prompt is worded for touch or keyboard according to
 * States.isMobile and stays hidden for the first 1.8 seconds. The first finished touch or any key
 * press then plays the ball animation and the start sound, sets States.fromTitleScreen, and blocks
 * further input through isStarting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class titlescreen : MonoBehaviour
{
    public Text startGameText;
    public GameObject Ball;
    bool isStarting = false;
    StartSounds startSoundManager;
    public AudioSource mainSource;
    public AudioClip puttball;

    /// <summary>
    /// The timer counts up only until it passes TimeToStart, and until then the prompt is forced
    /// off every frame.
    /// </summary>
    float timer = 0f;
    float TimeToStart = 1.8f;

    // Use this for initialization
    void Start()
    {

        if (GameObject.Find("Music") != null)
        {
            // startSoundManager is only set when "Music" exists; the start input plays it only then.
            startSoundManager = GameObject.Find("Music").transform.GetChild(0).GetComponent<StartSounds>();

        }
        if (States.isMobile)
            startGameText.text = "Tap to start";
        else
            startGameText.text = "Press any key to start";

        mainSource.PlayOneShot(puttball);
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > TimeToStart)
        {
            if (startGameText.gameObject.activeSelf == false)
                startGameText.gameObject.SetActive(true);
        }
        else
        {
            timer += Time.deltaTime;
            startGameText.gameObject.SetActive(false);
        }

        if (!isStarting)
        {

            if (States.isMobile)
            {
                if (Input.touches.Length > 0)
                {
                    // Only the first touch is checked, and only in its Ended phase, so a tap
                    // starts the game on release.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {

                        Ball.GetComponent<Animation>().Play();
                        if (startSoundManager != null)
                            startSoundManager.play(States.returnedToGameStartSound);
                        startGameText.gameObject.SetActive(false);
                        States.fromTitleScreen = true;
                        isStarting = true;

                    }

                }
            }
            else
            {
                if (Input.anyKeyDown)
                {
                    Ball.GetComponent<Animation>().Play();
                    if (startSoundManager != null)
                        startSoundManager.play(States.returnedToGameStartSound);
                    startGameText.gameObject.SetActive(false);
                    States.fromTitleScreen = true;
                    isStarting = true;


                }
            }
        }
        else if (isStarting)
        {
            // Once starting, the prompt text is blanked every frame, so it stays empty even though
            // the timer branch reactivates its object.
            startGameText.text = string.Empty;
        }
    }
}
