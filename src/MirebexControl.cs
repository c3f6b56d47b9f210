/*
 * Base class for every UI wrapper. It holds the serialised control name that buttons switch on,
 * offers a virtual init for subclasses to find their widgets, and toggles active state through
 * NGUI.
 */
using UnityEngine;

/// <summary>
/// 抽象类-所有控件的基类
/// 进行初始化
/// </summary>
public class MirebexControl : MonoBehaviour
{
    [SerializeField]
    private string name_control;

    /// <summary>
    /// 访问控件的名字
    /// </summary>
    public string NameControl
    {
        get
        {
            return this.name_control;
        }
        set
        {
            this.name_control = value;
        }
    }

    [ContextMenu("Mirebex Reset")]
    protected void DoSomething()
    {
        // The name is saved and restored around init so that re-running init from the editor menu
        // cannot change the name buttons dispatch on.
        string temp = NameControl;
        this.init();
        this.NameControl = temp;

    }

    public void show(bool show)
    {

        NGUITools.SetActiveSelf(this.gameObject,show);

    }
     /// <summary>
     /// 初始化
     /// </summary>
    public virtual void init()
    {


    }
}
