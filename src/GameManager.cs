/*
 * Starts up the app (frame rate, ads, remote config, language, music), quits on Backspace or
 * Escape, stores the best score in PlayerPrefs, and switches between the menu, game and finish
 * screens by unloading the current state before loading the next.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public enum State
    {
        Menu,
        Game,
        Finish
    }

    public static readonly int WhiteTime = 10;
    public static readonly int YellowTime = 5;

    private static GameManager _instance;

    public GameState GameState;
    public MenuState MenuState;
    public FinishState FinishState;
    private BaseState _currentState;
    
    public static GameManager Instance
    {
        get
        {
            // Found in the scene on first access and cached; stays null if no GameManager exists.
            if (_instance == null) _instance = FindObjectOfType<GameManager>();
            return _instance;
        }
    }

    public int Best
    {
        get
        {
            return PlayerPrefs.GetInt("best", 0);
        }
        set
        {
            PlayerPrefs.SetInt("best", value);
        }
    }

    void Start()
    {
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = 60;

        AdManager.Interstitial.Load();

        // Config load failures are logged so startup still reaches the menu.
        try {
            Config.Load();
        }
        catch (Exception exc)
        {
            Debug.LogException(exc);
        }


        LocalizationService.SetLang(Application.systemLanguage.ToString());
        SoundManager.PlayMainTheme();

        GoToState(State.Menu);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Backspace) || Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void GoToState(State state)
    {
        // The first call has no current state, so only Load runs.
        if (_currentState != null)
        {
            _currentState.Unload();
        }

        switch (state)
        {
                case State.Game:
                _currentState = GameState; 
                    break;
                case State.Menu:
                _currentState = MenuState; 
                    break;
                case State.Finish:
                _currentState = FinishState; 
                    break; 
                default:
                    // An unknown value throws before Load, leaving _currentState as the state that
                    // was just unloaded.
                    throw new Exception("not implemented state!");
        }
        _currentState.Load();
    }
}
