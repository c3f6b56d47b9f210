// Stand-in for NGUI 2.x: UIButtonActivate, which on a click of its GameObject sets its target active
// (or inactive, with state false).
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null)
        {
            NGUITools.SetActiveSelf(target, state);
        }
    }
}
