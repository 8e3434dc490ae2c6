using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameState : BaseState
{
    public enum Dir
    {
        Left,
        Right,
        Up,
        Down
    }

    /// <summary>
    /// The way each line runs out from the centre, in Dir order.
    /// </summary>
    private static readonly Vector2[] Directions =
    {
        new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(0, -1)
    };

    /// <summary>
    /// Three cells for each Dir, in the enum's order, the one nearest the centre first.
    /// </summary>
    [SerializeField]
    private Cell[] _cells;

    [SerializeField]
    private Text _verse;

    [SerializeField]
    private Text _scores;

    [SerializeField]
    private Finger _finger;

    [SerializeField]
    private Explosion _explosion;

    [SerializeField]
    private Moon _moon;

    /// <summary>
    /// For each Dir, the indexes in _verseText of the letters waiting on that line, front first.
    /// </summary>
    private readonly List<int>[] _lines = { new List<int>(), new List<int>(), new List<int>(), new List<int>() };

    private string _verseText;
    private int _taken;
    private int _points;
    private float _remainTime;

    void Awake()
    {
        for (int i = 0; i < _cells.Length; i++)
        {
            var cell = _cells[i];
            cell.Dir = (Dir)(i / 3);
            cell.SetPosition(Directions[i / 3] * (cell.Width * (i % 3 + 1)));
        }
    }

    public override void Load()
    {
        base.Load();

        _points = 0;
        _remainTime = Config.StartTime;
        NextVerse();
        Show();
        for (int i = 0; i < _lines.Length; i++)
        {
            if (_lines[i].Count > 0 && _lines[i][0] == 0) _finger.Play((Dir)i);
        }
        enabled = true;
        GameAnalytics.Track(TrackEvent.GameStart);
    }

    /// <summary>
    /// Takes the next letter where it stands at the front of that line; else the line's front cell
    /// flashes and the mistake costs time.
    /// </summary>
    public void Move(Dir dir)
    {
        if (!enabled) return;

        var line = _lines[(int)dir];
        if (line.Count > 0 && line[0] == _taken)
        {
            line.RemoveAt(0);
            _taken++;
            _points++;
            _remainTime += Config.GetTrueSymbolTime(_points);
            SoundManager.Play(SoundManager.Sounds.True, false);
            _finger.Hide();

            if (_taken == _verseText.Length)
            {
                _remainTime += Config.VerseFinishedBonus;
                NextVerse();
            }
            Show();
        }
        else
        {
            _cells[(int)dir * 3].StartAnim();
            _remainTime -= Config.GetFalseSymbolTime(_remainTime);
            SoundManager.Play(SoundManager.Sounds.False, false);
        }
    }

    void Update()
    {
        _remainTime -= Time.deltaTime;

        if (_remainTime > GameManager.WhiteTime) _moon.SetWhite();
        else if (_remainTime > GameManager.YellowTime) _moon.SetYellow();
        else _moon.SetRed();

        if (_remainTime <= 0) Finish();
    }

    /// <summary>
    /// Each letter in order goes to the back of a random line, so the next letter always stands at
    /// the front of one.
    /// </summary>
    private void NextVerse()
    {
        _verseText = WordDictionary.GetWord();
        _taken = 0;
        foreach (var line in _lines)
        {
            line.Clear();
        }
        for (int i = 0; i < _verseText.Length; i++)
        {
            _lines[Random.Range(0, _lines.Length)].Add(i);
        }
    }

    private void Show()
    {
        for (int i = 0; i < _cells.Length; i++)
        {
            var line = _lines[i / 3];
            int depth = i % 3;
            _cells[i].SetTextVisibie(depth < line.Count);
            if (depth < line.Count)
            {
                _cells[i].SetChar(_verseText[line[depth]]);
                _cells[i].SetPos(depth);
            }
        }
        _verse.text = _verseText.Substring(0, _taken).ToUpper() + _verseText.Substring(_taken);
        _scores.text = _points + string.Empty;
    }

    private void Finish()
    {
        enabled = false;
        if (_points > GameManager.Best) GameManager.Best = _points;
        GameManager.FinishState.Points = _points;
        GameManager.FinishState.Verse = _verseText;
        _finger.Hide();
        SoundManager.Play(SoundManager.Sounds.Explosion, false);
        GameAnalytics.Track(TrackEvent.GameOver, _points);
        _explosion.StartExplosion();
    }
}
