/*
 * Checks the sound manager through hub topics. Switching music and playing an effect start clips
 * of those names on the two sources, logged after the IntroMenu track that plays at start. The
 * second test adds two sound buttons to a scene. It shows that a non-overlappable button ignores
 * taps while the effect source is busy, whereas the other plays every tap.
 */
using System.Linq;
using Package.EventManager;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void SwitchMusicAndPlayEffectPlayTheClipOfThatNameOnTheirSource()
    {
        Player.Start();

        ServerPattern.Invoke<Coroutine, AudioClipName>(SoundManagerTopics.SwitchMusic, AudioClipName.Quiz);
        ServerPattern.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Tap);

        AudioSource music = ServerPattern.Invoke<AudioSource>(SoundManagerTopics.GetMusicSourceRequest);
        AudioSource effect = ServerPattern.Invoke<AudioSource>(SoundManagerTopics.GetEffectSourceRequest);
        Assert.True(music.isPlaying && music.clip.name == "Quiz");
        Assert.True(effect.isPlaying && effect.clip.name == "Tap");
        Assert.Equal(new[] { "[audio] IntroMenu", "[audio] Quiz", "[audio] Tap" }, Lines.Where(_line => _line.StartsWith("[audio]")));
    }

    [Fact]
    public void ANotOverlappableSoundButtonDropsAClickWhileTheEffectSourcePlays()
    {
        Player.Start();
        Load("Buttons", () =>
        {
            // Set assigns the component's fields by name; Always leaves isOverlappable unset and
            // plays both of its taps.
            Build.Button("Once", null).gameObject.AddComponent<SoundButton>().Set("clip", AudioClipName.Button).Set("isOverlappable", false);
            Build.Button("Always", null).gameObject.AddComponent<SoundButton>().Set("clip", AudioClipName.Tap);
        });

        Player.Tap("Once");
        Player.Tap("Once");
        Player.Tap("Always");
        Player.Tap("Always");
        // After 1.1 s the effect source is free, so the third tap on Once plays again.
        Engine.Run(1.1f);
        Player.Tap("Once");

        // Skip(1) drops the IntroMenu music logged at start.
        Assert.Equal(new[] { "[audio] Button", "[audio] Tap", "[audio] Tap", "[audio] Button" }, Lines.Where(_line => _line.StartsWith("[audio]")).Skip(1));
    }
}
