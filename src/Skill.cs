/*
 * Skill pairs a configured skill level with CD, Value and Duration copies that callers may
 * override, plus a list of live ObjSkill instances. Each ObjSkill is one active cast: its
 * constructor takes a talent-fixed duration and starts the effect, oneTimer counts it down and
 * ends it, and update animates camera effects. Shared camera components are added when
 * objSkillList is empty and removed when its count is 1. So an ObjSkill must be started before it
 * joins the list and ended before it leaves, as Skill.oneTimer and removeAllObjSkill do.
 */
using System.Collections.Generic;
using ProtoCmd;
using System;
using UnityEngine;

public class ObjSkill
{
    /// <summary>
    /// Remaining duration, counted in oneTimer calls.
    /// </summary>
    public float time;
    public Skill skill;
    public System.Object obj;

	private float DeltaTime;
	/// <summary>
	/// -1 means idle, 0 means easing from max to min, and 1 means easing from min to max. suoFang
	/// returns 0 while it is -1.
	/// </summary>
	private int _suo = -1;
	
    public ObjSkill(Skill s)
    {
        skill = s;
        setTime();
        start(Vector3.zero);

    }

    public ObjSkill(Skill s, Vector3 pos)
    {
        skill = s;
        setTime();
        start(pos);
    }

    public void setTime()
    {
        time = MainCharacter.Instance.talentFix(skill, TalentFixType.DURATION);
    }

    public bool oneTimer()
    {
        time--;
        if (time <= 0)
        {
            end();
            return true;
        }
        return false;
    }

    public void start(Vector3 pos)
    {
        switch (skill.Data.SkillKind)
        {
            case SkillKind.Npc_Blind:
                obj = EffectTool.creatEffect(pos, Enum_Effect.YanWu);
                break;
            case SkillKind.Npc_Slow:
                obj = EffectTool.creatEffect(pos, Enum_Effect.Npc_Slow);
                // Only the first live instance widens the draggable camera's x scale by the
                // talent-fixed value; end sets it back to 960 when the last one finishes.
                if(skill.objSkillList.Count == 0)
				{
					Debug.Log("start " + skill.objSkillList.Count);
                    UIDraggableCamera uidc = UICamera.currentCamera.GetComponent<UIDraggableCamera>();
                    uidc.scale = new Vector2(uidc.scale.x +MainCharacter.Instance.talentFix(skill, TalentFixType.VALUE),uidc.scale.y);
				}
                break;           
            case SkillKind.Npc_ChangeItemState:
                RandObjXuan(Singleton<MeiObjManager>.Instance.AllTotalObjList, (int)MainCharacter.Instance.talentFix(skill, TalentFixType.VALUE));
                break;

			case SkillKind.Fisheye:
				if(skill.objSkillList.Count == 0)
				{
					Fisheye fe = UICamera.currentCamera.gameObject.AddComponent<Fisheye>();
					fe.fishEyeShader = Shader.Find ("Hidden/FisheyeShader"); 
				}
				// Every live instance drives the shared effect, so a later one never writes 0 to it.
				Suo = 0;
			break; 
			case SkillKind.GrayscaleEffect:
				if(skill.objSkillList.Count == 0)
				{	
					GrayscaleEffect fe = UICamera.currentCamera.gameObject.AddComponent<GrayscaleEffect>();
					fe.shader = Shader.Find ("Hidden/Grayscale Effect"); 
				}			
			break;	
			case SkillKind.SepiaToneEffect:
				if(skill.objSkillList.Count == 0)
				{	
					SepiaToneEffect fe = UICamera.currentCamera.gameObject.AddComponent<SepiaToneEffect>();
					fe.shader = Shader.Find ("Hidden/Sepiatone Effect"); 
				}
			break;
			case SkillKind.TwirlEffect:
				if(skill.objSkillList.Count == 0)
				{	
					TwirlEffect fe = UICamera.currentCamera.gameObject.AddComponent<TwirlEffect>();
					fe.shader = Shader.Find ("Hidden/Twirt Effect Shader"); 
					fe.radius = new Vector2(0.3f,0.3f);
					fe.center = new Vector2(0.5f,0.5f);
				}
				Suo = 0;
			break;
			case SkillKind.Vignetting:
				if(skill.objSkillList.Count == 0)
				{
					Vignetting vig = UICamera.currentCamera.gameObject.GetComponent<Vignetting>();
					vig.enabled = true;
				}
				Suo = 0;
			break;
        }
    }

