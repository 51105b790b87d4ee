using Package.EventManager;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class InputFieldCustomValidation : BaseMonoBehaviour
{
    #region Enum

    public enum ValidationType
    {
        LettersOnly,
        DigitsOnly
    }

    #endregion

    #region Private Variables

    private static readonly Regex lettersOnlyRegex = new Regex("^[A-Za-z]+$");
    private static readonly Regex digitsOnlyRegex = new Regex("^[0-9]+$");
    private InputField inputField;

    #endregion

    #region Public Variables

    public ValidationType validation;

    #endregion

    #region Methods

    protected override void PreInitialization()
    {
        base.PreInitialization();
        inputField = GetComponent<InputField>();
        if (inputField == null)
        {
            return;
        }

        // Built-in validation is turned off so that the regex below decides which characters are
        // accepted.
        inputField.characterValidation = InputField.CharacterValidation.None;
        // The regex is chosen once at PreInitialization, so changing validation later has no
        // effect.
        Regex temp_regex = validation.Equals(ValidationType.LettersOnly) ? lettersOnlyRegex : digitsOnlyRegex;
        inputField.onValueChanged.AddListener(delegate (string _text)
            {
                if (_text.Length.Equals(0))
                {
                    inputField.text = string.Empty;
                    return;
                }

                // The whole text is tested, so a pasted string or a character typed mid-text is
                // checked too.
                if (temp_regex.IsMatch(_text))
                {
                    return;
                }

                // Setting text fires onValueChanged again; the shortened string is then checked
                // again, until what is left is valid.
                inputField.text = _text.Remove(_text.Length - 1);
            }
        );
    }

    #endregion
}
