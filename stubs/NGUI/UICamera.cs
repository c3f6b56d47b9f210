// Stand-in for NGUI 2.x: UICamera, the event camera and the state of the current touch.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    static Camera mCurrentCamera;

    // -1 is the left mouse button, -2 the right one.
    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    // The camera that handles events: an active UICamera's camera, else the main camera.
    public static Camera currentCamera
    {
        get
        {
            if (mCurrentCamera == null)
            {
                foreach (UICamera uc in Object.FindObjectsOfType(typeof(UICamera)))
                {
                    if (uc.enabled && uc.GetComponent<Camera>() != null)
                    {
                        mCurrentCamera = uc.GetComponent<Camera>();
                        break;
                    }
                }
                if (mCurrentCamera == null)
                {
                    mCurrentCamera = Camera.main;
                }
            }
            return mCurrentCamera;
        }
        set { mCurrentCamera = value; }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}
