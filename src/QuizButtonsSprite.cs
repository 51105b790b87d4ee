/*
 * Serves quiz button sprites through two function topics: one maps a color to a sprite, the other
 * returns the default sprite. The color map is built in PreInitialization from the serialized
 * sprites.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;
using System;
using System.Collections.Generic;
using UnityEngine;

//Used in quiz scene, contains the sprites for the buttons
public class QuizButtonsSprite : BaseMonoBehaviour
{
    [Serializable]
    public class Repo
    {
        public Sprite redSprite;
        public Sprite yellowSprite;
        public Sprite greenSprite;
        public Sprite defaultSprite;
    }

    Dictionary<Color, Sprite> spriteByColorDict;

    public Repo repo;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        // Only red, green and yellow are keys; a color that matches none of them exactly makes the
        // GetSprite lookup throw KeyNotFoundException.
        spriteByColorDict = new Dictionary<Color, Sprite>
        {
            { Color.red, repo.redSprite },
            { Color.green, repo.greenSprite },
            { Color.yellow, repo.yellowSprite }
        };
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        ServerPattern.AddEvent<Sprite, Color>(QuizButtonsSpriteTopics.GetSprite, TopicType.Function);
        ServerPattern.AddEvent<Sprite>(QuizButtonsSpriteTopics.GetDefaultSprite, TopicType.Function);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        ServerPattern.AddListener<Sprite, Color>(QuizButtonsSpriteTopics.GetSprite, (Color _color) =>
        {
            return spriteByColorDict[_color];
        });
        // Needed to reset a button, since the default sprite is not in the color map.
        ServerPattern.AddListener<Sprite>(QuizButtonsSpriteTopics.GetDefaultSprite, () =>
        {
            return repo.defaultSprite;
        });
    }



}
