// Stand-in for NGUI 2.x: UICheckbox. A click toggles it; a change sends OnActivate(bool) to its GameObject.
// Boxes under one radioButtonRoot are a group: checking one unchecks the others, and a click leaves a
// checked one checked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    [SerializeField]
    private bool mChecked;

    public Transform radioButtonRoot;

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
            if (value && radioButtonRoot != null)
            {
                uncheckOthers(radioButtonRoot);
            }
            gameObject.SendMessage("OnActivate", mChecked, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnClick()
    {
        if (enabled && !(mChecked && radioButtonRoot != null))
        {
            isChecked = !isChecked;
        }
    }

    private void uncheckOthers(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            UICheckbox other = t.GetChild(i).GetComponent<UICheckbox>();
            if (other != null && other != this && other.radioButtonRoot == radioButtonRoot)
            {
                other.isChecked = false;
            }
            uncheckOthers(t.GetChild(i));
        }
    }
}
