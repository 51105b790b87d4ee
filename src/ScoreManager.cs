/*
 * Holds the score, refreshes its label through the property setter, and exposes increase, decrease
 * and read topics; every change also raises the matching Dard topic.
 */
using UnityEngine;
using Package;
using UnityEngine.UI;

public class ScoreManager : BaseMonoBehaviour
{
    #region Fields
    public Text scoreText;

    private int score;
    /// <summary>
    /// Going through the setter keeps the label in step with the value; assigning the field
    /// directly would leave the text stale.
    /// </summary>
    public int Score
    {
        get { return score; }
        set { score = value; RefreshScoreText(); }
    }
    #endregion

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.ServerPattern.AddEvent<int>(ScoreTopics.Increase, TopicType.Event);
        EventManager.ServerPattern.AddEvent<int> (ScoreTopics.Decrease, TopicType.Event);
        EventManager.ServerPattern.AddEvent<int> (ScoreTopics.GetScore, TopicType.Function);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.ServerPattern.AddListener<int>(ScoreTopics.Increase, IncreaseScore);
        EventManager.ServerPattern.AddListener<int>(ScoreTopics.Decrease, DecreaseScore);
        EventManager.ServerPattern.AddListener<int>(ScoreTopics.GetScore, delegate { return score; });
    }

    private void IncreaseScore(int _value)
    {
        Score += _value;

        EventManager.ServerPattern.Invoke(DardTopics.Increase);
    }
    private void DecreaseScore(int _value)
    {
        // There is no floor, so the score can go negative: 3 minus 5 shows -2.
        Score -= _value;

        EventManager.ServerPattern.Invoke(DardTopics.Decrease);
    }

    private void RefreshScoreText()
    {
        scoreText.text = score.ToString();
    }
}
