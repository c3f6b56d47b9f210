/*
 * Holds the guide steps, keyed by inductID, that it loads from InductDataManager's list when it is
 * constructed; InductDeal looks steps up here.
 */
using UnityEngine;

using System.Collections.Generic;

public class InductNpc
{
	private MultiDictionary<int,Data_Induct> _inductMap = new MultiDictionary<int, Data_Induct>();
	
	public static InductNpc Instance = null;
	
	public InductNpc()
	{
		// Reading InductDeal.Instance creates that singleton if it does not exist yet, which also
		// registers its Messager listeners.
		if(InductDeal.Instance != null)
		{
			_refreshInductData();
		}
	}
	
	public List<int> getAllQuestID()
	{
		return _inductMap.KeyList;
	}
	
	public Data_Induct getInduct(int questid)
	{
		if(_inductMap.ContainsKey(questid))
		{
			return _inductMap.FindOne(questid);
		}
		return null;
	}
	
	public void removeInductData(int key)
	{
		if(_inductMap.ContainsKey(key))
		{
			_inductMap.Remove(key);
		}
	}
	
	public int getInductDataLength()
	{
		return _inductMap.Count;
	}
	
	private void _reset()
	{
		_inductMap.Clear();
	}
	
	private void _refreshInductData()
	{
		if(InductDataManager.Instance == null)
		{
			return ;
		}
		_reset();
		foreach(Data_Induct data in InductDataManager.Instance.inductList)
		{
			_inductMap.Add(data.inductID,data);
		}
	}
}
