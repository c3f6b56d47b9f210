// Stand-in for NGUI 2.x: UIEventListener, which turns the messages sent to its GameObject into delegate calls.
// onActivate (forwarding UICheckbox's OnActivate) is the game's own addition to NGUI's listener.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onActivate;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnActivate(bool state)
    {
        if (onActivate != null)
        {
            onActivate(gameObject, state);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}
