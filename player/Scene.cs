/*
 * Builds the game's object hierarchy in code: each object gets its components, private serialized
 * fields are written through Set, and button listeners are added. Every field is set before any
 * behaviour wakes, since Awake runs only on the engine's next frame or when SetActive(true) shows
 * an object, so GameState's Awake already finds its cells. Object names and Child parenting give
 * the paths that Program's screen prints, such as Game/Left0/Letter, and the names its click
 * command looks up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the game's scene file holds: its objects, their serialized fields and the buttons' handlers.
/// Art is placeholder: images with no picture, sound clips with a name and no sound.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        var managerObject = new GameObject("GameManager");
        var gameManager = managerObject.AddComponent<GameManager>();
        var soundManager = managerObject.AddComponent<SoundManager>();
        Set(soundManager, "_music", managerObject.AddComponent<AudioSource>());
        Set(soundManager, "_sound", managerObject.AddComponent<AudioSource>());
        Set(soundManager, "_mainTheme", new AudioClip { name = "MainTheme" });
        // Enum.GetNames lists the members in value order, so clip i is named after the Sounds
        // member whose value is i, the index SoundManager.Play uses; Sounds.True, value 3, plays
        // the clip named True.
        Set(soundManager, "_sounds", Enum.GetNames(typeof(SoundManager.Sounds)).Select(n => new AudioClip { name = n }).ToArray());

        var moonObject = new GameObject("Moon");
        var moon = moonObject.AddComponent<Moon>();
        Set(moon, "_image", moonObject.AddComponent<Image>());

        var menuObject = Hidden("Menu");
        gameManager.MenuState = menuObject.AddComponent<MenuState>();
        AddButton(menuObject, "Play", gameManager.MenuState.OnPlayClick);

        var gameObject = Hidden("Game");
        var gameState = gameObject.AddComponent<GameState>();
        gameManager.GameState = gameState;
        Set(gameState, "_verse", AddText(gameObject, "Verse"));
        Set(gameState, "_scores", AddText(gameObject, "Scores"));
        var cells = new List<Cell>();
        // Cells go in Dir order, three per direction, so GameState reads cell k as direction k / 3
        // and depth k % 3; Left0 is index 0 and Down2 is index 11.
        foreach (var dir in Enum.GetNames(typeof(GameState.Dir)))
        {
            for (int i = 0; i < 3; i++)
            {
                var cellObject = Child(gameObject, dir + i);
                var cell = cellObject.AddComponent<Cell>();
                Set(cell, "_chip", cellObject.AddComponent<Image>());
                // Each cell is its own button, clicked from the terminal by its object name, such
                // as Up1.
                cellObject.AddComponent<Button>().onClick.AddListener(cell.OnClick);
                Set(cell, "_laterText", AddText(cellObject, "Letter"));
                cells.Add(cell);
            }
        }
        Set(gameState, "_cells", cells.ToArray());
        var fingerObject = Child(gameObject, "Finger");
        var finger = fingerObject.AddComponent<Finger>();
        Set(finger, "_image", fingerObject.AddComponent<Image>());
        Set(finger, "_circleImage", Child(fingerObject, "Circle").AddComponent<Image>());
        Set(gameState, "_finger", finger);
        Set(gameState, "_moon", moon);

        var explosionObject = Hidden("Explosion");
        var explosion = explosionObject.AddComponent<Explosion>();
        var animator = explosionObject.AddComponent<Animator>();
        // Both events fire that many seconds after ScreenExplosion starts playing, calling the
        // named method on every behaviour of this object; Send skips behaviours without it.
        animator.AddEvent("ScreenExplosion", 0.5f, "OnAnimScreenFill");
        animator.AddEvent("ScreenExplosion", 1f, "OnAnimFinished");
        explosionObject.AddComponent<Image>();
        Set(explosion, "_gameManager", gameManager);
        Set(explosion, "_explosionAnimator", animator);
        Set(gameState, "_explosion", explosion);

        var finishObject = Hidden("Finish");
        var finish = finishObject.AddComponent<FinishState>();
        gameManager.FinishState = finish;
        Set(finish, "_bestScores", AddText(finishObject, "Best"));
        Set(finish, "_scores", AddText(finishObject, "Scores"));
        Set(finish, "_verse", AddText(finishObject, "Verse"));
        Set(finish, "_moon", moon);
        Set(finish, "_soundOn", AddButton(finishObject, "SoundOn", finish.OnSoundClick));
        Set(finish, "_soundOff", AddButton(finishObject, "SoundOff", finish.OnSoundClick));
        AddButton(finishObject, "Menu", finish.OnMenuClick);
        AddButton(finishObject, "Restart", finish.OnRestartClick);
        AddButton(finishObject, "Fb", finish.OnFbClick);
        AddButton(finishObject, "Tw", finish.OnTwClick);
        AddButton(finishObject, "Vk", finish.OnVkClick);
    }

    /// <summary>
    /// Every screen, and the explosion, starts hidden.
    /// </summary>
    private static GameObject Hidden(string name)
    {
        var screen = new GameObject(name);
        screen.SetActive(false);
        return screen;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // Parenting makes the child's activeInHierarchy follow its parent, so hiding a screen
        // hides its cells, texts and buttons from FindObjectsOfType.
        child.transform.parent = parent.transform;
        return child;
    }

    private static Text AddText(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    /// <summary>
    /// A button with a label that says its name.
    /// </summary>
    private static Button AddButton(GameObject parent, string name, UnityAction onClick)
    {
        var buttonObject = Child(parent, name);
        var button = buttonObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        // The label's words are the button's name, so the screen prints Finish/Restart/Label:
        // Restart.
        AddText(buttonObject, "Label").text = name;
        return button;
    }

    private static void Set(object target, string field, object value)
    {
        // Only instance, non-public fields of the target's runtime type are searched; an unknown
        // name gives a null FieldInfo, so this throws NullReferenceException, and a value of the
        // wrong type makes SetValue throw ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
