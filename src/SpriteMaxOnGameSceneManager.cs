/*
 * At start, assigns the back sprite returned by the Max topic to the image, or logs an error if
 * the image is unassigned.
 */
using Package;
using UnityEngine;
using UnityEngine.UI;

public class SpriteMaxOnGameSceneManager : MonoBehaviour
{
    public Image maxImage;

    private void Start()
    {
        if(maxImage == null)
        {
            Debug.LogError(GetType() + " has an empty public reference\n");
            return;
        }

        maxImage.sprite = EventManager.ServerPattern.Invoke<Sprite>(MaxTopics.GetBackSprite);
    }
}
