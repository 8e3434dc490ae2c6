/*
 * Fills the finish screen on Load with best score, points, verse and sound toggles matching the
 * mute setting, and shows an interstitial ad every so many finishes. Buttons share the best score,
 * return to the menu, restart or toggle mute.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishState : BaseState
{
    [SerializeField]
    private Text _bestScores;

    [SerializeField]
    private Text _scores;

    [SerializeField]
    private Text _verse;

    [SerializeField]
    private Moon _moon;

    [SerializeField]
    private Button _soundOn;
    [SerializeField]
    private Button _soundOff;

    /// <summary>
    /// Counts finishes since the last shown ad; it is not persisted.
    /// </summary>
    private int _adsRemain;

    /// <summary>
    /// Load only reads Points and Verse, so they need to be set before it runs.
    /// </summary>
    public int Points { get; set; }
    public string Verse { get; set; }

    public override void Load()
    {
        base.Load();

        _bestScores.text = string.Format(LocalizationService.Get(LangKey.bestScores), GameManager.Best);
        _scores.text = Points + string.Empty;

        _verse.text = Verse;

        _soundOn.gameObject.SetActive(!SoundManager.IsMute);
        _soundOff.gameObject.SetActive(SoundManager.IsMute);

        _moon.Hide();

        if (!Config.AdsDisabled) {
            // With AdsCount 5, the counter climbs to 5 over five finishes and the sixth shows the
            // ad if one is loaded; otherwise it keeps counting past 5 until an ad is ready.
            if (_adsRemain >= Config.AdsCount && AdManager.Interstitial.IsLoaded)
            {
                _adsRemain = 0;
                AdManager.Interstitial.Show();
            }
            else
            {
                _adsRemain++;
            }
            Debug.Log("_adsRemain=" + _adsRemain + ", need:" + Config.AdsCount + ", isLoaded:" + AdManager.Interstitial.IsLoaded);
        }
        else
        {
            _adsRemain = 0;
            Debug.Log("Ads is disabled!");
        }
    }

    public void OnFbClick()
    {
        ShareService.ShareFB(string.Format(LocalizationService.Get(LangKey.shareText), GameManager.Best));
    }

    public void OnTwClick()
    {
        ShareService.ShareTW(string.Format(LocalizationService.Get(LangKey.shareText), GameManager.Best));
    }

    public void OnVkClick()
    {
        ShareService.ShareVK(string.Format(LocalizationService.Get(LangKey.shareText), GameManager.Best));
    }

    public void OnMenuClick()
    {
        GameManager.GoToState(GameManager.State.Menu);
        SoundManager.Play(SoundManager.Sounds.BtnMenu, false);
    }

    public void OnRestartClick()
    {
        GameManager.GoToState(GameManager.State.Game);
        // GoToState runs first, so the game state's Load has already run when the moon is set
        // white.
        _moon.SetWhite();
        SoundManager.Play(SoundManager.Sounds.BtnRestart, false);
    }

    public void OnSoundClick()
    {
        SoundManager.IsMute = !SoundManager.IsMute;
        _soundOn.gameObject.SetActive(!SoundManager.IsMute);
        _soundOff.gameObject.SetActive(SoundManager.IsMute);
    }
}
