/*
 * Toggles sound-effect muting: muteSound flips States.SoundMuted and sets four mixer parameters,
 * and Update swaps the first child's icon so it matches the flag every frame.
 */
using UnityEngine;

public class SoundSettings : MonoBehaviour {

    public Sprite muteSound_sprite;
    public Sprite unmuteSound_sprite;
    public UnityEngine.Audio.AudioMixer effectMixer;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        Sprite imageSprite = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
        if (!States.SoundMuted) {
            if (imageSprite != unmuteSound_sprite) {
                transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = unmuteSound_sprite;
            }
        }
        else {
            if (imageSprite != muteSound_sprite) {
                transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = muteSound_sprite;
            }
        }
    }

    public void muteSound() {
        States.SoundMuted = !States.SoundMuted;
        // Muted sets all four effectVolume parameters to -80, while unmuted restores them to
        // differing levels (0, 0, 2 and 10), so the four are not brought back to one shared value.
        if (States.SoundMuted == true){ 
        effectMixer.SetFloat("effectVolume", -80F);
            effectMixer.SetFloat("effectVolume2", -80F);
            effectMixer.SetFloat("effectVolume3", -80F);
            effectMixer.SetFloat("effectVolume4", -80F);
        } else {
        effectMixer.SetFloat("effectVolume", 0F);
            effectMixer.SetFloat("effectVolume2", 0F);
            effectMixer.SetFloat("effectVolume3", 2F);
            effectMixer.SetFloat("effectVolume4", 10F);
        }
    }
}
