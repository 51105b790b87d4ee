using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Package.CustomLibrary
{
    /// <summary>
    /// UI animations, each run as a coroutine on the library's hidden runner and returned.
    /// </summary>
    public static class UtilitiesUI
    {
        /// <summary>
        /// Shows the group: alpha goes to 1 over the fade time, after the delay, and then it takes input.
        /// With _moveIn it also slides from _startOffsetY below its place into it.
        /// </summary>
        public static Coroutine Activate(CanvasGroup _canvasGroup, float _fadeTime = .2f, bool _moveIn = false, float _delay = 0, float _startOffsetY = -100) =>
            LibraryRunner.Run(FadeCO(_canvasGroup, 1, _fadeTime, _delay, _moveIn ? _startOffsetY : 0));

        /// <summary>
        /// Hides the group: after the delay it stops taking input and alpha goes to 0 over the fade time.
        /// </summary>
        public static Coroutine ObjectDeactivation(CanvasGroup _canvasGroup, float _delay = 0, float _fadeTime = 0) =>
            LibraryRunner.Run(FadeCO(_canvasGroup, 0, _fadeTime, _delay, 0));

        static IEnumerator FadeCO(CanvasGroup _canvasGroup, float _targetAlpha, float _fadeTime, float _delay, float _offsetY)
        {
            if (_delay > 0)
                yield return new WaitForSeconds(_delay);
            bool show = _targetAlpha > 0;
            if (!show)
                _canvasGroup.interactable = _canvasGroup.blocksRaycasts = false;

            RectTransform rect = _canvasGroup.GetComponent<RectTransform>();
            Vector2 place = rect != null ? rect.anchoredPosition : Vector2.zero;
            float startAlpha = _canvasGroup.alpha;
            for (float step = 0; step < 1 && _fadeTime > 0; )
            {
                yield return null;
                step += Time.deltaTime / _fadeTime;
                _canvasGroup.alpha = Mathf.Lerp(startAlpha, _targetAlpha, step);
                if (_offsetY != 0 && rect != null)
                    rect.anchoredPosition = place + new Vector2(0, Mathf.Lerp(_offsetY, 0, step));
            }
            _canvasGroup.alpha = _targetAlpha;
            if (_offsetY != 0 && rect != null)
                rect.anchoredPosition = place;
            if (show)
                _canvasGroup.interactable = _canvasGroup.blocksRaycasts = true;
        }

        /// <summary>
        /// Scales the object from one scale to the other over the time, in seconds.
        /// </summary>
        public static Coroutine Scale(GameObject _object, float _time, Vector3 _from, Vector3 _to) =>
            LibraryRunner.Run(ScaleCO(_object.transform, _time, _from, _to));

        static IEnumerator ScaleCO(Transform _transform, float _time, Vector3 _from, Vector3 _to)
        {
            for (float step = 0; step < 1 && _time > 0; )
            {
                _transform.localScale = Vector3.Lerp(_from, _to, step);
                yield return null;
                step += Time.deltaTime / _time;
            }
            _transform.localScale = _to;
        }

        /// <summary>
        /// Writes the content one character at a time, a character every _charDelay seconds, after the text
        /// already there or, with _resetText, from an empty text.
        /// </summary>
        public static Coroutine WriteTextInTypewriterStyle(this Text _text, string _content, float _charDelay = .02f, bool _resetText = false) =>
            LibraryRunner.Run(WriteTextCO(_text, _content, _charDelay, _resetText));

        static IEnumerator WriteTextCO(Text _text, string _content, float _charDelay, bool _resetText)
        {
            if (_resetText)
                _text.text = string.Empty;
            string start = _text.text;
            float elapsed = 0;
            for (int written = 0; written < _content.Length; )
            {
                yield return null;
                elapsed += Time.deltaTime;
                // Several characters in one frame when the delay is shorter than a frame.
                written = Mathf.Min(_content.Length, Mathf.Max(written + 1, (int)(elapsed / _charDelay)));
                _text.text = start + _content.Substring(0, written);
            }
        }

        public static void StopLibraryCoroutine(Coroutine _coroutine) => LibraryRunner.Stop(_coroutine);
    }

    /// <summary>
    /// The CanvasGroup animations of UtilitiesUI as extensions; a class of their own, since `using static`
    /// does not bring extension methods in as plain methods.
    /// </summary>
    public static class UtilitiesUIExtensions
    {
        public static Coroutine Activate(this CanvasGroup _canvasGroup, float _fadeTime = .2f, bool _moveIn = false, float _delay = 0, float _startOffsetY = -100) =>
            UtilitiesUI.Activate(_canvasGroup, _fadeTime, _moveIn, _delay, _startOffsetY);

        public static Coroutine ObjectDeactivation(this CanvasGroup _canvasGroup, float _delay = 0, float _fadeTime = 0) =>
            UtilitiesUI.ObjectDeactivation(_canvasGroup, _delay, _fadeTime);
    }
}
