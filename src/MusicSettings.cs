/*
 * Toggles music muting: muteMusic flips the shared States.MusicMuted flag and sets the mixer,
 * while Update keeps the first child's icon matching that flag every frame.
 */
using UnityEngine;

public class MusicSettings : MonoBehaviour {

    public Sprite muteMusic_sprite;
    public Sprite unmuteMusic_sprite;
    public UnityEngine.Audio.AudioMixer affectMixer;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        Sprite imageSprite = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
        if (!States.MusicMuted) {
            if (imageSprite != unmuteMusic_sprite) {
                transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = unmuteMusic_sprite;
            }
        }
        else {
            if (imageSprite != muteMusic_sprite) {
                transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = muteMusic_sprite;
            }
        }
    }

    public void muteMusic() {
        States.MusicMuted = !States.MusicMuted;
        if (States.MusicMuted == true) {
            // Muted writes -80 to the exposed "volumeAffect" mixer parameter and unmuted writes 0;
            // the flag is toggled first so the value follows the new state.
            affectMixer.SetFloat("volumeAffect", -80F);
        } else {
            affectMixer.SetFloat("volumeAffect", 0F);
        }
    }
}
