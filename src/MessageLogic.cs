/*
 * Turns a Facebook request record into the text and item icon that a message row shows. All
 * derived fields are filled in by the Data setter.
 */
using UnityEngine;

public class MessageLogic
{
    public MessageUI ui ;
    private FBRequestData _data;
    private string _title = string.Empty;
    private string _message = string.Empty;
    private string _itemIconAtlas = string.Empty;
    private string _itemIconSprite = string.Empty;
    public MessageLogic(MessageUI newUI, FBRequestData data)
    {
        this.ui = newUI;
        Data = data;
    }


    public FBRequestData Data
    {
        get { return _data; }
        set 
        { 
            _data = value;
            // A null request leaves the title, message and icon as they were before.
            if (_data != null)
            {
                PropData prop = Configur.getProp(_data.objid);
                // The icon is updated only when the request's objid matches a prop. Otherwise it
                // keeps its previous value, which starts out empty.
                if (prop != null)
                {
                    ItemIconAtlas = prop.NameAtlas;
                    ItemIconSprite = prop.NameSprite;
                }
                Title = "message from " + _data.fromname;
                // Only the exact string "request" counts as asking for a life. Any other value
                // reads as sending one.
                if (_data.requesttype == "request")
                {
                    Message = "give me one life!";
                }
                else
                {
                    Message = "send you one life!";
                }

            }
        }
    }

    public string Message
    {
        get { return _message; }
        set { _message = value; }
    }

    public string Title
    {
        get { return _title; }
        set { _title = value; }
    }

    public string ItemIconAtlas
    {
        get { return _itemIconAtlas; }
        set { _itemIconAtlas = value; }
    }

    public string ItemIconSprite
    {
        get { return _itemIconSprite; }
        set { _itemIconSprite = value; }
    }
}
