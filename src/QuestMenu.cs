/*
 * Dialogue screen. Each DataContent message hides the previous content, image and talker objects
 * and shows the new ones from the message. It then writes the text with carriage returns removed
 * and literal backslash-n pairs turned into line breaks, passed through Configur.getLanguage. A
 * click on the menu's own object broadcasts NextContent to request the next entry.
 */
using ProtoCmd;
using UnityEngine;

/// <summary>
/// 任务界面
/// </summary>
public class QuestMenu : MirebexMenu
{
    [SerializeField]
    GameObject rootObj;
    [SerializeField]
    GameObject _imgObj;
    [SerializeField]
    GameObject _talkerObj;
    [SerializeField]
    GameObject _contentObj;
    [SerializeField]
    string _content;
    [SerializeField]
    MirebexLabel _contentLabel;


    protected override void initControl()
    {

    }
    protected override void initOther()
    {

    }
    protected override void initBind()
    {
        // Assigning onClick replaces any earlier handler on this object.
        UIEventListener.Get(this.gameObject).onClick = onClick;
        Messager.AddListener<Data_Content>(MainEType.DataContent.ToString(), (Data_Content o) =>
            {
                // The null checks cover the first message, when no previous object is shown yet.
                if (_contentObj != null)
                {
                    _contentObj.SetActive(false);
                }
                _contentObj = o.contentObj;
                // The new objects are activated without null checks, so every DataContent must
                // supply all three.
                _contentObj.SetActive(true);
                // Each content object must have a "talk_label" child with a MirebexLabel.
                _contentLabel = _contentObj.transform.FindChild("talk_label").GetComponent<MirebexLabel>();
                if (_imgObj != null)
                {
                    _imgObj.SetActive(false);
                }
                _imgObj = o.imgObj;
                _imgObj.SetActive(true);

                if (_talkerObj != null)
                {
                    _talkerObj.SetActive(false);
                }
                _talkerObj = o.talkerObj;
                _talkerObj.SetActive(true);

                // For example, text holding a backslash followed by n becomes two lines, and any
                // carriage return is dropped.
                string content = o.data.Replace("\r", string.Empty).Replace("\\n", "\n");
                _contentLabel.setTxt(Configur.getLanguage(content));
            });

    }

    private void onClick(GameObject go)
    {
        Messager.Broadcast(MainEType.NextContent.ToString());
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
