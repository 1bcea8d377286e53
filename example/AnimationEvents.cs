using System;
using UnityEngine;

// The host's part of an animation event: once the animation has played for its length, calls the
// script's method where the engine would fire the event.
public class AnimationEvents : MonoBehaviour
{
    public float length = 1f;
    public Func<bool> playing;
    public Action fire;
    float elapsed;
    bool fired;

    public static void Add(GameObject target, float length, Func<bool> playing, Action fire)
    {
        AnimationEvents events = target.AddComponent<AnimationEvents>();
        events.length = length;
        events.playing = playing;
        events.fire = fire;
    }

    void Update()
    {
        if (fired || !playing()) return;
        elapsed += Time.deltaTime;
        if (elapsed >= length)
        {
            fired = true;
            fire();
        }
    }
}
