/*
 * Creates scene objects in code, so each scene builder can set up GameObjects, UI, audio and
 * particles in a few calls. Most helpers build on Obj or Ui to make and parent the object, then
 * add one component and return it for the caller to configure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// Small helpers for building scenes the way the editor would hold them.
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local values, so the position set next is relative
        // to the parent, or to the world when there is no parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        // The RectTransform is added at creation, which Rect's cast relies on. The active flag
        // lets a panel start hidden while its children are still built inside it.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static RectTransform Rect(GameObject go) { return (RectTransform)go.transform; }

    public static Text Text(string name, Transform parent, string text = "", bool shadow = false)
    {
        GameObject go = Ui(name, parent);
        if (shadow) go.AddComponent<Shadow>();
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, bool active = true)
    {
        return Ui(name, parent, active).AddComponent<Image>();
    }

    public static GameObject Button(string name, Transform parent, Action onClick)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    // A button that swaps its sprite and moves its icon down while pressed.
    public static GameObject PressButton(string name, Transform parent, Action onClick)
    {
        GameObject go = Button(name, parent, onClick);
        Image(name + " icon", go.transform);
        buttonPressed pressed = go.AddComponent<buttonPressed>();
        pressed.button = new Sprite("Button");
        pressed.button_down = new Sprite("Button down");
        pressed.buttonDown = Clip("Click", 0.1f);
        pressed.buttonUp = Clip("Release", 0.1f);
        // The Image starts on the released sprite, so the button looks up before any press.
        go.GetComponent<Image>().sprite = pressed.button;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    public static AudioSource Source(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<AudioSource>();
    }

    public static AudioClip Clip(string name, float seconds)
    {
        // One channel at 44100 samples a second, not streamed: 0.1 s gives 4410 samples and 1 s
        // gives 44100.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    /// <summary>
    /// A straight line from 0 at time 0 to 1 at the given seconds; Ramp(0.5f) is 0.5 at 0.25 s.
    /// </summary>
    public static AnimationCurve Ramp(float seconds) { return AnimationCurve.Linear(0, 0, seconds, 1); }

    public static ParticleSystem Particles(GameObject go, float duration, bool loop)
    {
        ParticleSystem ps = go.AddComponent<ParticleSystem>();
        ps.duration = duration;
        // Particles live one emission cycle by default, and callers may override this afterwards,
        // as the goal does.
        ps.startLifetime = duration;
        ps.loop = loop;
        return ps;
    }

    public static Camera Camera(float x, float y, float z, float fieldOfView)
    {
        GameObject go = Obj("Main Camera", null, x, y, z);
        go.tag = "MainCamera";
        Camera cam = go.AddComponent<Camera>();
        cam.fieldOfView = fieldOfView;
        return cam;
    }

    public static Color Hex(int rgb)
    {
        // Reads 0xRRGGBB with alpha 1: 0xFF8000 gives red 1, green 128/255 ≈ 0.502 and blue 0.
        // Bits above the low 24 are masked off.
        return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
    }

    public static List<Color> Colors(params int[] rgb) { return new List<Color>(Array.ConvertAll(rgb, Hex)); }

    public static GameObject Mesh(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Obj(name, parent, x, y, z);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    public static BoxCollider Trigger(GameObject go)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.isTrigger = true;
        return c;
    }
}
