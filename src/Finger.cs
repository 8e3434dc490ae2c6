/*
 * Loops a pointer animation: Play sets a start point 200 units from a fixed center in the given
 * direction, and Update holds, slides the image to the center with the circle shown, pauses, then
 * restarts, until Hide disables the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Finger : MonoBehaviour
{
    [SerializeField]
    private Image _image;

    [SerializeField]
    private Image _circleImage;

    private float _lastTime;

    private readonly Vector2 _centerPosition = new Vector2(0, 74);

    private float _offset = 200;

    private Vector2 _startPosition;

    private RectTransform _imageRectTransform;

    private float _speed = 0.5f;
    private float _waitTime = 0.6f;

    void Awake()
    {
        _imageRectTransform = transform as RectTransform;
        Hide();
    }

	void Update ()
	{
	    // The image's enabled flag doubles as the play flag, so Hide stops the loop.
	    if (!_image.enabled) return;

	    _lastTime += Time.deltaTime;
	    // One cycle with the defaults: 0–0.6 s hold at start, 0.6–1.1 s slide, 1.1–1.7 s pause
	    // where the slide ended with the circle hidden, then reset.
	    if (_lastTime < _waitTime)
	    {
            _imageRectTransform.anchoredPosition = _startPosition;
	        _circleImage.enabled = false;
	    }
        else if (_lastTime < _speed + _waitTime)
        {
            _circleImage.enabled = true;
            float interpolateTime = _lastTime - _waitTime;
            float k = 1;
            if (interpolateTime >= _speed)
            {
                k = 1;
            }
            else
            {
                // k runs linearly from 0 to 1, so at 0.85 s k is 0.5 and the image is halfway to
                // the center.
                k = interpolateTime / _speed;
            }

            var delta = _startPosition - _centerPosition;
            _imageRectTransform.anchoredPosition = _startPosition - (delta * k);
        }
        else if(_lastTime < _speed + _waitTime*2)
        {
            _circleImage.enabled = false;
        }
        else
        {
            _lastTime = 0;
            _imageRectTransform.anchoredPosition = _startPosition;
        }
    }

    public void Play(GameState.Dir dir)
    {
        _image.enabled = true;
        // Left and Right shift x, Up and Down shift y; any other Dir starts at the center.
        _startPosition = _centerPosition;
        if (dir == GameState.Dir.Left) _startPosition.x -= _offset;
        else if (dir == GameState.Dir.Right) _startPosition.x += _offset;
        else if (dir == GameState.Dir.Up) _startPosition.y += _offset;
        else if (dir == GameState.Dir.Down) _startPosition.y -= _offset;
        _imageRectTransform.anchoredPosition = _startPosition;
        _lastTime = 0;
    }

    public void Show()
    {
        _image.enabled = true;
    }

    public void Hide()
    {
        _image.enabled = false;
        _circleImage.enabled = false;
    }
   
}
