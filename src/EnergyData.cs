/*
 * Serializable data for one energy item: its type, name, effect type, damage list and score list,
 * plus the id and level of the skill it fires. Unity serializes the private fields through
 * SerializeField, and each property reads or writes its field directly, with no checks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class EnergyData {
	//道具类型
	[SerializeField]
	private Enum_Energy _type;
	[SerializeField]
	private string _name;
	
	//技能id
	[SerializeField]
	private int _fSkillId;
	//技能等级
	[SerializeField]
	private int _fSkillLv;
	
	// 特效类型
	[SerializeField]
	private Enum_Effect _effectType;
	
	// 伤害列表
	[SerializeField]
	private List<CellSkill> _damage = new List<CellSkill>();
	
	// 分数
	[SerializeField]
	private List<int> _scores = new List<int>();
	
	public Enum_Effect EffectType{
		get{
			return _effectType;
		}
		set{
			_effectType = value;
		}
	}
	
	/// <summary>
	/// EnergyLogic.dSkill reads this list at count minus one, so it needs an entry for every count
	/// passed there.
	/// </summary>
	public List<CellSkill> Damage{
		get{
			return _damage;
		}
		set{
			_damage = value;
		}
	}
	
	public List<int> Scores{
		get{
			return _scores;
		}
		set{
			_scores = value;
		}
	}
	
	/// <summary>
	/// EnergyLogic.fSkill passes this id and FSkillLv to Skill.create.
	/// </summary>
	public int FSkillId{
		get{
			return _fSkillId;
		}
		set{
			_fSkillId = value;
		}
	}
	
	public int FSkillLv{
		get{
			return _fSkillLv;
		}
		set{
			_fSkillLv = value;
		}
	}
	
	public string Name{
		get{
			return _name;
		}
		set{
			_name = value;
		}
	}
	public Enum_Energy Type{
		get{
			return _type;
		}
		set{
			_type = value;
		}
	}
}
