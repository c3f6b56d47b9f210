/*
 * One row in the message list. It shows the sender's name and Facebook head image and reports when
 * the row is checked. init registers for image-load events, so heads that arrive later can still
 * fill in.
 */
using UnityEngine;

public class MessageUI : MirebexControl
{
    public MirebexLabel message;
    public MirebexSprite friendHead;
    private string _requestid;
    public UICheckbox check;
    private string headName;
    public override void init()
    {
        base.init();
        message = MirebexTool.getChild<MirebexLabel>(transform, "5_label");
        friendHead = MirebexTool.getChild<MirebexSprite>(transform, "7_photo");
        check = GetComponent<UICheckbox>();
        Messager.AddListener<string, Texture2D>(MainEType.ImageLoadOK.ToString(), CallbackImageLoadOK);
    }

    void CallbackImageLoadOK(string name, Texture2D texture)
    {
        // headName decides which loaded image belongs to this row, so images for other rows are
        // ignored.
        if (texture.name == headName)
        {
            friendHead.changeSpriteBase(Singleton<ImageLoader>.Instance.atlasFBHead, texture.name);
        }
    }

    public void updateData(MessageLogic data)
    {
        _requestid = data.Data.requestid;

        // Puts the sender name in front of whatever text the label holds now, so each call adds it
        // again.
        message.setTxt(data.Data.fromname + " " + message.getTxt());

        // Starts with the sender uid. If the sender is a known friend, the friend's fbId replaces
        // it, so later image loads are matched by that id.
        headName = data.Data.fromuid;
        FBFriendData fd = Singleton<FBSocial>.Instance.getFriendByName(data.Data.fromname);
        if (fd != null)
        {
            friendHead.changeSpriteBase(Singleton<ImageLoader>.Instance.atlasFBHead, fd.fbId);
            headName = fd.fbId;
        }
    }

    public void checkbox(bool b)
    {
        if (check != null)
        {
            check.isChecked = b;
        }
    }

    void OnActivate(bool isActive)
    {
        // Sends the current request id together with the checked state, so the listener knows
        // which request was selected.
        Messager.Broadcast<bool, string>(MainEType.MessageSelected.ToString(), isActive, _requestid);
    }

    

}
