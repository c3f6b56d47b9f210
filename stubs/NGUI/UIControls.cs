// Stand-in for NGUI 2.x: UIRoot, UIPanel, UIGrid, UISlider, UISpriteAnimation, UIDraggableCamera,
// UIDraggablePanel and UIDragPanelContents. Nothing is laid out or drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

public class UISpriteAnimation : MonoBehaviour
{
}

public class UIDraggablePanel : MonoBehaviour
{
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}

public class UIDraggableCamera : MonoBehaviour
{
    public Vector2 scale = Vector2.one;
}

public class UIGrid : MonoBehaviour
{
    // Set to ask for a layout of the children on the next frame; no layout is done here.
    public bool repositionNow;

    void Update()
    {
        repositionNow = false;
    }
}

public class UISlider : MonoBehaviour
{
    public Transform foreground;
    public float sliderValue = 1f;
}
