/*
 * Tests the event hub through real managers built in code, with ScoreScene making a score manager
 * and its text. One test shows that a topic registered by a scene's manager is gone once another
 * scene loads: the call returns the default 0 and logs an error, while the permanent-data topic
 * still answers. The other shows that enum topics from different enums with the same numeric
 * value, and a string equal to an enum member's name, are separate topics.
 */
using Package.EventManager;
using UnityEngine;
using Xunit;

/// <summary>
/// The hub's rules, through the game's managers.
/// </summary>
public class ServerPatternTests : GameTest
{
    static ScoreManager ScoreScene()
    {
        ScoreManager score = new GameObject("Score").AddComponent<ScoreManager>();
        score.scoreText = Build.Text("ScoreText", score);
        return score;
    }

    [Fact]
    public void ASceneTopicIsGoneAfterASceneLoadAndAPersistentOneStays()
    {
        Player.Start();
        Load("ScoreScene", () => ScoreScene());
        // A missing topic would also yield default(int), 0, so only the error line tells the two
        // calls apart.
        Assert.Equal(0, ServerPattern.Invoke<int>(ScoreTopics.GetScore));
        Assert.Empty(Errors);

        Load("Empty", () => { });

        Assert.Equal(0, ServerPattern.Invoke<int>(ScoreTopics.GetScore));
        Assert.Contains("[error] Topic GetScore does not exist", Errors);
        Assert.NotNull(ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData));
    }

    [Fact]
    public void EnumTopicsWithTheSameNumberAndStringTopicsStayApart()
    {
        ScoreManager score = null;
        AnswerManager answer = null;
        DardManager dard = null;
        Load("Topics", () =>
        {
            score = ScoreScene();
            dard = new GameObject("Dard").AddComponent<DardManager>();
            dard.repo = new DardManager.Repo { myImage = Build.Image("Dard", dard), myCanvasGroup = Build.Group("DardGroup", dard) };
            dard.repo.myRect = dard.repo.myImage.GetComponent<RectTransform>();
            QuizButtonsSprite sprites = new GameObject("Sprites").AddComponent<QuizButtonsSprite>();
            sprites.repo = new QuizButtonsSprite.Repo { greenSprite = Build.Sprite("Green"), redSprite = Build.Sprite("Red"), yellowSprite = Build.Sprite("Yellow") };
            answer = new GameObject("Answer").AddComponent<AnswerManager>();
            answer.repo = new AnswerManager.Repo { myImage = Build.Image("AnswerImage", answer) };
        });

        // ScoreTopics.Increase and DardTopics.Increase are both 0: each reaches its own manager.
        ServerPattern.Invoke(ScoreTopics.Increase, 10);
        // This one string topic reaches both the dart, which takes the color, and the answer
        // manager, which picks the green sprite.
        ServerPattern.Invoke<Color>("ChangeColor_0", Color.green);
        // A string with an enum member's name is another topic.
        ServerPattern.Invoke("Increase", 5);

        // Only the 10 counts: the string "Increase" found no topic and logged the single error.
        Assert.Equal(10, score.Score);
        Assert.Equal("10", score.scoreText.text);
        Assert.Equal(Color.green, dard.repo.myImage.color);
        Assert.Equal("Green", answer.repo.myImage.sprite.name);
        Assert.Equal(new[] { "[error] Topic Increase does not exist" }, Errors);
    }
}
