/*
 * Settings menu whose only behaviour shows the "FB登出" button while the FBLogin message reports
 * true and hides it when the message reports false.
 */
using UnityEngine;

public class SetMenu : MirebexMenu
{
    [SerializeField]
    private MirebexButton btn_social;

    override protected void initControl()
    {
        btn_social = getControl<MirebexButton>("FB登出");
    }
    override protected void initOther()
    {
    }
    override protected void initBind()
    {
        Messager.AddListener<bool>(MainEType.FBLogin.ToString(), (val) =>
        {
            btn_social.show(val);
        });
    }

    public override void load()
    {
    }

    public override void update()
    {
    }

    public override void clean()
    {
    }
}
