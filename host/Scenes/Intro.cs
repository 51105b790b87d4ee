/*
 * Builds scene 1 from plain objects: an intro manager given the intro dialogue data, a dialogue
 * panel whose character image, dialogue text and Next button reach its manager through a Repo, and
 * a separate group holding the name and year fields with their manager.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 1: the intro's dialogue steps, with the name and birth-year fields on one of them.
    /// </summary>
    public static void Intro()
    {
        new GameObject("IntroManager").AddComponent<TutorialIntroManager>().scriptable = Build.Data<DialogueScriptableObject>("IntroDatabase");

        Transform panel = Build.Ui("DialoguePanel").transform;
        CanvasGroup character = Build.Group("Character", panel, 0);
        CanvasGroup dialogue = Build.Group("Dialogue", panel, 0);
        Button next = Build.Button("Next", panel);
        // Next starts out not interactable, so a host tap on it prints "ignored" until other code
        // enables it.
        next.interactable = false;
        panel.gameObject.AddComponent<DialoguePanelManager>().repo = new DialoguePanelManager.Repo
        {
            characterCanvasGroup = character,
            characterImage = character.gameObject.AddComponent<Image>(),
            dialogueCanvasGroup = dialogue,
            dialogueText = dialogue.gameObject.AddComponent<Text>(),
            nextButton = next
        };

        // With a null parent the fields form a root of their own, outside the dialogue panel.
        CanvasGroup fields = Build.Group("Fields", null, 0);
        NameInputFieldsManager fieldsManager = fields.gameObject.AddComponent<NameInputFieldsManager>();
        fieldsManager.nameInputField = Field("Name", fields, InputFieldCustomValidation.ValidationType.LettersOnly);
        fieldsManager.birthDateText = Field("Year", fields, InputFieldCustomValidation.ValidationType.DigitsOnly);
    }

    /// <summary>
    /// An input field with its validation, and the child Text that shows what it holds (Unity's text component).
    /// </summary>
    static InputField Field(string _name, Component _parent, InputFieldCustomValidation.ValidationType _validation)
    {
        InputField field = Build.Ui(_name, _parent).AddComponent<InputField>();
        Text shown = Build.Text(_name + "Text", field);
        // Look lists only Text and Image components, so this copy into the child Text is what
        // makes typed input show up there.
        field.onValueChanged.AddListener(_text => shown.text = field.text);
        field.gameObject.AddComponent<InputFieldCustomValidation>().validation = _validation;
        return field;
    }
}
