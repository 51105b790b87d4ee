using UnityEngine;
using UnityEngine.UI;

using Package.EventManager;

/// <summary>
/// Add a sound when you click on button
/// </summary>
public class SoundButton : BaseMonoBehaviour
{
    #region Serialized Private Fields

    /// <summary>
    /// Name of the sound to be played
    /// </summary>
    [SerializeField]
    private AudioClipName clip;

    /// <summary>
    /// Whether or not has the clicked sound must overlap the new one
    /// </summary>
    [SerializeField]
    private bool isOverlappable = true;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Initialization method
    /// </summary>
    protected override void Initialization()
    {
        // Initialization runs once per component; each run adds another click listener, so a
        // second call would play the sound twice per click.
        base.Initialization();

        //Get button reference
        Button _button = GetComponent<Button>();

        // GetComponent returns null when this object has no Button, and the error names the object
        // so it can be found in the hierarchy.
        if (_button == null)
        {
            Debug.LogError("There's no button on '" + gameObject.name + "'\n");
            // Returning here leaves the button with no click sound at all.
            return;
        }

        //Add OnClick Sound
        if (isOverlappable)
            _button.onClick.AddListener(() => ServerPattern.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, clip));
        else
            _button.onClick.AddListener(() =>
            {
                //Get AudioSource
                AudioSource _source = ServerPattern.Invoke<AudioSource>(SoundManagerTopics.GetEffectSourceRequest);

                // Non-overlapping mode drops the click while the effect source plays anything, not
                // only this clip.
                if (_source.isPlaying)
                    return;

                ServerPattern.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, clip);
            });
    }

    #endregion
}
