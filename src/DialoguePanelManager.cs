/*
 * Drives a dialogue panel. It registers event-bus topics so other code can show a line of dialogue
 * with a character sprite, read the fade duration, swap or restore the next button's behaviour,
 * and disable that button. Showing a line runs a coroutine that fades the old content out, swaps
 * the sprite, fades back in and types the text, with the next button disabled until typing ends.
 * The next button's click raises the topic that advances the active panel, either unconditionally
 * or only once two input fields hold text of set lengths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;

public class DialoguePanelManager : BaseMonoBehaviour
{
    public Repo repo;

    [System.Serializable]
    public class Repo
    {
        public CanvasGroup characterCanvasGroup;
        public CanvasGroup dialogueCanvasGroup;
        public Text dialogueText;
        public Image characterImage;
        public Button nextButton;
    }
    /// <summary>
    /// Seconds used for every fade in this class; other code reads it through the fade-time topic.
    /// </summary>
    public float fadeTime = 0.3f;

    #region Zone Of Behaviours
    protected override void PreInitialization()
    {
        base.PreInitialization();

        // When a checked reference is missing, the button listener is never attached; nextButton
        // itself is not part of this check.
        if (repo.characterCanvasGroup == null || repo.dialogueText == null || repo.dialogueCanvasGroup == null || repo.characterImage == null)
        {
            Debug.LogError($"{this.GetType().Name} has empty public references, please fix it\n");
            return;
        }

        InitializeButtonListener();
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent<string, Sprite>(DialoguePanelTopics.ShowNewPanel);
        EventManager.ServerPattern.AddEvent<float>(DialoguePanelTopics.GetFadeTime);

        EventManager.ServerPattern.AddEvent(DialoguePanelTopics.ResetButtonListener);

        EventManager.ServerPattern.AddEvent<InputField[]>(DialoguePanelTopics.AddInputFielsdValidationAsCondition);

        EventManager.ServerPattern.AddEvent(DialoguePanelTopics.DisableButton);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.ServerPattern.AddListener(DialoguePanelTopics.ShowNewPanel, new CustomDelegate<string, Sprite>(ShowNewPanel));
        EventManager.ServerPattern.AddListener(DialoguePanelTopics.GetFadeTime, new CustomFunction<float>(
            () =>
            {
                return this.fadeTime;
            })
            );

        EventManager.ServerPattern.AddListener(DialoguePanelTopics.ResetButtonListener, new CustomDelegate(InitializeButtonListener));

        EventManager.ServerPattern.AddListener(DialoguePanelTopics.AddInputFielsdValidationAsCondition, new CustomDelegate<InputField[]>(
            AddConditionToButton));

        EventManager.ServerPattern.AddListener(DialoguePanelTopics.DisableButton, new CustomDelegate(
            () =>
            {
                repo.nextButton.interactable = false;
            }));
    }

    void AddConditionToButton(InputField[] _fields)
    {
        // Clearing first removes the default listener, so only this conditional one stays. The
        // click needs at least two fields: with "abc" and "1234" it advances, but with "abcd" in
        // the first field it does nothing.
        repo.nextButton.onClick.RemoveAllListeners();
        repo.nextButton.onClick.AddListener(
            () =>
            {
                if (_fields[0].text.Length == 3 && _fields[1].text.Length == 4)
                    EventManager.ServerPattern.Invoke(TutorialIntroTopics.IncreaseActivePanel);
            });
    }
    #endregion

    void InitializeButtonListener()
    {
        repo.nextButton.onClick.RemoveAllListeners();
        repo.nextButton.onClick.AddListener(() =>
        {
            EventManager.ServerPattern.Invoke(TutorialIntroTopics.IncreaseActivePanel);
        });
    }

    void ShowNewPanel(string _dialogue, Sprite _sprite)
    {
        StartCoroutine(ShowNewPanelCO(_dialogue, _sprite));
    }

    IEnumerator ShowNewPanelCO(string _dialogue, Sprite _sprite)
    {
        repo.nextButton.interactable = false;

        // Alpha above 0.2 counts as a panel already showing; at 0.2 or below, the fade-out and
        // clearing are skipped and the new content fades straight in.
        if (repo.characterCanvasGroup.alpha > 0.2f)
        {   //only fade out the character if the sprite changes
            // The character fade is started without being waited on; only the dialogue fade below
            // is yielded.
            if(!repo.characterImage.sprite.name.Equals(_sprite.name))
                UtilitiesUI.ObjectDeactivation(repo.characterCanvasGroup, 0, fadeTime);
                
            yield return UtilitiesUI.ObjectDeactivation(repo.dialogueCanvasGroup, 0, fadeTime);

            repo.dialogueText.text = string.Empty;

            yield return new WaitForSeconds(0.1f);
        }

        repo.characterImage.sprite = _sprite;
        
        UtilitiesUI.Activate(repo.dialogueCanvasGroup, fadeTime);
        UtilitiesUI.Activate(repo.characterCanvasGroup, fadeTime);

        // $NAME in the line is replaced with the stored player name before typing, and the button
        // is re-enabled only after this yield returns.
        yield return UtilitiesUI.WriteTextInTypewriterStyle(repo.dialogueText, _dialogue.Replace("$NAME", EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).PlayerName));

        repo.nextButton.interactable = true;
    }
}
