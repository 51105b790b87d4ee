// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): UI components
// that only hold their state, and UnityEvents. Nothing is drawn; the host reads the state and presses buttons.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Invoke calls a snapshot of the listeners; an exception is written as an error line and, as in
    /// Unity, the listeners after it are not called.
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            try
            {
                foreach (UnityAction listener in listeners.ToArray())
                    listener();
            }
            catch (Exception exception)
            {
                Engine.LogException(exception);
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke(T0 arg0)
        {
            try
            {
                foreach (UnityAction<T0> listener in listeners.ToArray())
                    listener(arg0);
            }
            catch (Exception exception)
            {
                Engine.LogException(exception);
            }
        }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public sealed class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1;
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public bool raycastTarget { get; set; } = true;

        /// <summary>
        /// The object's RectTransform, or null if it was given none (add one with AddComponent).
        /// </summary>
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        [SerializeField] float fill = 1;

        [field: SerializeField] public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        [SerializeField] string content = "";

        public string text { get => content; set => content = value ?? ""; }
        [field: SerializeField] public TextAnchor alignment { get; set; }
    }

    public class Selectable : Behaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;

        /// <summary>
        /// The button's target image: whatever the host assigns, null by default.
        /// </summary>
        [field: SerializeField] public Image image { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }

        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] string content = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        [field: SerializeField] public CharacterValidation characterValidation { get; set; }

        /// <summary>
        /// A new value is stored and sent to onValueChanged; the same value changes nothing.
        /// </summary>
        public string text
        {
            get => content;
            set
            {
                value ??= "";
                if (value == content)
                    return;
                content = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class CanvasScaler : Behaviour
    {
        [field: SerializeField] public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class EventSystem : MonoBehaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }
}
