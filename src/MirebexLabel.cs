/*
 * Wraps an NGUI label and localises text through Configur.getLanguage. Unless NoKey is set, init
 * treats the label's authored text as a language key: it stores the key and shows its translation.
 * setLanguage can later redisplay that key in another language.
 */
using UnityEngine;

public class MirebexLabel : MirebexControl
{
    [SerializeField]
    private UILabel label;

    [SerializeField]
    private string key;
    [SerializeField]
    private bool noKey;

    
    /// <summary>
    /// 显示在label上的string
    /// </summary>
    public string text
    {
        get
        {
            return this.label.text;
        }
        set
        {
            this.label.text = value;
        }
    }
    /// <summary>
    /// 键
    /// </summary>
    public string Key
    {
        get { return this.key; }
        set { this.key = value; }
    }
    /// <summary>
    /// 直接放text
    /// </summary>
    public bool NoKey
    {
        get { return this.noKey; }
        set { this.noKey = value; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void init()
    {
        base.init();
        this.label = this.GetComponent<UILabel>();

        if (!this.NoKey)
        {
           // The authored text has carriage returns removed and literal backslash-n turned into
           // real line breaks before it is used as the key.
           this.setKeyTxt(this.label.text.Replace("\r", string.Empty).Replace("\\n", "\n"));
        }
    }
    /// <summary>
    /// 设置KeyTxt
    /// </summary>
    /// <param name="s"></param>
    public void setKeyTxt(string s)
    {
        this.key = s;
        this.label.text = Configur.getLanguage(s);
    }
    public void setTxt(string s)
    {
        // Every string passes through getLanguage here, including numbers and counts such as "×5"
        // from setTxtX(5).
        this.label.text = Configur.getLanguage(s);
    }
    public string getTxt()
    {
        return this.label.text;
    }
    public void setTxtX(int val)
    {
        this.setTxt("×" + val);
    }

    public void setTxt(int val)
    {
        this.setTxt(val.ToString());
    }
    public void setTxt(float val)
    {
        this.setTxt(val.ToString());
    }
    /// <summary>
    /// 因为随机一个个置0
    /// </summary>
    /// <param name="s"></param>
    public void setTxt(int s, string deltaT)
    {
        this.setTxt(s + deltaT);
    }
    public void setLanguage(Enum_Language language)
    {
        
        if (!this.NoKey)
        {
            // With NoKey set, the label keeps its current text.
            this.setTxt(Configur.getLanguage(this.key, language));
        }
    }
}