	public int Suo
	{
		get
		{
			return _suo;
		}
		set
		{
			_suo = value;
			DeltaTime = 0;
		}
	}
	
	/// <summary>
	/// DeltaTime grows by deltaTime/speed, so one sweep takes speed seconds. Lerp clamps at 1 and
	/// hits the end value exactly, which flips direction and resets DeltaTime. For Vignetting
	/// (6..10, speed 1), intensity reaches 8 after 0.5 s and 6 after 1 s, then climbs back: a 2 s
	/// cycle.
	/// </summary>
	private float suoFang(float min,float max,float speed)
	{
		float value = 0;
		DeltaTime += Time.deltaTime / speed;
		if(Suo == 0)
		{                 
			value = Mathf.Lerp(max, min, DeltaTime);
			if (value == min)
            {
                Suo = 1;
            }
		}
		else if(Suo == 1)
		{
			value = Mathf.Lerp(min, max, DeltaTime);
			if (value == max)
            {
                Suo = 0;
            }
		}
		return value;
	}
	
    public void update()
    {
        switch (skill.Data.SkillKind)
        {			
			case SkillKind.Vignetting:
				Vignetting vig = UICamera.currentCamera.gameObject.GetComponent<Vignetting>();
				
            	vig.intensity = suoFang(6,10,1);
			break;           
			case SkillKind.TwirlEffect:
				TwirlEffect teg = UICamera.currentCamera.gameObject.GetComponent<TwirlEffect>();
				
				teg.angle = suoFang(-60,60,1.5f);
			break;  
			case SkillKind.Fisheye:
				Fisheye fe = UICamera.currentCamera.gameObject.GetComponent<Fisheye>();
                 
                 fe.strengthX = suoFang(-0.15f, 0.15f, 1);
			break;  
		}		
	}
    public void end()
    {
        switch (skill.Data.SkillKind)
        {
            case SkillKind.Npc_Blind:
                // Instances of these kinds are removed while still counted, so a count of 1 means
                // this is the last one and the shared component can go.
                GameObject.Destroy(((MirebexEffect)obj).gameObject);
                break;
            case SkillKind.Npc_Slow:
                GameObject.Destroy(((MirebexEffect)obj).gameObject);
                if(skill.objSkillList.Count == 1)
				{
					Debug.Log("end " + skill.objSkillList.Count);
                    UIDraggableCamera uidc = UICamera.currentCamera.GetComponent<UIDraggableCamera>();
                    uidc.scale = new Vector2(960, uidc.scale.y);
				}
                break;          
            case SkillKind.Npc_ChangeItemState:
                List<ObjLogic> l = obj as List<ObjLogic>;
                foreach (ObjLogic item in l)
                {
                    item.setChange(false);
                }
                break;

			case SkillKind.Fisheye:
				Fisheye fi = UICamera.currentCamera.gameObject.GetComponent<Fisheye>();
				if(skill.objSkillList.Count == 1)
				{ 
					GameObject.Destroy(fi);
				}
				break;
			case SkillKind.GrayscaleEffect:
				GrayscaleEffect gsf = UICamera.currentCamera.gameObject.GetComponent<GrayscaleEffect>();
				if(skill.objSkillList.Count == 1)
				{ 
					GameObject.Destroy(gsf);
				}
				break;
			case SkillKind.SepiaToneEffect:
				SepiaToneEffect stf = UICamera.currentCamera.gameObject.GetComponent<SepiaToneEffect>();
				if(skill.objSkillList.Count == 1)
				{ 
					GameObject.Destroy(stf);
				}
				break;
			case SkillKind.TwirlEffect:
				TwirlEffect twf = UICamera.currentCamera.gameObject.GetComponent<TwirlEffect>();
				if(skill.objSkillList.Count == 1)
				{ 
					GameObject.Destroy(twf);
				}
				break;
			case SkillKind.Vignetting:
				Vignetting vig = UICamera.currentCamera.gameObject.GetComponent<Vignetting>();
				if(skill.objSkillList.Count == 1)
				{ 
					vig.enabled = false;
				}
				break;
            
        }
    }

    /// <summary>
    /// Chooses only among objects not yet changed, marks the chosen ones changed and stores them in
    /// obj so that end can revert them. The count comes from the talent-fixed value.
    /// </summary>
    public void RandObjXuan(List<ObjLogic> _totalObj, int cout)
    {
        List<ObjLogic> aPL = new List<ObjLogic>();
        foreach (var item in _totalObj)
        {
            if (!item.IsChange)
            {
                aPL.Add(item);
            }
        }



        List<int> ltn = MirebexTool.range(0, aPL.Count - 1, (int)MainCharacter.Instance.talentFix(skill, TalentFixType.VALUE));
        List<ObjLogic> retList = new List<ObjLogic>();
        foreach (var item in ltn)
        {
            retList.Add(aPL[item]);
            aPL[item].setChange(true);
        }
        obj = retList;
    }
}

