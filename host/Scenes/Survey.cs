using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 6: the invitation to the level's survey with Yes and No, and the thanks panel with Next.
    /// </summary>
    public static void Survey()
    {
        Transform canvas = Build.Ui("SurveyCanvas").transform;
        CanvasGroup invitation = Build.Group("Invitation", canvas);
        Text invitationText = Build.Text("InvitationText", invitation);
        CanvasGroup choice = Build.Group("Choice", invitation);
        CanvasGroup thanks = Build.Group("Thanks", canvas, 0);
        SurveyManager survey = canvas.gameObject.AddComponent<SurveyManager>();
        survey.URL = new[]
        {
            "https://example.org/sondaggio/livello-2",
            "https://example.org/sondaggio/livello-3",
            "https://example.org/sondaggio/livello-4"
        };
        survey.repo = new SurveyManager.Repo
        {
            firstText = invitationText,
            yesBtn = Build.Button("Yes", choice),
            noBtn = Build.Button("No", choice),
            firstCanvasGroup = invitation,
            buttonsCanvasGroup = choice,
            secondText = Build.Text("ThanksText", thanks),
            secondCanvasGroup = thanks,
            nextBtn = Build.Button("Next", thanks)
        };
    }
}
