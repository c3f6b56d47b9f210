/*
 * Runs the in-game guide (tutorial) flow as a lazily created singleton whose constructor
 * subscribes to Messager events. An ActiveNpc id starts a guide step from InductNpc, pauses the
 * game and broadcasts its content lines one at a time as NextContent arrives. Once the last line
 * has passed, a talk-only step finishes at once. A click step instead waits in _workMap until
 * ClickTarget reports the matching object. Finishing records the id in MainCharacter's done map,
 * broadcasts InductOK the first time, unpauses the game and chains into the step's nextInduct, or
 * resets when there is none.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  引导处理
/// </summary>
public class InductDeal
{
	/// <summary>
	/// Both menu fields end up holding the QuestMenu from MenuManager, and reset hides both of
	/// them.
	/// </summary>
	private QuestMenu uiInduct = null;
	public MirebexMenu inductMenu = null;
	private Data_Induct _curTalkQuest = null;
	private INDUCTSTATE _curTalkState = INDUCTSTATE.NONE;
	/// <summary>
	/// 1-based index of the content line on screen; 0 means no step is running.
	/// </summary>
	private int _curTalkContentID = 0;

	private KeyCode clearAllKeyCode = KeyCode.F10;
	
	//当前正在进行中的引导
	private MultiDictionary<int,byte> _workMap = new MultiDictionary<int, byte>(); 
	
	public InductDeal()
	{
		Messager.AddListener<int>(MainEType.ActiveNpc.ToString(),_callbackActiveNpc);
		Messager.AddListener(MainEType.NextContent.ToString(),_callbackNextContent);
		Messager.AddListener<GameObject>(MainEType.ClickTarget.ToString(),_callbackClickTarget);
	}
	
	private static InductDeal _instance = null;
	public INDUCTSTATE CurTalkState
	{
		get
		{
			return _curTalkState;
		}
		// Only START and DONE change the game's pause flag; setting NONE leaves IsStop as it was.
		set
		{
			_curTalkState = value;
			if(_curTalkState == INDUCTSTATE.START)
			{
				Debug.Log("引导开始状态，设置暂停");
				Singleton<GameLogic>.Instance.IsStop = true;
			}
			else if(_curTalkState == INDUCTSTATE.DONE)
			{
				Debug.Log("引导完成状态，取消暂停");
				Singleton<GameLogic>.Instance.IsStop = false;
			}
		}
	}
	
	public static InductDeal Instance
	{
		get{
			if(_instance == null)
			{
				_instance = new InductDeal();
			}
			return _instance;
		}
	}

	class CurTarget
	{
		public INDUCTTARGETTYPE type = INDUCTTARGETTYPE.NONE;
		public string name = string.Empty;
	}


	//清空引导信息
	public void clearAll()
	{
		// GetKeyDown is true only on the frame F10 goes down, so this does something only if it is
		// called every frame.
		if (Input.GetKeyDown(clearAllKeyCode))
		{
			_workMap.Clear();
			MainCharacter.Instance.InductDoneMap.Clear();
			reset();
			Debug.Log ("清除任务记录");
		}
	}
	
	//添加当前的任务
	private void _addWorkMap(int id)
	{
		_workMap.Add(id,0);
	}
	
	//移除当前的任务
	private void _delWorkMap(int id)
	{
		if(_workMap.ContainsKey(id))
		{
			_workMap.Remove(id);
		}
	}
	
	//添加完成了的任务
	private void _addDoneMap(int id)
	{
		if(MainCharacter.Instance.InductDoneMap.ContainsKey(id) == false)
		{
			MainCharacter.Instance.InductDoneMap.Add(id,0);
			Messager.Broadcast<int>(MainEType.InductOK.ToString(),id);
		}
		
		CurTalkState = INDUCTSTATE.DONE; 
	}
	
	/// <summary>
	/// A click counts only after the step's talk has ended, which is what puts its id into
	/// _workMap, and only when the clicked object equals the step's target.
	/// </summary>
	private bool _checkTargetHasDone(int questID , UnityEngine.GameObject obj)
	{

		if(_workMap.ContainsKey(questID) == false)
			return false;
		
		if(_curTalkQuest.hasTarget() && _curTalkQuest.getTarget().Equals(obj))
		{
			return true;
		}
		return false;
	}

	private bool _checkTargetHasDone(int questID , Rect rt)
	{
		if(_workMap.ContainsKey(questID) == false)
			return false;
		
		if(_curTalkQuest.hasTarget())
		{
			if(_curTalkQuest.getRect().Equals(rt))
			{
				return true;
			}
		}

		return false;
	}
	
	private void _callbackActiveNpc(int id)
	{
		if(InductNpc.Instance == null)
		{
			CurTalkState = INDUCTSTATE.NONE;
			return ;
		}
			
		// A step counts as done if it is in the local done map or in the server's saved list, so a
		// finished guide is not replayed after login.
		if( MainCharacter.Instance.InductDoneMap.ContainsKey(id)  || Singleton<MainNetData>.Instance.hasInduct(id) )
		{
			CurTalkState = INDUCTSTATE.DONE;
			return ;
		}
		
		Data_Induct _quest = InductNpc.Instance.getInduct(id);
		// A step with no content line can't be shown, so it neither starts nor pauses the game.
		if(_quest == null || _quest.getContentLen() == 0)
		{
			CurTalkState = INDUCTSTATE.NONE;
			return ;
		}
		
		CurTalkState = INDUCTSTATE.START;
		_viewNewInduct(_quest);
	}
	
	private void _callbackNextContent()
	{
		if(_curTalkQuest == null)
			return ;
		
		_curTalkContentID++;

		if(_curTalkContentID > _curTalkQuest.getContentLen())
		{
			CurTalkState = INDUCTSTATE.DONE;
			
			// CurTalkState was set to DONE just above, so this case always runs and returns before
			// the content lookup below: a talk ends here, a click step waits for its click.
			switch(CurTalkState)
			{
			case INDUCTSTATE.DONE:
				_catchNewQuest(_curTalkQuest);
				return ;
			}
		}

		Data_Content _mContent = _curTalkQuest.getContent(_curTalkContentID);
		if(_mContent == null)
			return ;
		
		Messager.Broadcast<Data_Content>(MainEType.DataContent.ToString(),_mContent);
	}
	
	private void _callbackClickTarget(GameObject obj)
	{
		if(_curTalkQuest == null)
			return ;
		
		// Clicks are ignored unless the current step is a CLICK_TARGET step.
		if(_curTalkQuest.InductType == INDUCTTYPE.CLICK_TARGET && _checkTargetHasDone(_curTalkQuest.inductID,obj))
		{
			_finishQuest(_curTalkQuest);
		}
	}

	private void _callbackClickRect(Rect rt)
	{
		if(_curTalkQuest == null)
			return ;
		
		if(_curTalkQuest.InductType == INDUCTTYPE.CLICK_RECT && _checkTargetHasDone(_curTalkQuest.inductID,rt))
		{
			_finishQuest(_curTalkQuest);
		}
	}

	private void _viewNewInduct(Data_Induct quest)
	{
		if(quest == null)return ;
		Data_Content _mContent = quest.getContent(1);
		if(_mContent == null) return ;
		
		_curTalkQuest = quest;
		_curTalkContentID = 1;

		if(inductMenu == null)
		{
			inductMenu = Singleton <MenuManager>.Instance.getMenu <QuestMenu>();
			inductMenu.show(true);
		}
		
		uiInduct = Singleton <MenuManager>.Instance.getMenu <QuestMenu>();
		uiInduct.show(true);

		Messager.Broadcast<Data_Content>(MainEType.DataContent.ToString(),_mContent);
	}
	
	private void _catchNewQuest(Data_Induct quest)
	{
		if(quest.InductType == INDUCTTYPE.ONLY_TALK)
		{
			_finishQuest(quest);
		}
		else
		{
			_addWorkMap(quest.inductID);
		}
	}

	private void _finishQuest(Data_Induct quest)
	{
		
		_delWorkMap(quest.inductID);
		_addDoneMap(quest.inductID);
	
		// _addDoneMap has just set DONE, so the next step is always tried, and the UI is reset
		// only when no next step starts.
		if(CurTalkState != INDUCTSTATE.START && _activeNextQuest(quest) == false)
		{
			reset();
		}
	}
	
	private bool _activeNextQuest(Data_Induct quest)
	{
		if (quest == null)
			return false;
			
		// A nextInduct of 0 marks the last step of a chain.
		if (quest.inductData.nextInduct == 0)
			return false;

        // Reusing the activation path means the next step is skipped when it is already done or
        // unknown; only a step that started counts as active.
        _callbackActiveNpc(quest.inductData.nextInduct);

		return CurTalkState == INDUCTSTATE.START;
	}

	//完成后，重置数据，准备下一次使用
	public void reset()
	{
		_curTalkQuest = null;
		_curTalkContentID = 0;
		// Clearing the state here does not unpause the game; that already happened when
		// _addDoneMap set DONE.
		CurTalkState = INDUCTSTATE.NONE;
		if(uiInduct != null)
		{
			uiInduct.show(false);
		}
		if(inductMenu!=null)
		{
			inductMenu.show(false);
		}
    }

}
