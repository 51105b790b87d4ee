using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The device around the game: starts it, steps time, passes on taps and typing, and reads the screen.
/// </summary>
public static class Player
{
    /// <summary>
    /// A fresh engine with the seven scenes, in build order, and scene 0 loaded.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        SceneManager.Register(nameof(SceneName.MainMenu), Scenes.MainMenu);
        SceneManager.Register(nameof(SceneName.Intro), Scenes.Intro);
        SceneManager.Register(nameof(SceneName.GameMenu), Scenes.GameMenu);
        SceneManager.Register(nameof(SceneName.PreLevel), Scenes.PreLevel);
        SceneManager.Register(nameof(SceneName.Game), Scenes.Game);
        SceneManager.Register(nameof(SceneName.Quiz), Scenes.Quiz);
        SceneManager.Register(nameof(SceneName.Survey), Scenes.Survey);
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Runs one command line: wait SECONDS, tap NAME, type NAME TEXT, look, pause, resume, offline, online.
    /// </summary>
    public static void Execute(string _line)
    {
        string[] words = _line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "wait" when words.Length == 2: Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "tap" when words.Length >= 2: Tap(string.Join(' ', words.Skip(1))); break;
            case "type" when words.Length == 3: Type(words[1], words[2]); break;
            case "look": Look().ForEach(Engine.Print); break;
            case "pause": Engine.SendApplicationPause(true); break;
            case "resume": Engine.SendApplicationPause(false); break;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            default: Engine.Print($"[host] unknown command: {_line}"); break;
        }
    }

    /// <summary>
    /// Clicks the Button of the active object when it and every CanvasGroup above it take input, else
    /// calls its IPointerDownHandler; otherwise the tap is ignored.
    /// </summary>
    public static void Tap(string _name)
    {
        GameObject target = GameObject.Find(_name);
        Button button = target?.GetComponent<Button>();
        IPointerDownHandler handler = target?.GetComponent<IPointerDownHandler>();
        if (button != null && button.enabled && button.interactable && TakesInput(target))
            button.onClick.Invoke();
        else if (handler != null && TakesInput(target))
            handler.OnPointerDown(new PointerEventData(null));
        else
            Engine.Print($"[host] tap on {_name} ignored");
    }

    /// <summary>
    /// Enters the text into the active input field one character at a time.
    /// </summary>
    public static void Type(string _name, string _text)
    {
        InputField field = GameObject.Find(_name)?.GetComponent<InputField>();
        if (field == null || !field.interactable || !TakesInput(field.gameObject))
        {
            Engine.Print($"[host] typing into {_name} ignored");
            return;
        }
        foreach (char character in _text)
            field.text += character;
    }

    static bool TakesInput(GameObject _target) =>
        Above(_target).All(_group => _group.interactable && _group.blocksRaycasts)
        && _target.GetComponent<Graphic>()?.raycastTarget != false;

    /// <summary>
    /// Each visible Text and Image, as NAME: text or NAME: [sprite].
    /// </summary>
    public static List<string> Look()
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in Engine.Roots())
            Look(root.transform, lines);
        return lines;
    }

    static void Look(Transform _transform, List<string> _lines)
    {
        GameObject gameObject = _transform.gameObject;
        if (!gameObject.activeInHierarchy)
            return;
        foreach (Graphic graphic in gameObject.GetComponents<Graphic>())
        {
            if (!graphic.enabled || graphic.color.a <= 0 || Above(gameObject).Any(_group => _group.alpha <= 0))
                continue;
            if (graphic is Text text)
                _lines.Add($"{gameObject.name}: {text.text.Replace("\n", " / ")}");
            else if (graphic is Image image)
                _lines.Add($"{gameObject.name}: [{image.sprite?.name}]");
        }
        for (int i = 0; i < _transform.childCount; i++)
            Look(_transform.GetChild(i), _lines);
    }

    static IEnumerable<CanvasGroup> Above(GameObject _target)
    {
        for (Transform transform = _target.transform; transform != null; transform = transform.parent)
            foreach (CanvasGroup group in transform.GetComponents<CanvasGroup>())
                yield return group;
    }
}
