/*
 * Shows one player's portrait with a name label and a loading spinner. init finds the child
 * widgets and subscribes to the image-loaded message. setHead then picks a Facebook id from the
 * character record or falls back to the default icon. When a downloaded texture is named after the
 * current Fbid, the callback applies that name and icon. reset restores the photo animation's
 * starting transform.
 */
using UnityEngine;

/// <summary>
/// head_base and photo
/// </summary>
public class Head : MirebexControl
{
    public MirebexSprite juhua;
    public MirebexSprite icon;
    public MirebexSprite iconBg;
    public MirebexLabel nameLabel;
    public MirebexAnimation animationP;
    private Vector3 animationPLPos;
    private Quaternion animationPLRotation;
    private Vector3 animationPLScale;

    private ulong _accid;

    private string _fbname = string.Empty;
    private string _fbid = string.Empty;
    public override void init()
    {
        base.init();
        // Both animationP and icon are looked up from the same "photo" child. Moving the animation
        // therefore moves the icon.
        this.animationP = MirebexTool.getChild<MirebexAnimation>(this.transform, "photo");
        this.nameLabel = MirebexTool.getChild<MirebexLabel>(this.transform, "name");


        this.juhua = MirebexTool.getChild<MirebexSprite>(this.transform, "JH");
        this.iconBg = MirebexTool.getChild<MirebexSprite>(this.transform, "bg_b");
        this.icon = MirebexTool.getChild<MirebexSprite>(this.transform, "photo");
        // The photo's starting transform is saved here so that reset can undo whatever the
        // animation leaves behind.
        this.animationPLPos = this.animationP.transform.localPosition;
        this.animationPLRotation = this.animationP.transform.localRotation;
        this.animationPLScale = this.animationP.transform.localScale;

        //图片下载回调
        Messager.AddListener<string, Texture2D>(MainEType.ImageLoadOK.ToString(), this.CallbackImageLoadOK);

    }

    /// <summary>
    /// 是否自己头像
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="nameSprite"></param>
    public void changeHeadFBIcon(UIAtlas atlas, string nameSprite)
    {
        this.icon.changeSpriteBase(atlas, nameSprite);
    }
    /// <summary>
    /// 通用图片
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="nameSprite"></param>
    public void changeMeiObjSprite(string atlas, string nameSprite)
    {

        this.icon.changeMeiObjSprite(atlas, nameSprite);

    }

    public void changeOtherObjSprite(string atlas, string nameSprite)
    {

        this.icon.changeOtherObjSprite(atlas, nameSprite);

    }

    /// <summary>
    /// 下载完成，参数是服务器端发来的FBName
    /// </summary>
    /// <param name="fbname"></param>
    /// <param name="texture"></param>
    private void CallbackImageLoadOK(string fbname, Texture2D texture)
    {

        // Textures are matched by name against Fbid, so only the download for this head's current
        // id updates it. Every other head receives the same message and ignores it.
        if (this.Fbid.Equals(texture.name))
        {

            this.Fbname = fbname;
            this.setName(this.Fbname);

            this.setIcon(texture.name);

        }

    }

    public void setJuhua(bool show)
    {
        // A Unity object converts to false when it is missing, so a head without a "JH" child
        // skips this. Showing the spinner hides the name, and hiding it shows the name again.
        if (this.juhua)
        {
            this.juhua.show(show);
            this.setShowName(!show);
        }



    }
    /// <summary>
    /// 显示与否key
    /// </summary>
    /// <param name="show"></param>
    private void setShowName(bool show)
    {
        this.nameLabel.show(show);
    }

    public void setName(string text)
    {
        this.nameLabel.setTxt(text);
    }

    /// <summary>
    /// 后面可以单独设置名字
    /// </summary>
    /// <param name="text"></param>
    public void setHead(ulong accid, string text, bool prename, bool changeIcon)
    {
        // Fbid is cleared first. A missing entry or a monster therefore leaves it empty and falls
        // to resetIcon, while Fbname keeps its previous value.
        this._fbid = string.Empty;
        this._accid = accid;
        EntryPK entry = CharacterManager.Instance.getEntry(this._accid);
        if (entry != null && entry.Type != EntryType.Monster)
        {
            this.Fbname = entry.Name;
            // Other players use their character's FBID. The local player (accid equal to
            // CNetClient.accid) uses MainCharacter.uid instead.
            if (accid != CNetClient.accid)
            {
                this._fbid = ((Character)entry).FBID.ToString();
            }
            else
            {
                this._fbid = MainCharacter.uid;
            }
        }

        if (changeIcon)
        {
            Debug.Log("设置PVP头像，accid=" + accid + ", fbid=" + this._fbid);
            // resetIcon also clears Fbname. For example, an entry with FBID 0 and prename true
            // ends with the label showing only text.
            if (this._fbid != "0" && this._fbid != string.Empty)
            {
                this.setIcon(this._fbid);
            }
            else
            {
                this.resetIcon();
            }
        }




        // When prename is true, text is appended to the Facebook name; otherwise text replaces it.
        if (prename)
            this.setName(this.Fbname + text);
        else
            this.setName(text);

    }




    private void setIcon(string fbid)
    {
        // changeSpriteBase leaves the icon unchanged when the head atlas is null.
        this.icon.changeSpriteBase(Singleton<ImageLoader>.Instance.atlasFBHead, fbid);

    }

    public void resetIcon()
    {
        this.icon.changeOtherObjSprite("UI_P", "game_pvp_touxiang_tuzi_01");
        this.Fbname = string.Empty;
        this.Fbid = string.Empty;
    }

    public void resetIcon2()
    {


        this.icon.changeOtherObjSprite("UI_P", "game_choose_btn_001");
        this.Fbname = string.Empty;
        this.Fbid = string.Empty;

    }

    public void setHead(string fbname, string text)
    {

        // Only Fbname is stored here. The label shows text alone, whatever fbname is.
        if (!this.Fbname.Equals(fbname))
        {

            this.Fbname = fbname;
        }

        this.setName(text);
    }
    public string Fbname
    {
        get { return this._fbname; }
        set { this._fbname = value; }
    }
    public string Fbid
    {
        get { return this._fbid; }
        set { this._fbid = value; }
    }
    public virtual void reset()
    {
        // The animation is stopped before the transform is restored, so it cannot overwrite the
        // restored values.
        this.animationP.StopAnimation();
        this.animationP.transform.localPosition = this.animationPLPos;
        this.animationP.transform.localRotation = this.animationPLRotation;
        this.animationP.transform.localScale = this.animationPLScale;

    }
}
