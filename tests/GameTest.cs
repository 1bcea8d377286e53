using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, fresh static game state and the example's scenes, and
// plays as a desktop player unless it says otherwise.
public abstract class GameTest
{
    // The static fields as the game starts, copied once before any test changes them.
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

    static GameTest()
    {
        foreach (Type type in typeof(States).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly) initial[field] = field.GetValue(null);
            }
        }
    }

    protected GameTest()
    {
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> pair in initial)
        {
            object value = pair.Value is IList ? Activator.CreateInstance(pair.Value.GetType(), pair.Value) : pair.Value;
            pair.Key.SetValue(null, value);
        }
        States.isMobile = false;
        Scenes.Register();
    }

    protected static void Run(float seconds) { Scenes.Run(seconds); }

    protected static void Press(params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        Run(1.5f);
    }

    protected static void Click(string name) { Assert.True(Scenes.Click(name), "no active button " + name); }

    protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    protected static string TextOf(string name) { return Find<UnityEngine.UI.Text>(name).text; }

    // From the title to the world select, as a player gets there.
    protected static void ToWorldSelect()
    {
        SceneManager.LoadScene(0);
        Run(4);
        Press(KeyCode.Space);
        Run(1.5f);
        Assert.Equal(1, Scene);
    }

    // On to the level select of world 1, and into its level, counted from 1.
    protected static void ToLevel(int level)
    {
        ToWorldSelect();
        Press(KeyCode.Space);
        Assert.Equal(2, Scene);
        Run(0.5f);
        Click("Level " + level);
        Run(3);
        Assert.Equal(States.levelsBeforeStart + level - 1, Scene);
    }

    protected static Vector2 BallCell()
    {
        Vector3 p = GameObject.FindWithTag("Player").transform.position;
        return new Vector2(Mathf.Round(p.x), Mathf.Round(p.y));
    }
}
