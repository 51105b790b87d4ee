using UnityEngine;

using Package.CustomLibrary;
using Package.EventManager;

/// <summary>
/// Contains audio sources and audio clips
/// </summary>
public class SoundRepo : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Music class
    /// </summary>
    public SoundClass music;

    /// <summary>
    /// Sound class
    /// </summary>
    public SoundClass effect;

    #endregion

    #region Classes

    /// <summary>
    /// Serialized struct containing an audiosource and a list of audio clips
    /// </summary>
    [System.Serializable]
    public struct SoundClass
    {
        /// <summary>
        /// AudioSource
        /// </summary>
        public AudioSource source;

        /// <summary>
        /// List of audio clips
        /// </summary>
        [Reorderable]
        public AudioClip[] clips;
    }

    #endregion

}
