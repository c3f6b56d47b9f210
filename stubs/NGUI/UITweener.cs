// Stand-in for NGUI 2.x: UITweener and TweenPosition. While enabled the tween runs in game time;
// at the end it disables itself and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mFactor;

    public void Reset()
    {
        mFactor = 0f;
    }

    void Update()
    {
        mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (mFactor < 1f)
        {
            OnUpdate(mFactor);
            return;
        }
        mFactor = 1f;
        OnUpdate(1f);
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            eventReceiver.SendMessage(callWhenFinished, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}
