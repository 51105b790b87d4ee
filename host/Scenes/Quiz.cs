using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 5: the doctor's dialogue, the quiz panel (question, four answers, timer bar), and the final panel
    /// with its share button under a white flash.
    /// </summary>
    public static void Quiz()
    {
        Transform canvas = Build.Ui("QuizCanvas").transform;

        CanvasGroup quizPanel = Build.Group("QuizPanel", canvas);
        Image timerBar = Build.Image("TimerBar", quizPanel, "TimerBar");
        QuizCountdownManager countdown = timerBar.gameObject.AddComponent<QuizCountdownManager>();
        countdown.seconds = 20;
        countdown.barImage = timerBar;
        countdown.mySource = timerBar.gameObject.AddComponent<AudioSource>();
        countdown.mySource.clip = Build.Clip(nameof(AudioClipName.Time));

        CanvasGroup questionGroup = Build.Group("QuestionGroup", quizPanel);
        questionGroup.gameObject.AddComponent<QuizQuestionManager>().repo = new QuizQuestionManager.Repo
        {
            myText = Build.Text("Question", questionGroup),
            myCanvasGroup = questionGroup
        };
        for (int i = 0; i < 4; i++)
        {
            CanvasGroup answerGroup = Build.Group("Answer" + i, quizPanel);
            Image image = answerGroup.gameObject.AddComponent<Image>();
            image.sprite = Build.Sprite("AnswerDefault");
            Button button = answerGroup.gameObject.AddComponent<Button>();
            button.image = image;
            AnswerManager answer = answerGroup.gameObject.AddComponent<AnswerManager>();
            answer.answerIndex = i;
            answer.repo = new AnswerManager.Repo
            {
                myButton = button,
                myText = Build.Text("Answer" + i + "Text", answerGroup),
                myImage = image,
                myCanvasGroup = answerGroup
            };
        }
        quizPanel.gameObject.AddComponent<QuizManager>().repo = new QuizManager.Repo
        {
            myCanvasGroup = quizPanel,
            databases = System.Array.ConvertAll(new[] { "Nose", "Mouth", "Throat", "Lungs", "Brain" },
                _level => Build.Data<QuizDatabase>("QuizDatabase_" + _level))
        };
        new GameObject("QuizButtonsSprite").AddComponent<QuizButtonsSprite>().repo = new QuizButtonsSprite.Repo
        {
            redSprite = Build.Sprite("AnswerRed"),
            yellowSprite = Build.Sprite("AnswerYellow"),
            greenSprite = Build.Sprite("AnswerGreen"),
            defaultSprite = Build.Sprite("AnswerDefault")
        };

        CanvasGroup dialogue = Build.Group("Dialogue", canvas);
        CanvasGroup dialogueTextGroup = Build.Group("DialogueBox", dialogue);
        dialogue.gameObject.AddComponent<QuizDialogue>()
            .Set("myButton", Build.Button("DialogueNext", dialogue))
            .Set("myCanvasGroup", dialogue)
            .Set("textCanvasGroup", dialogueTextGroup)
            .Set("myText", Build.Text("DialogueText", dialogueTextGroup))
            .Set("database", Build.Data<CorrectAnswersSylabexDatabase>("SylabexDatabase"));

        CanvasGroup finalPanel = Build.Group("FinalPanel", canvas);
        CanvasGroup flash = Build.Group("Flash", canvas, 0);
        Build.Image("White", flash);
        finalPanel.gameObject.AddComponent<ScreenshotQuizManager>().repo = new ScreenshotQuizManager.Repo
        {
            content = Build.Text("FinalText", finalPanel, "Complimenti $NAME!\nHai aiutato Max in tutti i livelli.\nPunteggio totale: "),
            nextBtn = Build.Button("Next", finalPanel),
            myCanvasGroup = finalPanel,
            whiteImage = flash
        };
        CanvasGroup shareGroup = Build.Group("ShareGroup", finalPanel);
        finalPanel.gameObject.AddComponent<ShareManager>().repo = new ShareManager.Repo
        {
            myCanvasGroup = shareGroup,
            myButton = Build.Button("Share", shareGroup)
        };
    }
}
