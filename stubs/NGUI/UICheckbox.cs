// Stand-in for NGUI 2.x: UICheckbox. A click toggles it; a change sends OnActivate(bool) to its GameObject.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    [SerializeField]
    private bool mChecked;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked == value)
            {
                return;
            }
            mChecked = value;
            gameObject.SendMessage("OnActivate", mChecked, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }
}
