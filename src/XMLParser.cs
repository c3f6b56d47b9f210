using UnityEngine;
using System;
using System.IO;
using System.Xml; 

public class XMLParser
{	
	private XmlDocument _doc = new XmlDocument();

	public XMLParser()
	{
	}

	public void Destroy()
	{
		final();
	}

	public bool initXMLData(string data)
	{
		MemoryStream stream = new MemoryStream(MirebexTool.stringToBytes(data));
		_doc.XmlResolver = null;
		_doc.Load(stream);

		stream.Close();
		stream = null;
		return true;
	}
	
	public void final()
	{
        _doc = null;
	}

	/**
	取得讀取檔案的根節點
	參數: rootName -- TAG名稱
	傳回: XML Node Pointer
	*/
	public XmlNode getRootNode(string rootName)
	{
        if (_doc == null) return null;

		XmlNode rootNode = _doc.DocumentElement; // 一般XML檔中, 只會有一個document element,作為root Node

		if(rootName.Length != 0)
		{
			while(rootNode != null)
			{
				if(string.Compare(rootNode.Name,rootName) == 0)
					break;

				rootNode = rootNode.NextSibling;
			}
		}

		return  rootNode;
	}

	/**
	取得該節點的子節點
	參數1: parentNode -- 父節點
	參數2: childName  -- 子節點的名稱
	傳回: 子節點的 XML Node Pointer
	*/
	public XmlNode getChildNode(XmlNode parentNode , string childName)
	{
        if (parentNode == null) return null;

		XmlNode childNode = parentNode.FirstChild;

		if(childName.Length != 0)
		{
			while(childNode != null)
			{
				if(string.Compare(childNode.Name,childName) == 0)
					break;

				childNode = childNode.NextSibling;
			}
		}

		return childNode;
	}

	/**
	取得同層下個節點的名稱
	參數1&2: node -- 指標所在的節點
	         nextName  -- 下個節點的名稱
	傳回: 子節點的 XML Node Pointer
	*/
	public XmlNode getNextNode(XmlNode node , string nextName)
	{
		if(node == null)
			return null;

		XmlNode nextNode = node.NextSibling;

		if(nextName.Length != 0)
		{
			while(nextNode != null)
			{
				if(string.Compare(nextNode.Name,nextName) == 0)
					break;

				nextNode = nextNode.NextSibling;
			}
		}

		return nextNode;
	}

	/**
	取得該節點的同名節點數
	參數: 1 -- 父節點
	参数: 2 -- 同名节点的名称
	传回: 同名節點數 uint32
	*/
	public UInt32 getChildNodeNum(XmlNode parentNode , string childName)
	{
		UInt32	count = 0;

		if(parentNode != null)
		{
			XmlNode childNode = parentNode.FirstChild;

			if(childName.Length != 0)
			{
				while(childNode != null)
				{
					if(string.Compare(childNode.Name,childName) == 0)
						count++;

					childNode = childNode.NextSibling;
				}
			}
		}

		return count;
	}

	/**
	取得該節點的屬性
	參數1: 需展開的節點
	傳回: 該節點的屬性 Poniter
	*/
	public XmlAttribute getNodePropFirst(XmlNode node)
	{
        if (node == null || node.Attributes.Count == 0)
        {
            return null;
        }
        else
        {
            return node.Attributes[0];
        }
    }

	/**
	取得該節點的下個屬性
	參數1: 需展開的節點
	傳回: 該節點的下個屬性 Poniter
	*/
	public XmlAttribute getNodePropNext(XmlAttribute attr)
	{
		if(attr == null)
			return null;

        return (XmlAttribute)attr.NextSibling;
	}

	/**
	取得節點屬性字串類型
	參數1: 節點
	參數2: TAG名稱
	回傳: 屬性 Value string
	*/
	public string getNodePropStr(XmlNode node , string propName)
	{
		if(node == null)
			return "";

        XmlElement xmlele = (XmlElement)node;

        return xmlele.GetAttribute(propName);
	}

	/**
	取得節點屬性整數類型
	參數1: 節點
	參數2: TAG名稱
	回傳: 屬性 Value int
	*/
	public int getNodePropInt(XmlNode node , string propName)
	{
		if(node == null)
		{
			return 0;
		}

        XmlElement xmlele = (XmlElement)node;
        string att = xmlele.GetAttribute(propName);

        // An absent attribute reads as an empty string and gives 0.
        if (att.Length > 0 && att.LastIndexOf('.') == -1)
        {
            return int.Parse(att);
        }

        return 0;
	}

	/**
	取得節點屬性浮點數類型
	參數1: 節點
	參數2: TAG名稱
	回傳: 屬性 Value float
	*/
	public float getNodePropFloat(XmlNode node , string propName)
	{
		if(node == null)
		{
			return 0.0f;
		}

        XmlElement xmlele = (XmlElement)node;
        string att = xmlele.GetAttribute(propName);
        if (att.Length == 0)
        {
            return 0.0f;
        }

        // The file's decimal point is a dot, whatever the device's locale.
        return float.Parse(att, System.Globalization.CultureInfo.InvariantCulture);
    }    
}
