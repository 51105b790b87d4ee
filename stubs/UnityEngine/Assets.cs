// Stand-in for the Unity engine (UnityEngine): assets (placeholder art, clips, scriptable objects), the audio
// source, which prints what it plays, the Inspector attributes (they do nothing) and the social interfaces.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    /// <summary>
    /// Placeholder art: only a name.
    /// </summary>
    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// A clip has a name and a length; there is no sound.
    /// </summary>
    public class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Play prints [audio] CLIP; the source then plays for the clip's length on the engine clock, or until
    /// Stop, or for ever when it loops.
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1;
        public bool isPlaying => playing && clip != null && (loop || Time.time + Engine.TimeTolerance < startTime + clip.length);

        public void Play()
        {
            if (clip == null)
                return;
            Engine.Print("[audio] " + clip.name);
            playing = true;
            startTime = Time.time;
        }

        public void Stop() => playing = false;
    }

    public sealed class SerializeField : Attribute { }

    public sealed class HideInInspector : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public sealed class TextAreaAttribute : PropertyAttribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.Serialization
{
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
        string userID { get; }
    }

    public interface ILocalUser
    {
        string userName { get; }
    }
}