public class Skill
{
    private int _cd;
    private float _value;
    private int _duration;
    private Configur_Skill _data;
    private EntryPK _master;
    private ulong _lastUseTime;

    public List<ObjSkill> objSkillList = new List<ObjSkill>();

    public Skill()
    {
    }

    public Skill(Configur_Skill d, EntryPK m)
    {
        Master = m;
        _lastUseTime = 0;
        setData(d);
    }

    public void addObjSkill(ObjSkill os)
    {
        objSkillList.Add(os);
    }

    public ObjSkill getObjSkillFirst()
    {
        if(objSkillList.Count == 0)
        {
            return null;
        }
        return objSkillList[0];
    }

    public void removeAllObjSkill()
    {
        // Decrementing i after RemoveAt keeps the index on the next element, so every instance is
        // ended, and each end still sees itself in the list.
        for (int i = 0; i < objSkillList.Count; i++)
        {
            objSkillList[i].end();
            objSkillList.RemoveAt(i);
            i--;
        }
    }

    public void oneTimer()
    {
        // oneTimer ends an instance before it is removed, so end's count checks include it.
        for (int i = 0; i < objSkillList.Count; i++)
        {
            if (objSkillList[i].oneTimer())
            {
                objSkillList.RemoveAt(i);
                i--;
            }
        }
    }
    public void skillsUpdate()
    {
        foreach (var item in objSkillList)
        {
            item.update();
        }
    }

    /// <summary>
    /// Classifies a kind by its position in the enum: below ForeverRateMax it is a percentage
    /// talent, below ForeverNumberMax a flat one, and anything else an active skill.
    /// </summary>
    public static SkillKind SkillKindType(SkillKind k)
    {
        if ((int)k < (int)SkillKind.ForeverRateMax)
        {
            return SkillKind.ForeverRateMax;
        }
        else if ((int)k < (int)SkillKind.ForeverNumberMax)
        {
            return SkillKind.ForeverNumberMax;
        }
        return SkillKind.ActiveMax;
    }

    /// <summary>
    /// Fails if there is no next level in config or no master. A main character must pay next.Gold
    /// through the clamped Gold setter and fails without paying when short; other masters upgrade
    /// for free. setData then resets any CD, Value or Duration overrides.
    /// </summary>
    public bool upgrade()
    {
        Configur_Skill next = Configur.getSkill(Data.Id, Data.Lv + 1);
        if (next == null)
        {
            return false;
        }
        if (Master == null) //技能如果没有master代表是boss技能，不通过主角升级由和服务器通信进行技能升级。
        {
            return false;
        }
        if (Master.isMain())
        {
            MainCharacter mc = (MainCharacter)Master;
            if (mc.Gold < next.Gold)
            {
                return false;
            }
            mc.Gold += -next.Gold;     
        }
        setData(next);
        return true;
    }
    private void setData(Configur_Skill d)
    {
        Data = d;
        CD = Data.TimeCD;
        Value = Data.Value;
        Duration = Data.TimeDuration;
    }

    public static Skill create(int id, int level, EntryPK m)
    {
        
        Configur_Skill d = Configur.getSkill(id, level);

        if (d == null)
        {
            return null;
        }
        return new Skill(d, m);
    }

	/// <summary>
	/// 检查冷却时间
	/// </summary>
	/// <returns>true可以使用</returns>
    public bool canUse()
    {
        // A successful check also stamps the use time, so calling it consumes the cooldown. With
        // CD 3000 and a use at 10000 ms, calls return false until 13000.
        if (GameApp.CurrentTime.Msecs - _lastUseTime < (ulong)CD)
        {
            return false;
        }
        _lastUseTime = GameApp.CurrentTime.Msecs;
        return true;
    }

    public Configur_Skill Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
        }
    }

    public int CD
    {
        get
        {
            return _cd;
        }
        set
        {
            _cd = value;
        }
    }
    public float Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    public int Duration
    {
        get
        {
            return _duration;
        }
        set
        {
            _duration = value;
        }
    }

    public EntryPK Master
    {
        get
        {
            return _master;
        }
        set
        {
            _master = value;
        }
    }
}
