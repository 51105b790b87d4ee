/*
 * Advances the intro dialogue one sequence at a time when the IncreaseActivePanel topic fires,
 * hiding the name fields at each step and showing them for sequences flagged as input panels.
 * After the last sequence it marks the intro completed, sets the player name from game services
 * when they are initialized or to empty otherwise, disables the dialogue button and loads the game
 * menu. Start waits, then shows the first sequence unless the list is empty.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Package.EventManager.Implementation.ServerPattern;
using Package.EventManager;
using Package.CustomLibrary;
using UnityEngine;

//Used in TutorialIntroScene to show the intro dialogue panels and set the player name.
public class TutorialIntroManager : BaseMonoBehaviour
{
    public DialogueScriptableObject scriptable;

    /// <summary>
    /// Begins at -1 so the first call from Start shows sequence 0.
    /// </summary>
    int activePanel = -1;

    protected override void AddEvents()
    {
        base.AddEvents();

        ServerPattern.AddEvent(TutorialIntroTopics.IncreaseActivePanel, TopicType.Event);

    }
    protected override void AddListeners()
    {
        base.AddListeners();

        ServerPattern.AddListener(TutorialIntroTopics.IncreaseActivePanel, IncreaseActivePanel);

    }

    private void IncreaseActivePanel()
    {
        ServerPattern.Invoke(NameInputFieldsTopics.HideFields);

        activePanel++;
        // With 3 sequences, the calls reaching indexes 0, 1 and 2 display panels, and the fourth
        // call finishes the intro.
        if (activePanel >= scriptable.sequences.Length)
        {
            ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).IntroIsCompleted = true;
            if (EasyMobile.GameServices.IsInitialized())
                ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).PlayerName = EasyMobile.GameServices.LocalUser.userName;
            else
            {
                ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).PlayerName = string.Empty;
                Debug.Log("Game services is not initialized, player name is string.Empty\n");
            }

            ServerPattern.Invoke(DialoguePanelTopics.DisableButton);

            UtilitiesGen.CallMethod(0.2f, () => UtilitiesGen.LoadScene(SceneName.GameMenu, 0.3f));
    
        }
        else
        {
            ServerPattern.Invoke(DialoguePanelTopics.ShowNewPanel,
            scriptable.sequences[activePanel].dialogue,
            scriptable.sequences[activePanel].sprite);

            if (scriptable.sequences[activePanel].inputFieldPanel)
                ServerPattern.Invoke(NameInputFieldsTopics.ShowFields);
        }
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        if (scriptable.sequences.Length.Equals(0))
        {
            Debug.LogError(GetType().Name + " scriptable is empty, please fix it\n");
            yield break;
        }
        IncreaseActivePanel();

    }
}
