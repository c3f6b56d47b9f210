/*
 * Holds the EnergyData that Configur returns for one energy type and acts on it: dSkill lowers a
 * PveEnergyManager value, and fSkill adds energy and casts the configured skill.
 */
using UnityEngine;
using System;
[Serializable]
public class EnergyLogic {
	[SerializeField]
	private EnergyData _energy;
	
	public EnergyLogic(Enum_Energy type){
		_energy = Configur.getEnergy(type);
	}
	
	public EnergyData Energy{
		get{
			return _energy;
		}
		set{
			_energy = value;
		}
	}
	
	/// <summary>
	/// A cout of 1 reads Damage[0]; a cout of 0 or one past the list's length is out of range.
	/// </summary>
	public void dSkill(int cout){
		// 扣血
		Singleton<PveEnergyManager>.Instance.dAttSkillVal(-Energy.Damage[cout -1].Val);
	}
	public void fSkill( ){
		// 充能技能
		Singleton<ScoreManager>.Instance.Energy++;
		// 使用技能
		Skill skill = Skill.create(_energy.FSkillId, _energy.FSkillLv, MainCharacter.Instance);
		if(skill != null)
			MainCharacter.Instance.skillM.useSkill(skill, Npc.Instance.UlongID, Vector3.zero);
	}
}
