/*
 * Gives a UI button a pressed feel. Pointer down shifts it down by marginTop and hides its Shadow,
 * and pointer up reverses both; each plays a click through the AudioSource on "Misc" once
 * States.returnedToGameStartSound exceeds 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelButtonPressed : MonoBehaviour
{
    public int levelNumber;
    private AudioSource buttonSoundManager;
    public AudioClip buttonDown;
    public AudioClip buttonUp;
    /// <summary>
    /// Down and up shift by the same amount, so the button returns to its place only if every down
    /// is matched by an up while the Button stays enabled.
    /// </summary>
    public float marginTop = 6;
    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("Misc") != null)
        {
            buttonSoundManager = GameObject.Find("Misc").GetComponent<AudioSource>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnButtonDown()
    {
        if (transform.GetComponent<Button>().enabled == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - marginTop, transform.localPosition.z);
            transform.GetComponent<Shadow>().enabled = false;
            if (buttonSoundManager != null && States.returnedToGameStartSound > 2)
            {
                buttonSoundManager.PlayOneShot(buttonDown);
            }
        }
    }

    public void OnButtonUp()
    {
        if (transform.GetComponent<Button>().enabled == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + marginTop, transform.localPosition.z);
            transform.GetComponent<Shadow>().enabled = true;
            // The release click is skipped while the source is still playing, so a quick press
            // gives only the down click.
            if (buttonSoundManager != null && States.returnedToGameStartSound > 2 && buttonSoundManager.isPlaying == false)
            {
                buttonSoundManager.PlayOneShot(buttonUp);

            }
        }
    }
}
