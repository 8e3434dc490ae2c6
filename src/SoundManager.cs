/*
 * Plays music and sound effects through two AudioSources, reached from static members by way of
 * the instance that Awake stores. Music loops the main theme; each effect swaps the clip on the
 * single sound source, so a new effect cuts off the one before.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum Sounds
    {
        BtnMenu,
        BtnRestart,
        BtnPlay,
        True,
        False,
        Explosion
    }

    private static SoundManager _instance;

    [SerializeField]
    private AudioSource _music;

    [SerializeField]
    private AudioSource _sound;

    [SerializeField]
    private AudioClip _mainTheme;

    /// <summary>
    /// One clip per Sounds member, in its order.
    /// </summary>
    [SerializeField]
    private AudioClip[] _sounds;

    public static bool IsMute
    {
        get
        {
            return _instance._music.mute;
        }
        set
        {
            // Reading IsMute checks only the music source, but setting it mutes both.
            _instance._music.mute = value;
            _instance._sound.mute = value;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public static void PlayMainTheme()
    {
        _instance._music.clip = _instance._mainTheme;
        _instance._music.loop = true;
        _instance._music.Play();
    }

    public static void Play(Sounds sound, bool loop)
    {
        _instance._sound.clip = _instance._sounds[(int)sound];
        _instance._sound.loop = loop;
        _instance._sound.Play();
    }
}
