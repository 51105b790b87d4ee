/*
 * Registers four persistent ServerPattern topics during Awake and answers them: one plays an
 * effect clip, one switches the music clip, and two hand out the music or effect AudioSource.
 * BaseMonoBehaviour calls PreInitialization, then AddEvents, then AddListeners, so repo is set
 * before the listener lambdas that read it are attached. Both playing topics end in Play, which
 * finds a clip by comparing each clip's name with the AudioClipName member's name.
 */
using System;
using System.Collections;
using Package.EventManager;
using UnityEngine;

/// <summary>
/// Plays the clips of the SoundRepo on the same object, found by their AudioClipName; its topics are
/// persistent, as the object lives across scenes.
/// </summary>
[RequireComponent(typeof(SoundRepo))]
public class SoundManager : BaseMonoBehaviour
{
    /// <summary>
    /// Set once in PreInitialization. The listener lambdas read it each time they run.
    /// </summary>
    private SoundRepo repo;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<SoundRepo>();
        // This check only logs. The topics and listeners are still registered, so a null repo or
        // source throws later, when a topic is invoked.
        if (repo == null || repo.music.source == null || repo.effect.source == null)
            Debug.LogError(GetType().Name + " has an empty reference\n");
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        // Persistence keeps these topics when a scene unloads, where ServerPattern drops the
        // others. A second SoundManager's Awake gets an error logged for each topic, and the first
        // registration stays.
        ServerPattern.AddEvent<AudioClipName>(SoundManagerTopics.PlayEffect, TopicType.Event, true);
        // The type arguments <Coroutine, AudioClipName> are stored on the topic, so its listener
        // must be a CustomFunction<Coroutine, AudioClipName> and callers use Invoke<Coroutine,
        // AudioClipName>.
        ServerPattern.AddEvent<Coroutine, AudioClipName>(SoundManagerTopics.SwitchMusic, TopicType.Function, true);
        ServerPattern.AddEvent<AudioSource>(SoundManagerTopics.GetMusicSourceRequest, TopicType.Function, true);
        ServerPattern.AddEvent<AudioSource>(SoundManagerTopics.GetEffectSourceRequest, TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        ServerPattern.AddListener<AudioClipName>(SoundManagerTopics.PlayEffect, _clipName => Play(repo.effect, _clipName));
        // The lambda returns StartCoroutine's Coroutine, so the caller can yield on it. Because
        // this is a function topic, attaching another listener replaces this one.
        ServerPattern.AddListener<Coroutine, AudioClipName>(SoundManagerTopics.SwitchMusic, _clipName => StartCoroutine(SwitchMusicCO(_clipName)));
        ServerPattern.AddListener<AudioSource>(SoundManagerTopics.GetMusicSourceRequest, () => repo.music.source);
        ServerPattern.AddListener<AudioSource>(SoundManagerTopics.GetEffectSourceRequest, () => repo.effect.source);
    }

    /// <summary>
    /// The new clip plays at the coroutine's first step, and the coroutine ends there, so the
    /// Coroutine handed back completes at once.
    /// </summary>
    private IEnumerator SwitchMusicCO(AudioClipName _clipName)
    {
        Play(repo.music, _clipName);
        yield break;
    }

    /// <summary>
    /// Puts the clip named after the member on the class's source and plays it.
    /// </summary>
    private void Play(SoundRepo.SoundClass _sound, AudioClipName _clipName)
    {
        // Array.Find throws on a null clips array. When two clips share a name, the first in the
        // array is used.
        AudioClip clip = Array.Find(_sound.clips, _clip => _clip.name == _clipName.ToString());
        if (clip == null)
        {
            Debug.LogError($"There is no clip named {_clipName}\n");
            return;
        }
        // Calling Play after setting the clip starts it from the beginning, even if the same clip
        // was already playing.
        _sound.source.clip = clip;
        _sound.source.Play();
    }
}
