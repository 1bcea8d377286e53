/*
 * Checks music, ambient strings and synthesized sounds through the GameTest helpers. It covers
 * music and the shared mixer's cutoff across the title, world select and levels, and track lengths
 * measured by NextTrack. It also covers ambient pitch per world and while a level is won. Crack
 * and collision buffers are checked per wave type, with the States.amountOfSoundsPlaying counter,
 * including when sound is muted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundTests : GameTest
{
    static AudioSource Music { get { return Find<AudioSource>("Music"); } }

    static float Cutoff()
    {
        Scenes.mixer.GetFloat("cutoffAffect", out float value);
        return value;
    }

    // Lets the track that is playing end, and measures the one that follows.
    static float NextTrack()
    {
        while (Music.isPlaying) Engine.Frame(0.5f);
        // The extra half-second lets the next track start before timing begins; time counts in 0.5
        // s steps.
        Engine.Frame(0.5f);
        float seconds = 0;
        while (Music.isPlaying) { Engine.Frame(0.5f); seconds += 0.5f; }
        // Rounding to the nearest 5 s absorbs the step size, so 28.5 s gives 5.7, rounded to 6,
        // returning 30.
        return Mathf.Round(seconds / 5) * 5;
    }

    [Fact]
    public void MusicWaitsForTheStartSoundsAndSweepsTheCutoffInTheWorldSelect()
    {
        ToWorldSelect();
        Assert.False(Music.isPlaying);
        Run(1.5f);
        Assert.Equal(700, Cutoff());

        Press(KeyCode.Space);
        Assert.Equal(2, Scene);
        Assert.False(Music.isPlaying);
        // The cutoff reads 700 after 1.5 s in the world select, then 22000 four seconds after
        // Space loads scene 2.
        Run(4);
        Assert.Equal(22000, Cutoff());

        Click("Level 1");
        Run(1);
        Assert.True(Music.isPlaying);
        Assert.Equal(3, States.returnedToGameStartSound);
    }

    [Fact]
    public void MusicPlaysTrackThreeOnTheFirstLevelAndOtherwiseChangesTrack()
    {
        ToLevel(1);
        // Level 1 repeats a track of about 30 s; on the next level (scene 4) two tracks in a row
        // must differ in rounded length.
        Assert.Equal(30, NextTrack());
        Assert.Equal(30, NextTrack());

        GameObject.Find("Level menu").GetComponent<generalMenu>().nextLevel();
        Run(2);
        Assert.Equal(4, Scene);
        float first = NextTrack(), second = NextTrack();
        Assert.NotEqual(first, second);
    }

    [Fact]
    public void AmbientStringsStartSilentFadeInAndFollowTheWorldsPitch()
    {
        // Seeding Unity's Random makes the picked pitch and fade-in timing repeatable.
        Random.InitState(3);
        ToWorldSelect();
        AmbientMixer ambient = Find<AmbientMixer>("Ambient");
        Assert.InRange(ambient.pitchLevel, 0.9f, 1.1f);
        foreach (AudioSource source in ambient.strings)
        {
            if (source.volume == 0) Assert.Equal(ambient.pitchLevel, source.pitch);
        }

        bool heard = false;
        // Polls up to 60 Run(1) steps until any string's volume rises above 0.
        for (int i = 0; i < 60 && !heard; i++)
        {
            Run(1);
            foreach (AudioSource source in ambient.strings) heard |= source.volume > 0;
        }
        Assert.True(heard);

        Press(KeyCode.RightArrow);
        Assert.Equal(2, States.currentWorldSelected);
        // Moving to world 2 shifts the pitch range from 0.9–1.1 down to 0.7–0.9.
        Assert.InRange(ambient.pitchLevel, 0.7f, 0.9f);
    }

    [Fact]
    public void AmbientPitchHoldsWhileALevelIsWon()
    {
        Random.InitState(1);
        ToLevel(1);
        Press(KeyCode.RightArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.LeftArrow);
        Assert.True(States.won);
        AmbientMixer ambient = Find<AmbientMixer>("Ambient");
        float held = ambient.pitchLevel;
        for (int i = 0; i < 20; i++)
        {
            // Across 20 steps of 0.1 s, each started with the static timer zeroed, pitchLevel must
            // keep its value from the win.
            AmbientMixer.timer = 0;
            Run(0.1f);
            Assert.Equal(held, ambient.pitchLevel);
        }
        Click("Next");
        Run(0.1f);
        Assert.False(States.won);
        // After Next the win clears and the pitch changes while staying within the first world's
        // range.
        Assert.NotEqual(held, ambient.pitchLevel);
        Assert.InRange(ambient.pitchLevel, 0.9f, 1.1f);
    }

    [Fact]
    public void ACrackSynthesizesItsDropSoundAndStopsAfterItsDuration()
    {
        PlayerPrefs.SetInt("Progress", 2);
        ToLevel(3);
        SoundMixer drop = Find<SoundMixer>("Crack");
        AudioSource source = drop.GetComponent<AudioSource>();
        drop.playBounce();
        Run(0.1f);
        Assert.True(source.isPlaying);
        Assert.Equal(1, States.amountOfSoundsPlaying);
        float[] samples = new float[64];
        source.GetOutputData(samples, 0);
        Assert.Contains(samples, s => s != 0);
        // The drop buffer must be non-silent and within ±20; the counter is 1 while it plays and 0
        // after 0.5 s more.
        Assert.All(samples, s => Assert.InRange(s, -20, 20));

        Run(0.5f);
        Assert.False(source.isPlaying);
        Assert.Equal(0, States.amountOfSoundsPlaying);

        drop.TypeOfWave = SoundMixer.WaveType.Sawtooth;
        drop.playBounce();
        Run(0.1f);
        source.GetOutputData(samples, 0);
        // A sawtooth ramps upward, so the tenth sample exceeds the first.
        Assert.True(samples[10] > samples[0]);
        Run(0.5f);

        States.SoundMuted = true;
        drop.playBounce();
        Run(0.1f);
        Assert.False(source.isPlaying);
        Assert.Equal(0, States.amountOfSoundsPlaying);
    }

    [Fact]
    public void TheBallDroppingIntoAHolePlaysTheCracksSound()
    {
        PlayerPrefs.SetInt("Progress", 2);
        ToLevel(3);
        Press(KeyCode.RightArrow);
        Run(1);
        Input.SetKeys(KeyCode.LeftArrow);
        bool played = false;
        for (int i = 0; i < 60 && !played; i++)
        {
            // With LeftArrow held, frames of 1/60 s step until the sound counter rises, at most 60
            // frames.
            Engine.Frame(1 / 60f);
            played = States.amountOfSoundsPlaying > 0;
        }
        Assert.True(played);
    }

    [Fact]
    public void EachWaveShapesTheBuffer()
    {
        ToLevel(1);
        BallCollsionSound collision = Find<BallCollsionSound>("Collision sound");
        AudioSource source = collision.GetComponent<AudioSource>();
        float[] samples = new float[400];

        collision.TypeOfWave = BallCollsionSound.WaveType.Square;
        collision.debugTest = true;
        Input.SetKeys(KeyCode.S);
        Run(0.05f);
        Assert.True(source.isPlaying);
        source.GetOutputData(samples, 0);
        Assert.Contains(samples, s => s > 0);
        Assert.Contains(samples, s => s < 0);
        // A square wave has a single magnitude: absolute values reduced by Distinct must leave one
        // value, while both signs appear.
        Assert.Single(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(samples, System.Math.Abs)));
        Run(0.15f);
        collision.playBounce();
        Run(0.2f);
        Assert.True(source.isPlaying);
        Assert.Equal(1, States.amountOfSoundsPlaying);
        Run(0.5f);
        Assert.False(source.isPlaying);
        Assert.Equal(0, States.amountOfSoundsPlaying);

        collision.TypeOfWave = BallCollsionSound.WaveType.Sawtooth;
        collision.playBounce();
        Run(0.05f);
        source.GetOutputData(samples, 0);
        Assert.True(samples[10] > samples[0]);
    }
}
