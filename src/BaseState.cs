/*
 * Base for the screens: Load shows the object, Unload hides it, and GameManager reads the static
 * GameManager.Instance.
 */
using UnityEngine;

public class BaseState : MonoBehaviour
{
    protected GameManager GameManager
    {
        get
        {
            return GameManager.Instance;
        }
    }

    public virtual void Load()
    {
        gameObject.SetActive(true);
    }

    public virtual void Unload()
    {
        gameObject.SetActive(false);
    }
}
