/*
 * Gives a UI button a pressed look and sound: OnButtonDown swaps in the pressed sprite, lowers its
 * children and plays a click, and OnButtonUp reverses this. Both act only while the Button is
 * interactable, and the audio source is looked up once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonPressed : MonoBehaviour
{

	public Sprite button; //默认时按钮图片
	public Sprite button_down; //按下时按钮图片
	private AudioSource buttonSoundManager;
	public AudioClip buttonDown; //按下时播放的音效
	public AudioClip buttonUp; //抬起后播放的音效
	public float marginTop = 4f; //按钮边距

	// Use this for initialization
	void Start ()
	{
		// If no object named Misc exists, buttonSoundManager stays null and both handlers stay
		// silent.
		if (GameObject.Find ("Misc") != null) {
			buttonSoundManager = GameObject.Find ("Misc").GetComponent<AudioSource> ();
		}

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnButtonDown ()
	{
		if (transform.GetComponent<Button> ().IsInteractable ()) {
			transform.GetComponent<Image> ().sprite = button_down; //按钮按下按钮图片
			// Only direct children move, and OnButtonUp adds back the same marginTop, so a label
			// at y 0 goes to -4 and returns to 0.
			foreach (Transform child in transform) {
				child.localPosition = new Vector3 (child.localPosition.x, child.localPosition.y - marginTop, child.localPosition.z);//按钮按下后文字内缩
			}
			if (buttonSoundManager != null) { 
				buttonSoundManager.PlayOneShot (buttonDown); 
			}
		}

	}

	public void OnButtonUp ()
	{
		if (transform.GetComponent<Button> ().IsInteractable ()) {
			transform.GetComponent<Image> ().sprite = button; //按钮抬起恢复默认图片
			foreach (Transform child in transform) {
				child.localPosition = new Vector3 (child.localPosition.x, child.localPosition.y + marginTop, child.localPosition.z);//按钮抬起后文字复位
			}
			// The source is shared, so any clip still playing on it suppresses this release sound.
			if (buttonSoundManager != null && !buttonSoundManager.isPlaying) {
				buttonSoundManager.PlayOneShot (buttonUp); //添加播放音效判断，如果有音效还在播放，则不会重新从头播放这个声音，避免单机过快覆盖掉正常播放音效中的声音
			}

		}
	}
}
