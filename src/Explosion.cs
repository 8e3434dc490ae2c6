/*
 * Activates itself to play the ScreenExplosion animation; OnAnimScreenFill moves the game to
 * Finish and OnAnimFinished deactivates the object again.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    [SerializeField]
    private GameManager _gameManager;

    [SerializeField]
    private Animator _explosionAnimator;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

    public void StartExplosion()
    {
        gameObject.SetActive(true);
        _explosionAnimator.Play("ScreenExplosion");
    }

    public void OnAnimScreenFill()
    {
        _gameManager.GoToState(GameManager.State.Finish);
    }

    public void OnAnimFinished()
    {
        gameObject.SetActive(false);
    }
}
