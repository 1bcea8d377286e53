/*
 * Plays the clip at an index through the child AudioSource of the same index and stores index plus
 * one in States.returnedToGameStartSound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartSounds : MonoBehaviour {

	public AudioClip[] startClips;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void play(int soundNumber)
	{
		// The index must be below the clip count, and there must be no more children than clips.
		if(startClips.Length > soundNumber && this.transform.childCount <= startClips.Length)
		{
				this.transform.GetChild(soundNumber).GetComponent<AudioSource>().clip = startClips[soundNumber];
				this.transform.GetChild(soundNumber).GetComponent<AudioSource>().Play();
				States.returnedToGameStartSound = soundNumber + 1;
		}
	}
}
