/*
 * On main menu start, waits briefly, triggers the scene fade-out, then makes sure the saved survey
 * flags exist before initializing mobile game services.
 */
using Package.CustomLibrary;
using Package.EventManager;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Package.EventManager.Implementation.ServerPattern;
using EasyMobile;

//Used in MainMenuScene
public class MainMenuManager : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        ServerPattern.Invoke(SwitchSceneFadeTopics.FadeOut);
        yield return new WaitForSeconds(0.4f);
        bool[] array = ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).SurveysCompleted;
        // Missing or empty survey flags are replaced by three false entries and saved, so later
        // code always finds an array.
        if (array == null || array.Length == 0)
        {
            ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).SurveysCompleted = new bool[] { false, false, false };
            ServerPattern.Invoke(PlayerDataTopics.SaveData);
        }

        EasyMobile.GameServices.Init();
    }
}
