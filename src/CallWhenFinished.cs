/*
 * Lazily supplies one shared instance of this component, kept on a root scene object named
 * "Singleton", and holds a parameterless callback that ButtonEffective fires once and then clears;
 * it also carries two public flags that other code sets.
 */
using UnityEngine;

public class CallWhenFinished : MonoBehaviour
{

    protected static CallWhenFinished _instance;

    public onClickDelegate onClick;

    public static CallWhenFinished Instance
    {
        get
        {
            // The lookup runs only while no instance is cached: it reuses the root object if one
            // exists, adding the component when that object lacks it, and otherwise creates the
            // object.
            if (_instance == null)
            {
                GameObject go = GameObject.Find("/Singleton");

                if (go)
                {
                    _instance = go.GetComponent<CallWhenFinished>();
                    if (_instance == null)
                    {
                        _instance = go.AddComponent<CallWhenFinished>();
                    }
                }
                else
                {
                    go = new GameObject("Singleton");
                    _instance = go.AddComponent<CallWhenFinished>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// 公共的一个方法,提供给委托调用
    /// 因为委托不能带参数
    /// </summary>
    public void ButtonEffective()
    {
        if (onClick != null)
        {
            onClick();
            onClick = null;
        }
    }


    public bool isRabbitMoveClick;
    public bool isPass;

    /// <summary>
    ///  这个方法可以作为Control的OnClick事件的回调函数
    ///  例如 onclick="None"
    /// </summary>
    private void None()
    {
        Debug.Log("none");
    }
}
