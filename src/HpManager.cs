/*
 * Tracks the player's hit points through two event topics and mirrors them on a row of cross
 * images. Each Decrease turns one cross red, working from the last toward the first, and reaching
 * zero opens the game-over panel. ResetHp sets the count back to three and greys every cross.
 */
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;

public class HpManager : BaseMonoBehaviour {
    #region CORE
    [NotEditableOnInspector]
    [SerializeField] private int hp = 3;
    public Repo repo;


    #region EVENTS
    protected override void AddEvents() {
        base.AddEvents();
        Package.EventManager.ServerPattern.AddEvent(HpTopics.Decrease, TopicType.Event);
        Package.EventManager.ServerPattern.AddEvent(HpTopics.ResetHp, TopicType.Event);
    }

    protected override void AddListeners() {
        base.AddListeners();
        Package.EventManager.ServerPattern.AddListener(HpTopics.Decrease, DecreaseHp);
        Package.EventManager.ServerPattern.AddListener(HpTopics.ResetHp, ResetHp);
    }
    #endregion
    #endregion


    #region CUSTOM METHODS
    void DecreaseHp() {
        // At zero, further hits are ignored, which keeps the index from going negative and the
        // game-over topic from firing twice.
        if (hp.Equals(0)) return;

        // Pre-decrement maps HP to the index: HP 3 marks crosses[2], then crosses[1], then
        // crosses[0].
        repo.crosses[--hp].sprite = repo.redCross;

        if (hp.Equals(0)) {
            Package.EventManager.ServerPattern.Invoke(GameOverTopics.OpenPanel);
            Debug.Log("Game Over\n");
        }
    }

    void ResetHp() {
        hp = 3;
        // Greys every image in the array, even beyond the first three.
        for (int i = 0; i < repo.crosses.Length; i++) {
            repo.crosses[i].sprite = repo.greyCross;
        }
    }
    #endregion


    #region CUSTOM CLASSES
    [System.Serializable]
    public class Repo {
        public Sprite redCross;
        public Sprite greyCross;
        public Image[] crosses;
    }
    #endregion
}
