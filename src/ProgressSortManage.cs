/*
 * Keeps the shared ProgressSort in step with the players known to CharacterManager, and broadcasts
 * it under MainEType.Progress after each change. Players arrive from init protos or server
 * progress updates and leave on UserOffline. Every path removes a player's old key before adding a
 * new one, so each accid holds at most one entry.
 */
using UnityEngine;
using ProtoCmd;

public class ProgressSortManage : Singleton<ProgressSortManage>
{
    public ProgressSort _progressSort = new ProgressSort();

    void UpdateProgress()
    {
        _progressSort.FillSortOut();
    }

    public void reset()
    {
        _progressSort.Clear();
    }
    /// <summary>
    /// An entry with both time and progress at 0 takes its accid as the time, so players with no
    /// progress still get distinct keys. Accid 7 becomes key 7 &lt;&lt; 32: it ranks after every
    /// player with progress, and such players are ordered among themselves by accid. The proto
    /// itself is changed.
    /// </summary>
    public void SetProgress(GameProgress proto)
    {     
        for (int i = 0; i < proto.progressdataList.Count; ++i)
        {
            _progressSort.Remove(proto.progressdataList[i].accid);

            if (proto.progressdataList[i].time == 0 && proto.progressdataList[i].progress == 0)
            {
                proto.progressdataList[i].time = (uint)proto.progressdataList[i].accid;
            }
            _progressSort.Add(proto.progressdataList[i].progress, proto.progressdataList[i].time, proto.progressdataList[i].accid);
        }

        UpdateProgress();

        Messager.Broadcast<ProgressSort>(MainEType.Progress.ToString(), _progressSort); 
    }

    public bool AddPlayer(GameInitParamOneUser proto)
    {
       return AddPlayer(proto.userdata);
    }

    /// <summary>
    /// Returns true only when the accid was not registered yet and a new Character was created for
    /// it.
    /// </summary>
    public bool AddPlayer(GameUserInitData proto)
    {
        EntryPK tmp_player = CharacterManager.Instance.getEntry(proto.accid);
        if (tmp_player == null)
        {
            tmp_player = Character.Create(proto);

            AddPlayer(tmp_player);
            return true;
        }
        return false;
    }
    public void AddMainPlayer(BinaryFile proto)
    {

    }

    /// <summary>
    /// The player must be a Character, because the casts below throw otherwise. Until
    /// GameLogic.Instance._gameInitParam is set, the ranking is neither rebuilt nor broadcast here;
    /// the next SetProgress or DelPlayer does both.
    /// </summary>
    public void AddPlayer(EntryPK player)
    {
        if (player == null)
        {
            return;
        }

        EntryPK tmp_player = CharacterManager.Instance.getEntry(player.UlongID);
        if (tmp_player == null)
        {
            CharacterManager.Instance.addEntry(player);
            _progressSort.Remove(player.UlongID);

            if (((Character)player).Process == 0 && ((Character)player).OkTime == 0)
            {
                ((Character)player).OkTime = (uint)player.UlongID;
            }
            _progressSort.Add(((Character)player).Process, ((Character)player).OkTime, player.UlongID);

            if (GameLogic.Instance._gameInitParam != null)
            {
                UpdateProgress();
                Messager.Broadcast<ProgressSort>(MainEType.Progress.ToString(), _progressSort); 
            }
        }
    }

    public void DelPlayer(UserOffline proto)
    {
        DelPlayer(proto.accid);
    }

    /// <summary>
    /// An unknown accid changes nothing and sends no broadcast.
    /// </summary>
    public void DelPlayer(ulong accid)
    {
        EntryPK tmp_player = CharacterManager.Instance.getEntry(accid);
        if (tmp_player != null)
        {
            CharacterManager.Instance.removeEntry(tmp_player);
            _progressSort.Remove(tmp_player.UlongID);
            UpdateProgress();
            Messager.Broadcast<ProgressSort>(MainEType.Progress.ToString(), _progressSort);
        }
    }
}
