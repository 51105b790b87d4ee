using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 3: the level's briefing, dialogue panels beside their speaker and the bad particle's information.
    /// </summary>
    public static void PreLevel()
    {
        Transform briefing = Build.Ui("Briefing").transform;
        CanvasGroup character = Build.Group("Character", briefing, 0);
        CanvasGroup dialogue = Build.Group("Dialogue", briefing, 0);
        CanvasGroup particle = Build.Group("Particle", briefing, 0);
        Image characterImage = character.gameObject.AddComponent<Image>();
        // The placeholder the Inspector's image holds before the first speaker.
        characterImage.sprite = Build.Sprite("Character");
        Button next = Build.Button("Next", briefing);
        briefing.gameObject.AddComponent<PreLevelManager>().repo = new PreLevelManager.Repo
        {
            database = Build.Data<PreLevelsDatabase>("PreLevelsDatabase"),
            nextButton = next,
            dialogues = new PreLevelManager.DialoguePreLevel
            {
                characterCanvasGroup = character,
                characterImage = characterImage,
                dialogueCanvasGroup = dialogue,
                dialogueText = dialogue.gameObject.AddComponent<Text>()
            },
            particles = new PreLevelManager.ParticleInfoPreLevel
            {
                canvasGroup = particle,
                database = Build.Data<ParticleDatabase>("ParticleDatabase"),
                name = Build.Text("ParticleName", particle),
                image = Build.Image("ParticleImage", particle),
                description = Build.Text("ParticleDescription", particle)
            }
        };
    }
}
