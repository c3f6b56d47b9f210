/*
 * Represents a level's boss monster. It is built from a LevelData, or empty without one, registers
 * itself with CharacterManager and becomes Npc.Instance. Its Hp setter drives the fight display:
 * it derives damage dealt, a star rating from the level's three thresholds and anger, reports
 * damage to ScoreManager and broadcasts a BossHp map. Reaching 0 marks it dead. useSkill casts one
 * of the level's boss skills, chosen at random, at the main character.
 */
using UnityEngine;

public class Npc : EntryPK
{

    public bool dead;
    private int star;
    public static Npc Instance;


    private int _anger;
    private ulong _nextAttackTime;
    private ulong _targetID;
    private EntryType _targetType;


    private LevelData _levelData;


    public Npc()
    {
        Instance = this;
        Type = EntryType.Monster;
        UlongID = 0;
        CharacterManager.Instance.addEntry(this);
    }

    public Npc(LevelData level)
    {
        Instance = this;
        _levelData = level;
        Type = EntryType.Monster;
        UlongID = 0;
        // HP is stored directly rather than through the setter, so spawning computes no stars and
        // sends no BossHp.
        _hp = Armour.encrypt(_levelData.Hp);
        CharacterManager.Instance.addEntry(this);
    }

    public static Npc create(LevelData level)
    {
        if (level == null)
        {
            return new Npc();
        }
        return new Npc(level);
    }
    public void useSkill(int id,int level,Vector3 pos)
    {
        Skill s = skillM.getSkill(id, level, this);
        skillM.useSkill(s, MainCharacter.Instance.UlongID, pos);
        UnityEngine.Debug.Log("npc skill" + id);
    }

    public void useSkill()
    {       
        // Uses the current UI camera's position as the skill position.
        int n = MirebexTool.range(0, _levelData.BossSkills.Count - 1);
        useSkill(_levelData.BossSkills[n].Id, _levelData.BossSkills[n].Lv, (UICamera.currentCamera.transform.position));
    }

    public void update()
    {
    }

    
	public int Hp
    {
        get
        {
          return Armour.decryptor(_hp);
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            //用level的血量来计算百分比

            int breakHp = _levelData.Hp - value;
      
        
            if (breakHp < _levelData.Stars[0])
            {
                Star = 0;
				Singleton<GameLogic>.Instance.LevelLog.Star = 0;
            }
            else if (breakHp >= _levelData.Stars[0] && breakHp < _levelData.Stars[1])
            {
                Star = 1;
            }
            else if (breakHp >= _levelData.Stars[1] && breakHp < _levelData.Stars[2])
            {
                Star = 2;
            }
            else if (breakHp >= _levelData.Stars[2])
            {
                Star = 3;
            }
            float HPprocess = (float)breakHp / _levelData.Hp;

            Singleton<ScoreManager>.Instance.Damage = breakHp; 
            if (value >= 0)
            {
				
                if (dead == false)
                {
                    //计算怒气
                    Anger -= value - Armour.decryptor(_hp);
                    float anger = (float)Anger / _levelData.Anger;
                    bool isBig = Armour.decryptor(_hp) - value > 1 ? true : false;

                    MultiDictionary<string, System.Object> myMD = new MultiDictionary<string, object>();
                    myMD.Add("process", HPprocess);
                    myMD.Add("star", Star);
                    myMD.Add("isBig", isBig);
                    myMD.Add("processAnger", anger);

                    Messager.Broadcast<System.Object>(MainEType.BossHp.ToString(), myMD);

                    // Once the ratio reaches 1, anger resets after the broadcast, so the UI sees a
                    // full bar once. The hit that reaches 0 still broadcasts, because dead is set
                    // only afterwards.
                    if (anger >= 1f)
                    {
                        Anger = 0;
                        anger = 0f;
                    }

                }
                if (value == 0)
                {
                    dead = true;
                }
            }

          _hp = Armour.encrypt(value);
        }
    }

    public ulong TargetID
    {
        get
        {
            return _targetID;
        }
        set
        {
            _targetID = value;
        }
    }

    public EntryType TargetType
    {
        get
        {
            return _targetType;
        }
        set
        {
            _targetType = value;
        }
    }


    public int Star
    {
        get
        {
            return star;
        }
        set
        {
            star = value;
           
        }
    }
    public int Anger
    {
        get
        {
            return _anger;
        }
        set
        {
            _anger = value;
        }
    }
}
