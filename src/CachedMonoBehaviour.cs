/*
 * Caches this object's RectTransform on first access, looking it up again whenever the cached
 * value compares equal to null.
 */
using UnityEngine;

public class CachedMonoBehaviour : MonoBehaviour
{
    private RectTransform _rectTransform;

    public RectTransform rectTransform
    {
        get
        {
            if (_rectTransform == null) _rectTransform = GetComponent<RectTransform>();
            return _rectTransform;
        }
    }
}
