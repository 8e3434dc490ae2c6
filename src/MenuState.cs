/// <summary>
/// Handles the Play button: switches GameManager to the Game state, then plays the BtnPlay sound.
/// </summary>
public class MenuState : BaseState
{
    public void OnPlayClick()
    {
        GameManager.GoToState(GameManager.State.Game);
        SoundManager.Play(SoundManager.Sounds.BtnPlay, false);
    }
}
