/*
 * Shows one uppercased letter on a UI cell, fades it by position index, briefly flashes its chip
 * red, and turns a click into a move in its Dir on the shared GameState.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Cell : CachedMonoBehaviour
{
    [SerializeField]
    private Text _laterText;

    [SerializeField]
    private Image _chip;

    public GameState.Dir Dir { get; set; }

    public char Latter { get; private set; }

    public int Width
    {
        get 
        {
            return 80; 
        }
    }

    void Awake()
    {
        
    }

    public void StartAnim()
    {
        this.StartCoroutine(Anim());
    }

    public void SetTextVisibie(bool visible)
    {
        _laterText.enabled = visible;
    }

    public void SetChar(char c)
    {
        this.Latter = c;
        // Latter keeps the character as given; only the displayed text is uppercased.
        _laterText.text = c.ToString().ToUpper();
    }

    public void SetPosition(Vector2 pos)
    {
        rectTransform.anchoredPosition = pos;
    }

    public void SetPos(int pos)
    {
        float alpha = 0;
        // Index 0 is opaque, 1 is 0.7, 2 is 0.05; any other index leaves alpha at 0 and hides the
        // letter.
        if (pos == 0) alpha = 1f;
        else if (pos == 1) alpha = 0.7f;
        else if (pos == 2) alpha = 0.05f;

        var color = _laterText.color;
        color.a = alpha;
        _laterText.color = color;
    }

    IEnumerator Anim()
    {
        _chip.CrossFadeColor(Color.red, 0.1f, true, true);
        
        yield return new WaitForSeconds(0.25f);

        _chip.CrossFadeColor(Color.white, 0.1f, true, true);
    }

    public void OnClick()
    {
        GameManager.Instance.GameState.Move(Dir);
    }
}
