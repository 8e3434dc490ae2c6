/*
 * Shows the moon image in white, yellow or red; each colour setter re-enables the image, so any
 * call after Hide shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Moon : MonoBehaviour
{
    [SerializeField]
    private Image _image;

    public void SetWhite()
    {
        SetColor(Color.white);
    }

    public void SetYellow()
    {
        SetColor(Color.yellow);
    }

    public void SetRed()
    {
        SetColor(Color.red);
    }

    public void Hide()
    {
        _image.enabled = false;
    }

    private void SetColor(Color color)
    {
        _image.enabled = true;
        _image.color = color;
    }
}
