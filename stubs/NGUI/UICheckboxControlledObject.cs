// Stand-in for NGUI 2.x: UICheckboxControlledObject, which shows its target while the checkbox on the
// same GameObject is checked (hides it, with inverse).
using UnityEngine;

public class UICheckboxControlledObject : MonoBehaviour
{
    public GameObject target;
    public bool inverse;

    void OnActivate(bool isActive)
    {
        if (target != null)
        {
            NGUITools.SetActiveSelf(target, isActive != inverse);
        }
    }
}
