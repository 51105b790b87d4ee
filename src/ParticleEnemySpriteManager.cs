/*
 * At scene start, shows the current bad particle's sprite on an image, asked for through the event
 * bus.
 */
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;


public class ParticleEnemySpriteManager : MonoBehaviour {
    public Image myImage;


    #region UNITY METHODS
    void Start() {
        // A missing image reference logs an error and skips the lookup.
        if (myImage == null) {
            Debug.LogError(GetType().Name + " has an empty reference\n");
            return;
        }
        myImage.sprite = Package.EventManager.ServerPattern.Invoke<Sprite>(AllParticlesTopics.GetCurrentBadParticleSprite);
    }
    #endregion
}
