/*
 * Fills one row of a stage score list. init binds the name, rank, score and tip labels and the
 * head sprite by child name. The update overloads show either a bare score or a friend's name,
 * head, rank and score. Names and heads come from FBSocial and ImageLoader's FB head atlas, and
 * the player's own name is used when the uid is theirs.
 */
using ProtoCmd;
using UnityEngine;

public class StageScoreUI : MirebexControl
{
    public MirebexLabel uiname;
    public MirebexLabel uirank;
    public MirebexLabel uiscore;
    public MirebexLabel uiscoreTip;
    public MirebexSprite uisprite;
    public override void init()
    {
        base.init();
        uiname = MirebexTool.getChild<MirebexLabel>(transform, "Label_name");
        uirank = MirebexTool.getChild<MirebexLabel>(transform, "Label_rank");
        uiscore = MirebexTool.getChild<MirebexLabel>(transform, "Label_score");
        uiscoreTip = MirebexTool.getChild<MirebexLabel>(transform, "Label_scoretip");
        uisprite = MirebexTool.getChild<MirebexSprite>(transform, "photo");
    }
    public void changeHeadIcon(string nameAtlas, string nameSprite)
    {
        uisprite.changeOtherObjSprite(nameAtlas, nameSprite);
    }
    public void changeHeadFBIcon(UIAtlas atlas, string nameSprite)
    {
        uisprite.changeSpriteBase(atlas, nameSprite);
    }
    public void update(string score)
    {
        // Score-only form hides the name and rank labels; the other update shows them again.
        uiname.show(false);
        uirank.show(false);
        uiscore.setTxt(score);
    }
    public void update(ResponseFriendSelectedStage.FriendStage data)
    {
        uiname.show(true);
        uirank.show(true);

        //头像、斗士名、分数
        FBFriendData f = Singleton<FBSocial>.Instance.getFriend(data.uid.ToString());        
        // A uid not found in FBSocial keeps whatever name and head the row held before.
        if (f != null)
        {
            uiname.setTxt(f.fbName);
            uisprite.changeSpriteBase(Singleton<ImageLoader>.Instance.atlasFBHead, data.uid.ToString());
        }
        if (MainCharacter.uid.CompareTo(data.uid.ToString()) == 0)
        {
            uiname.setTxt(MainCharacter.name);            
        }
        // On a debug platform the head is set from the FB atlas even without a friend record.
        if (MirebexTool.isDebugPlat())
        {
            uisprite.changeSpriteBase(Singleton<ImageLoader>.Instance.atlasFBHead, data.uid.ToString());
        }
        if (data.uid.ToString().Equals(MainCharacter.uid))
        {
            uiname.setTxt(MainCharacter.name);
        }

        
        // Rank is shown plus one, so a rank of 0 displays as 1.
        uirank.setTxt(data.rank + 1);
        uiscore.setTxt(data.score);
    }

}
