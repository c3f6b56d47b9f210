/*
 * Shows up to four friend photos in fixed slots to display level progress. init collects the icons
 * and their panels by child name. setHead(list) turns on one slot per friend and fills it with the
 * friend's uid sprite from the shared Facebook head atlas. The remaining slots are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeadFB : MirebexControl
{
    public MirebexAnimation animationP;
    public List<MirebexSprite> iconList;
    public List<UIPanel> tpList;
    public override void init()
    {
        base.init();
        // Both lists are cleared first, so re-running init does not double the four slots.
        this.iconList.Clear();
        this.tpList.Clear();

        for (int i = 0; i < 4; i++)
        {
            MirebexSprite icon = MirebexTool.getChild<MirebexSprite>(this.transform, "lv_fphoto_" + (i + 1));

            UIPanel panel = MirebexTool.getChild<UIPanel>(this.transform, (i + 1).ToString());

            this.iconList.Add(icon);

            this.tpList.Add(panel);
        }


    }

    /// <summary>
    /// Clearing each atlas empties the pictures without hiding the slots.
    /// </summary>
    public void clean()
    {
        foreach (MirebexSprite item in iconList)
        {
            item.Sprite.atlas = null;
        }
    }
    /// <summary>
    /// 显示关卡进度
    /// </summary>
    /// <param name="ls"></param>
    public void setHead(List<ProtoCmd.ResponseFriendStage.FriendStage> ls)
    {
        this.show(true);
        // Friends past the fourth are ignored. A panel without a TweenPosition keeps its
        // visibility, but its icon is still set.
        for (int i = 0; i < this.iconList.Count; i++)//4
        {
            //这个是好友列表
            TweenPosition childtp = this.tpList[i].GetComponent<TweenPosition>();




            if (i < ls.Count)//好友数量
            {
            if (childtp != null)
                {
                    NGUITools.SetActiveSelf(childtp.gameObject, true);
                }

                this.setHead(i, ls[i].uid.ToString());
            }
            else
            {
                if (childtp != null)
                {
                    NGUITools.SetActiveSelf(childtp.gameObject, false);
                }
            }

        }
    }
    public void setHead(int index, string spriteName)
    {
        // These checks only log. The icon update still runs, and changeSpriteBase leaves the icon
        // unchanged when the atlas is null.
        if (ImageLoader.Instance == null)
        {
            Debug.Log("ImageLoader.Instance = null");
        }
        if (ImageLoader.Instance.atlasFBHead == null)
        {
            Debug.Log("ImageLoader.Instance.atlasFBHead = null");

        }
        this.iconList[index].changeSpriteBase(ImageLoader.Instance.atlasFBHead, spriteName);
    }
    public void playAnimation()
    {
        this.animationP.playAnimation(false);
    }
}
