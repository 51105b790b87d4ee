/*
 * At start, switches the music to the intro menu clip unless the music source already holds a clip
 * with that name.
 */
using Package;
using UnityEngine;
using static Package.CustomLibrary.UtilitiesGen;

public class GameMenuManager : MonoBehaviour
{
    private void Start()
    {
        if (string.Equals(EventManager.ServerPattern.Invoke<AudioSource>(SoundManagerTopics.GetMusicSourceRequest).clip.name, AudioClipName.IntroMenu.ToString())) return;
        EventManager.ServerPattern.Invoke<Coroutine, AudioClipName>(SoundManagerTopics.SwitchMusic, AudioClipName.IntroMenu);
    }
}
