using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;

//Used in each button in quiz scene
public class AnswerManager : BaseMonoBehaviour
{
    /////////////////////////////Repo/////////////////////

    [System.Serializable]
    public class Repo
    {
        public Button myButton;
        public Text myText;
        public Image myImage;
        public CanvasGroup myCanvasGroup;
    }

    public Repo repo;

    ///////////////////////////////////////////////////////
    /////////// Instance Num/////////////////////////
    //Used to say to the event manager that
    //this instance is one of the four instances of this class.
    public int answerIndex;
    ///////////////////////////////////////////////////

    protected override void AddEvents()
    {
        // Topics are built per instance from answerIndex, so each button listens only to its own
        // change, colour, reset and interaction events.
        base.AddEvents();

        //Those are events, in this case when you catch them, you change the text with the new answer content.
        ServerPattern.AddEvent(UtilitiesGen.BuildString(AnswerTopics.ChangeAnswer_, answerIndex), TopicType.Event);
        //Those events are used to change color and information of the button to show is you are right or wrong.
        ServerPattern.AddEvent<Color>(UtilitiesGen.BuildString(AnswerTopics.ChangeColor_, answerIndex), TopicType.Event);
        ServerPattern.AddEvent(UtilitiesGen.BuildString(AnswerTopics.ResetImage_, answerIndex), TopicType.Event);
        ServerPattern.AddEvent<bool>(UtilitiesGen.BuildString(AnswerTopics.ManageInteraction_, answerIndex), TopicType.Event);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        ServerPattern.AddListener(UtilitiesGen.BuildString(AnswerTopics.ChangeAnswer_, answerIndex), () => { StartCoroutine(ChangeAnswersCO()); });
        ServerPattern.AddListener<Color>(UtilitiesGen.BuildString(AnswerTopics.ChangeColor_, answerIndex), (Color _color) =>
        {
            // The colour must be a key in the sprite dictionary of QuizButtonsSprite (red, green
            // or yellow) or the lookup throws.
            repo.myImage.sprite = ServerPattern.Invoke<Sprite, Color>(QuizButtonsSpriteTopics.GetSprite, _color);
            
        });
        ServerPattern.AddListener(UtilitiesGen.BuildString(AnswerTopics.ResetImage_, answerIndex), () =>
        {
            repo.myImage.sprite = ServerPattern.Invoke<Sprite>(QuizButtonsSpriteTopics.GetDefaultSprite);
        });
        ServerPattern.AddListener<bool>(UtilitiesGen.BuildString(AnswerTopics.ManageInteraction_, answerIndex), (bool _value) => 
        {
            repo.myButton.interactable = _value;
        });
    }

    private void Start()
    {
        //This is the action that have to call when pressing on the button:
        //it asks the quiz manager to elaborate the answer with this index.
        repo.myButton.onClick.AddListener(() =>
        {
            ServerPattern.Invoke(QuizTopics.ElaborateAnswer, answerIndex);
        });

        // The initial text is read once here; later answers arrive through ChangeAnswersCO.
        repo.myText.text = ServerPattern.Invoke<string, int>(QuizTopics.GetAnswer, answerIndex);
    }

    //This is the main method for changing text with the new one and fading
    //the button out and in again.
    IEnumerator ChangeAnswersCO()
    {
        // Interaction is blocked for the whole fade out, text swap and fade in, plus 0.2 seconds
        // more, so no answer is sent for text that is changing.
        repo.myButton.interactable = false;
      
        // The text is swapped only after the button is fully faded out, so the change is not seen.
        yield return repo.myCanvasGroup.ObjectDeactivation(0, 0.3f);
        repo.myText.text = ServerPattern.Invoke<string, int>(QuizTopics.GetAnswer, answerIndex);

        yield return repo.myCanvasGroup.Activate(0.3f);
        yield return new WaitForSeconds(0.2f);
        repo.myButton.interactable = true;
    }
}
