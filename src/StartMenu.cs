/*
 * Start screen. It hides the login button once FBLogin reports true and shows it otherwise. On
 * every update it asks for the "bg_common" background sound once GameSave.Instance exists.
 */
using UnityEngine;

public class StartMenu : MirebexMenu
{
    [SerializeField]
    private MirebexButton Btn_fb;

    override protected void initControl()
    {
        Btn_fb = getControl<MirebexButton>("FB登陆");
    }
    override protected void initOther()
    {
    }
    override protected void initBind()
    {
        Messager.AddListener<bool>(MainEType.FBLogin.ToString(), (val) =>
        {
            Btn_fb.show(!val);
        });
    }

    public override void load()
    {
    }

    public override void update()
    {
        // Runs on every update while the save exists, so repeated calls depend on PlayBGSound's
        // own handling of a sound that is already playing.
        if (GameSave.Instance != null)
        {
            SoundManager.Instance.PlayBGSound("bg_common", true);
        }
    }

    public override void clean()
    {
    }
}
