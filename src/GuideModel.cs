/*
 * Serializable data for guide steps, edited in the Inspector. Each Data_Induct holds an ID and a
 * Data_InductChild. The child holds the step's type, state, target object, next step ID and an
 * ordered list of content entries (text plus scene objects and a placement). Data_Induct's
 * accessors read through to that child.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Data_Content
{
    public enum Alignment { Position = 0, Object = 1 }

    public string data = string.Empty;
    public GameObject contentObj;
    public GameObject talkerObj;
    public GameObject imgObj;
    public GameObject maskObj;
    public Vector3 pos;
    public Alignment align;

    /// <summary>
    /// Private without SerializeField, so Unity's serializer does not store these; they hold values
    /// only at runtime.
    /// </summary>
    private float _posX;
    private float _posY;
    private float _posZ;

    /// <summary>
    /// HideInInspector keeps the flag serialized but off the default Inspector view.
    /// </summary>
    [HideInInspector]
    public bool delete = false;
    [HideInInspector]
    public bool showdelete = false;
}

[Serializable]
public class Data_InductChild
{
    public INDUCTTYPE type;
    public INDUCTSTATE state = INDUCTSTATE.START;
    public List<Data_Content> contentList = new List<Data_Content>();
    public GameObject targetObj;
    public int nextInduct;

    private List<Data_Content> _delContentList = new List<Data_Content>();
}

[Serializable]
public class Data_Induct
{
    public int inductID;
    public Data_InductChild inductData = new Data_InductChild();
    /// <summary>
    /// Not serialized, so after loading it stays an empty Rect until setRect is called.
    /// </summary>
    private Rect needRt;
    public bool show = true;
    [HideInInspector]
    public bool delete = false;
    [HideInInspector]
    public bool showdelete = false;

    public Data_Content getContent(int index)
    {
        // The index is one-based: getContent(1) returns the first entry, and 0 or any value above
        // the count throws ArgumentOutOfRangeException.
        return inductData.contentList[index - 1];
    }

    public int getContentLen()
    {
        return inductData.contentList.Count;
    }

    public bool hasTarget()
    {
        // Only the two click types count as having a target; every other type returns false even
        // when targetObj is set.
        if (inductData.type == INDUCTTYPE.CLICK_RECT || inductData.type == INDUCTTYPE.CLICK_TARGET)
        {
            return true;
        }
        return false;
    }
    public GameObject getTarget()
    {
        return inductData.targetObj;
    }

    public INDUCTTYPE InductType
    {
        get
        {
            return inductData.type;
        }
    }

    public Rect getRect()
    {
        return needRt;
    }

    public void setRect(Rect rt)
    {
        needRt = rt;
    }
}
