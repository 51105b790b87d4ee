/*
 * Controls one level entry on a map. Initialization decides from stored progress whether the level
 * is unlocked, enables its buttons and, for the latest unlocked level, pulses the name text's
 * alpha. A locked level hides its name and stops its buttons from taking raycasts. Clicking an
 * unlocked button stops the pulse, stores the level in temporary data and loads the pre-level
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Package.CustomLibrary;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Package.EventManager.Implementation.ServerPattern;

public class LevelInstanceManager : BaseMonoBehaviour
{
    [SerializeField] MapLevelName level;
    [SerializeField] bool unlocked = false;

    [SerializeField] Repo repo;
    [System.Serializable]
    public class Repo
    {
        public Button[] myButtons;
        public Image myImage;
        public Text nametext;
    }

    Coroutine myCoroutine = null;

    protected override void Initialization()
    {
        base.Initialization();

        if(repo.myButtons.Length == 0 || repo.myImage == null)
        {
            Debug.LogError($"{this.GetType().Name} has an empty reference\n");
            return;
        }

        for (int i = 0; i < repo.myButtons.Length; i++)
        {
            // Copied into a local so each lambda keeps its own button; capturing i instead would
            // make every listener read the loop's final value.
            Button myButton = repo.myButtons[i];
            repo.myButtons[i].onClick.AddListener(() =>
            {
                // Read at click time, so the flag set further down already applies.
                if (!unlocked)
                    return;

                StopPingPong();

                //place the chosen level
                EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel = (int)level;
                UtilitiesGen.LoadScene(SceneName.PreLevel, 0.3f, myButton);
            });
        }

        //lvl unlocked
        if ((int)level <= EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked)
        {
            unlocked = true;

            //make them interactables
            for (int i = 0; i < repo.myButtons.Length; i++)
            {
                repo.myButtons[i].interactable = true;
            }

            MapLevelName[] allScenesNames = UtilitiesGen.GetEnumValues<MapLevelName>();
            // The second-to-last enum value. When it is also the latest unlocked level, the pulse
            // starts only while LastLevelClicked is still false; the flag is set then, and later
            // runs return early.
            MapLevelName lastSceneName = allScenesNames[allScenesNames.Length - 2];
            //Last scene unlocked
            if ((int)level == EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked)
            {
                if (level.Equals(lastSceneName))
                {
                    //has I already clicked this level?
                    if (EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelClicked)
                        return;

                    EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelClicked = true;
                }

                StartPingPong();
            }
        }
        else
        {
            repo.nametext.color = Color.clear;

            for (int i = 0; i < repo.myButtons.Length; i++)
            {
                repo.myButtons[i].image.raycastTarget = false;
            }
        }
    }

    private void Start()
    {
        // Uses the unlocked flag as it stands, which is true only if set in the inspector or by
        // Initialization before Start runs.
        repo.myImage.sprite = unlocked ? EventManager.ServerPattern.Invoke<Sprite>(LevelStatusSpriteTopics.GetUnlockedSprite) : EventManager.ServerPattern.Invoke<Sprite>(LevelStatusSpriteTopics.GetLockedSprite);
    }

    // ping-pong alpha for the name text
    void StartPingPong()
    {
        // The guard keeps a single pulse coroutine; StopPingPong clears the handle so the pulse
        // can be started again.
        if (myCoroutine != null) return;
        myCoroutine = StartCoroutine(PingPongAlphaTextCO());
    }

    void StopPingPong()
    {
        if (myCoroutine == null) return;
        StopCoroutine(myCoroutine);
        myCoroutine = null;
    }

    IEnumerator PingPongAlphaTextCO()
    {
        Color newColor = repo.nametext.color;
        while(true)
        {
            // Alpha runs from 0 to 0.8 and back every 1.6 seconds from global time; for example,
            // Time.time 1.0 gives 0.6. The loop has no exit of its own and ends only when the
            // coroutine is stopped.
            newColor.a = Mathf.PingPong(Time.time, 0.8f);

            repo.nametext.color = newColor;

            yield return null;
        }
    }
}
