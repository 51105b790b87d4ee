/*
 * Places a damage line at a height set by a 0–100 percentage and adjusted for the screen's aspect
 * ratio, then penalizes the player when a "BadParticle" crosses it. Initialization moves the 2D
 * collider offset and the matching RectTransform together, so the visible line and its trigger
 * stay aligned. OnTriggerEnter2D publishes score, HP, counter and sound events on the event bus
 * instead of touching those systems directly.
 */
using UnityEngine;
using Package.EventManager.Implementation.ServerPattern;

[RequireComponent(typeof(EdgeCollider2D))]
public class DamageLineManager : BaseMonoBehaviour {
    [Range(0, 100)]
    [SerializeField] private int topPercentage;
    public Repo repo;


    #region INITIALIZATION/FINALIZATION
    protected override void Initialization() {
        base.Initialization();

        // Without either reference nothing can be placed, so initialization stops after logging.
        if (repo.lineCollider == null || repo.lineRect == null) {
            Debug.LogError(GetType().Name + " has an empty public reference\n");
            return;
        }

        float ratio = (float)Screen.height / Screen.width;
        float startRatio = 1.7f; //Il numero a cui far corrispondere valore 0
        // Mathf.Lerp clamps t to [0,1], so this value only matters near 0–1: ratio 1.7 gives 0,
        // ratio 2.0 gives about 0.645, and any ratio below 1.7 gives a negative value that clamps
        // to 0.
        float lerpValue = (ratio - startRatio) * 100 / 46.499992f;
        // Ratios from 1.3 to 1.4 inclusive take a fixed 850; otherwise, for example, ratio 2.0
        // gives Lerp(960, 1060, 0.645) ≈ 1024.5.
        float neededY_Position = ratio.IsBetween(1.3f, 1.4f) ? 850 : Mathf.Abs(Mathf.Lerp(960, 1060, lerpValue));
        float minusNeededY_Position = -neededY_Position;

        // t runs opposite to topPercentage: with a half-range of 960 and topPercentage 25, t is
        // 0.75 and the offset y is Lerp(-960, 960, 0.75) = 480.
        repo.lineCollider.offset = new Vector2(0, Mathf.Lerp(minusNeededY_Position, neededY_Position, 1 - topPercentage / 100f));
        // Both rect edges get the same downward shift, a topPercentage fraction of a value between
        // 1920 and 2110.
        repo.lineRect.offsetMax = new Vector2(repo.lineRect.offsetMax.x, -(Mathf.Lerp(1920, 2110, lerpValue) * (topPercentage / 100f)));
        repo.lineRect.offsetMin = new Vector2(repo.lineRect.offsetMin.x, -(Mathf.Lerp(1920, 2110, lerpValue) * (topPercentage / 100f)));
    }
    #endregion


    #region EXTERNAL METHODS
    public void OnTriggerEnter2D(Collider2D _other) {
        // The tag check runs first so that no other collider affects score or HP.
        if (!_other.tag.Equals("BadParticle")) return;

        ParticleToSpawn particleScript = _other.GetComponent<ParticleToSpawn>();

        if (particleScript != null) {
            particleScript.Explode();
            particleScript.SetNegativeFloatingFeedback(20);
            Package.EventManager.ServerPattern.Invoke<int>(LevelCompletedTopics.SetFailBadParticleCounter, -20);
            Package.EventManager.ServerPattern.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.WrongAnswer);
        }

        // The score and HP penalties apply even when the collider has no ParticleToSpawn
        // component.
        Package.EventManager.ServerPattern.Invoke<int>(ScoreTopics.Decrease, 20);
        Package.EventManager.ServerPattern.Invoke(HpTopics.Decrease);
    }
    #endregion


    #region CUSTOM CLASSES
    [System.Serializable]
    public class Repo {
        public EdgeCollider2D lineCollider;
        public RectTransform lineRect;
    }
    #endregion
}


public static class DamageLineExtension {
    //Extension:
    public static bool IsBetween(this float _value, float _first, float _second) { //Controlla se il valore è compreso tra altri due
        // Both bounds are inclusive, and the result is always false when _first is greater than
        // _second.
        return (_value >= _first && _value <= _second);
    }
}
