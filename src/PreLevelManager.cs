/*
 * Steps through the current level's pre-level panels, then loads the game scene. Setting Counter
 * calls Execute, which starts ChangePanelCO for that panel or, once Counter reaches the panel
 * count, loads the game scene; the next button increments Counter. Start fills the particle
 * fields, waits, then sets Counter to 0. ChangePanelCO fades out what is visible, shows a dialogue
 * or particle panel, and re-enables the button when its animations finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;
using Package.CustomLibrary;

//Used in PreLevel scene to switch from one panel to another
//also, it permits to swicth from this scene to game scene.
public class PreLevelManager : BaseMonoBehaviour
{
    [System.Serializable]
    public class DialoguePreLevel
    {
        public CanvasGroup characterCanvasGroup, dialogueCanvasGroup;
        public Text dialogueText;
        public Image characterImage;
    }
    [System.Serializable]
    public class ParticleInfoPreLevel
    {
        public CanvasGroup canvasGroup;
        public ParticleDatabase database;
        public Text name, description;
        public Image image;
    }
    [System.Serializable]
    public class Repo
    {
        public PreLevelsDatabase database;
        public Button nextButton;
        public CanvasGroup nextCanvasGroup;
        public DialoguePreLevel dialogues;
        public ParticleInfoPreLevel particles;
    }

    public Repo repo;

    /// <summary>
    /// Starts at -1 so that assigning 0 in Start is the first change and shows the first panel.
    /// </summary>
    private int counter = -1;
    public int Counter
    {
        get { return counter; }
        set { counter = value; Execute(); }
    }


    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo.nextButton.onClick.AddListener(() => { Counter++; });
        // Not taken before Start shows the first panel, whose transition enables it.
        repo.nextButton.interactable = false;
    }


    private IEnumerator Start()
    {
        //Regulate the dialogue before switching scene.

        SetCurrentLevelParticleInformation();
        yield return new WaitForSeconds(0.5f);
        Counter = 0;
    }

    //Call in the dialogue, it's used to set texts and sprites. 
    private void SetCurrentLevelParticleInformation()
    {    
        // The current level indexes the particle database directly here, so level 3 reads
        // particles[3].
        repo.particles.name.text = repo.particles.database.particles[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].particleName;
        repo.particles.image.sprite = repo.particles.database.particles[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].particleSprite;
        repo.particles.description.text = repo.particles.database.particles[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].particleDescription;
    }

    /// <summary>
    /// With 4 panels for the current level, Counter values 0 to 3 animate a panel and Counter 4
    /// loads the game scene, passing the next button to LoadScene.
    /// </summary>
    public void Execute()
    {
        //this.execute() is called when the counter changes.
        //if panel is equals to database.levels[currentLevel].panels.Lenght then switch to game scene
        if (Counter >= repo.database.levels[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels.Length)
            UtilitiesGen.LoadScene(SceneName.Game, 0.3f, repo.nextButton);
        else
        //else call the coroutine ChangePanelCO()
            StartCoroutine(ChangePanelCO());
    }

    //this method changes the panel information.
    IEnumerator ChangePanelCO()
    {
        // Kept disabled for the whole transition so a press cannot start a second ChangePanelCO
        // mid-animation.
        repo.nextButton.interactable = false;

        PreLevelsDatabase.PreLevelClass panel = repo.database.levels[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels[Counter];
        CharacterId character = panel.character;
        // Max's front sprite comes from its own topic; any other character asks the doctors topic
        // for its sprite.
        Sprite sprite = character == CharacterId.Max ? ServerPattern.Invoke<Sprite>(MaxTopics.GetFrontSprite) : ServerPattern.Invoke<Sprite, CharacterId>(DoctorsTopics.GetSprite, character);

        // Fading out is skipped when both the character and particle groups are at or below 0.2
        // alpha.
        if (repo.dialogues.characterCanvasGroup.alpha > 0.2f || repo.particles.canvasGroup.alpha > 0.2f)
        {
            Coroutine characterCanvasGroupCoroutine = null;
            // The character fades out only if the portrait will change or the new panel is an
            // information panel; otherwise it stays up between dialogue lines.
            if (sprite != repo.dialogues.characterImage.sprite || panel.panelType == AbstractPanelType.InformationPanel)
                characterCanvasGroupCoroutine = repo.dialogues.characterCanvasGroup.ObjectDeactivation(0, 0.2f);

            // Waits on all three fades together; characterCanvasGroupCoroutine is null when the
            // portrait was left visible.
            yield return UtilitiesGen.WaitAllCoroutines(
                characterCanvasGroupCoroutine,
                repo.particles.canvasGroup.ObjectDeactivation(0, 0.2f),
                repo.dialogues.dialogueCanvasGroup.ObjectDeactivation(0, 0.2f));
            // Text is cleared so the typewriter effect starts from an empty box.
            repo.dialogues.dialogueText.text = string.Empty;      
            yield return new WaitForSeconds(0.1f);
        }


        

        switch (panel.panelType)
        {
            case AbstractPanelType.DialoguePanel:

                Coroutine characterCanvasGroupCoroutine = null;

                // The portrait fades in when its sprite name differs, or when the previous panel
                // was an information panel, which had faded it out; Counter 0 has no previous
                // panel to check.
                if(repo.dialogues.characterImage.sprite.name != sprite.name ||
                    (Counter != 0 && repo.database.levels[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels[Counter - 1].panelType == AbstractPanelType.InformationPanel) )
                    characterCanvasGroupCoroutine = repo.dialogues.characterCanvasGroup.Activate(0.2f);
    

                repo.dialogues.characterImage.sprite = sprite;

                Coroutine dialogueCanvasGroupCoroutine = repo.dialogues.dialogueCanvasGroup.Activate(0.2f);

                // $NAME in the dialogue is replaced by the saved player name before it is typed
                // out.
                Coroutine textCoroutine = repo.dialogues.dialogueText.WriteTextInTypewriterStyle(
                    panel.dialogueContent.Replace("$NAME", ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).PlayerName),
                    0.008f);

                yield return UtilitiesGen.WaitAllCoroutines(characterCanvasGroupCoroutine, dialogueCanvasGroupCoroutine, textCoroutine);

            break;
            default:

                // Information panels read the particle at twice the current level, so level 2
                // shows particles[4].
                int particleIndex = ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel * 2;
                repo.particles.name.text = repo.particles.database.particles[particleIndex].particleName;
                repo.particles.image.sprite = repo.particles.database.particles[particleIndex].particleSprite;
                repo.particles.description.text = repo.particles.database.particles[particleIndex].particleDescription;
                yield return repo.particles.canvasGroup.Activate(0.2f);

            break;
        }


        repo.nextButton.interactable = true;
    }
}
