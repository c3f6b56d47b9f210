/*
 * Keeps the on-screen list of Facebook app requests for the player. A RequestFBMsg broadcast
 * fetches the pending requests through FBUtils. Each request whose id is not yet in
 * MainCharacter.Instance.RequestDoneMap gets a cloned MessageUI in messageGird: the ask template
 * for type "request", the gift template for any other type. MessageSelected broadcasts and the
 * check-all box decide which entries the accept button handles. Accepting marks the id with 0 in
 * RequestDoneMap and deletes the request from Facebook, either at once or after a reply has gone
 * out; a confirmed delete stores 1, and ids still short of 1 are deleted again on the next fetch.
 * init must run before any of these events can reach the class.
 */
using Prime31;
using ProtoCmd;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MessageManager : Singleton<MessageManager>
{
    public MessageUI askBaseUI;
    public MessageUI giftBaseUI;
    public MirebexButton messageAccept;
    public MirebexCheckBox messageCheckAll;
    /// <summary>
    /// True while the check-all box is ticked; the accept button then handles every listed entry
    /// instead of only the ids in _selectedMessage.
    /// </summary>
    private bool _messageCheckAll = false;
    private bool _isSending = false;
    /// <summary>
    /// Listed requests keyed by requestid; each MessageLogic holds both the cloned UI and the
    /// request data, and this map's count is what the FBMsgCount broadcasts report.
    /// </summary>
    private MultiDictionary<string, MessageLogic> _messageMap = new MultiDictionary<string, MessageLogic>();
    private MultiDictionary<string, MessageLogic> _inboxMap = new MultiDictionary<string, MessageLogic>();
    /// <summary>
    /// Used as a set of selected requestids; the stored byte is always 0 and is never read.
    /// </summary>
    private MultiDictionary<string, byte> _selectedMessage = new MultiDictionary<string, byte>();
    public UIGrid messageGird;
    public UIGrid inboxGird;
    public void init()
    {
        Messager.AddListener<bool, string>(MainEType.MessageSelected.ToString(), new Callback<bool, string>(_cbMessageSelected));
        Messager.AddListener(MainEType.RequestFBMsg.ToString(), new Callback(_cbRequestMsg));
        UIEventListener.Get(messageAccept.gameObject).onClick = _onClickMessageAccept;
        UIEventListener.Get(messageCheckAll.gameObject).onActivate = _onSelectMessageCheckAll;
    }
    /// <summary>
    /// Runs only on a debug platform, and replaces the listed entries with two fixed sample
    /// requests, one for each template, skipping any whose id is already in RequestDoneMap. It runs
    /// at the start of every fetch, so the samples stay on screen without a valid session, while a
    /// successful fetch clears them again in _responseMessageData.
    /// </summary>
    public void testData()
    {
        if (!MirebexTool.isDebugPlat())
        {
            return;
        }
        if (MainCharacter.Instance == null)
        {
            return;
        }
        foreach (var item in _messageMap.ValueOneList)
        {
            UnityEngine.GameObject.Destroy(item.ui.gameObject);
        }
        _messageMap.Clear();

        if (!MainCharacter.Instance.RequestDoneMap.ContainsKey("413626595404263_100000000000002"))
        {
            FBRequestData request = new FBRequestData();
            request.requestid = "413626595404263_100000000000002";
            request.fromuid = "100000000000001";
            request.fromname = "Test Sender";
            request.touid = "100000000000002";
            request.toname = "Test Receiver";
            request.appid = "YOUR_FACEBOOK_APP_ID";
            request.appname = "OutTest";
            request.objid = 204;
            request.requesttype = "request";
            request.message = "My Great Request";

            MessageUI ui = MirebexTool.Clone(askBaseUI);
            MessageLogic logic = new MessageLogic(ui, request);
            ui.updateData(logic);
            _messageMap.Add(request.requestid, logic);

            ui.transform.parent = messageGird.transform;
            ui.transform.localScale = Vector3.one;
            ui.show(true);
        }
        if (!MainCharacter.Instance.RequestDoneMap.ContainsKey("413626595404264_100000000000002"))
        {
            FBRequestData request = new FBRequestData();
            request.requestid = "413626595404264_100000000000002";
            request.fromuid = "100000000000001";
            request.fromname = "Test Sender";
            request.touid = "100000000000002";
            request.toname = "Test Receiver";
            request.appid = "YOUR_FACEBOOK_APP_ID";
            request.appname = "OutTest";
            request.objid = 204;
            request.requesttype = "response";
            request.message = "My Great Request";


            MessageUI ui = MirebexTool.Clone(giftBaseUI);
            MessageLogic logic = new MessageLogic(ui, request);
            ui.updateData(logic);
            _messageMap.Add(request.requestid, logic);

            ui.transform.parent = messageGird.transform;
            ui.transform.localScale = Vector3.one;
            ui.show(true);
        }
        messageGird.repositionNow = true;
        Messager.Broadcast<int>(MainEType.FBMsgCount.ToString(), dataCount());
    }
    public bool dataEmpty()
    {
        return _messageMap.Count == 0 && _inboxMap.Count == 0;
    }
    public int dataCount()
    {
        return _messageMap.Count;
    }
    /// <summary>
    /// Takes the entry off the screen before the delete call returns. If the delete fails, the id
    /// keeps its 0 in RequestDoneMap, so _checkNotDeleteRequest sends the delete again on the next
    /// fetch, and _responseMessageData keeps the entry off the list in the meantime.
    /// </summary>
    private void _deleteFBRequestData(string id)
    {
        _removeMsgObj(id);
        FBUtils.deleteRequest(id, (error, obj) =>
        {
            if (error != null)
            {
                Debug.LogError( error);
            }
            else
            {
                string str = Json.jsonEncode(obj);
                Debug.Log(str);
                // Replaces the 0 that _acceptRequest put under the id.
                MainCharacter.Instance.RequestDoneMap.Add(id, 1);
                Debug.Log("_deleteFBRequestData: id=" + id + " ok");
            }
        });
    }
    /// <summary>
    /// Does nothing for an id that is not listed, so a repeated delete of the same id only repeats
    /// the server call.
    /// </summary>
    private void _removeMsgObj(string id)
    {
        if (_messageMap.ContainsKey(id))
        {
            GameObject.Destroy(_messageMap.FindOne(id).ui.gameObject);
            _messageMap.Remove(id);
            _selectedMessage.Remove(id);
            Messager.Broadcast<int>(MainEType.FBMsgCount.ToString(), dataCount());
            // Object.Destroy takes effect only at the end of the frame, so the grid is laid out
            // again after a short wait; laying it out at once would still find the destroyed entry
            // among its children.
            StartCoroutine(_refreshGrid(0.3f));
        }
    }
    IEnumerator _refreshGrid(float t)
    {
        yield return new WaitForSeconds(t);
        messageGird.repositionNow = true;
    }
    /// <summary>
    /// Rebuilds the list from a fetched batch. Old entries are destroyed first, even when
    /// MainCharacter.Instance is null and the method then stops with an empty list. An id found in
    /// RequestDoneMap is skipped whatever its value, so accepted requests stay hidden while their
    /// deletion is still pending.
    /// </summary>
    private void _responseMessageData(List<FBRequestData> rList)
    {
        foreach (var item in _messageMap.ValueOneList)
        {
            GameObject.Destroy(item.ui.gameObject);
        }
        _messageMap.Clear();

        if (MainCharacter.Instance == null)
        {
            return;
        }

        foreach (FBRequestData item in rList)
        {
            if (MainCharacter.Instance.RequestDoneMap.ContainsKey(item.requestid))
            {

            }
            else
            {
                MessageUI ui = null;
                if (item.requesttype == "request")
                {
                    ui = MirebexTool.Clone(askBaseUI);
                }
                else
                {
                    ui = MirebexTool.Clone(giftBaseUI);
                }
                MessageLogic logic = new MessageLogic(ui, item);
                ui.updateData(logic);
                _messageMap.Add(item.requestid, logic);

                ui.transform.parent = messageGird.transform;
                ui.transform.localScale = Vector3.one;
                ui.show(true);
            }
        }
        messageGird.repositionNow = true;
        Messager.Broadcast<int>(MainEType.FBMsgCount.ToString(), dataCount());
    }
    /// <summary>
    /// A value other than 1 means the request was accepted but its deletion was never confirmed, so
    /// each such id is deleted again.
    /// </summary>
    private void _checkNotDeleteRequest()
    {
        if (MainCharacter.Instance == null)
        {
            return;
        }
        foreach (var item in MainCharacter.Instance.RequestDoneMap.KeyList)
        {
            if (MainCharacter.Instance.RequestDoneMap.FindOne(item) != 1)
            {
                _deleteFBRequestData(item);
            }            
        }
    }
    /// <summary>
    /// Entries are handled one at a time. An entry of type "request" stays listed until the
    /// callback for its reply succeeds.
    /// </summary>
    private void _onClickMessageAccept(GameObject go)
    {
        if (_messageCheckAll)
        {
            foreach (string item in _messageMap.KeyList)
            {
                _acceptRequest(item);
            }
        }
        else
        {
            foreach (string item in _selectedMessage.KeyList)
            {
                _acceptRequest(item);
            }       
        }
    }
    /// <summary>
    /// Ticking the box sets the checkbox of every listed entry; unticking it clears the boxes only
    /// of entries found in _selectedMessage.
    /// </summary>
    private void _onSelectMessageCheckAll(GameObject go, bool b)
    {
        _messageCheckAll = b;
        if (_messageCheckAll)
        {
            foreach (var item in _messageMap.ValueOneList)
            {
                item.ui.checkbox(_messageCheckAll);
            }
        }
        else
        {
            foreach (var item in _selectedMessage.KeyList)
            {
                MessageLogic l = _messageMap.FindOne(item);
                if (l != null)
                {
                    l.ui.checkbox(_messageCheckAll);
                }
            }
        }
    }
    /// <summary>
    /// Runs on each RequestFBMsg broadcast. Without a valid session it stops after the debug sample
    /// data; with one, deletions that were never confirmed are sent again before the fresh list is
    /// requested.
    /// </summary>
    private void _cbRequestMsg()
    {
        testData();
        if (!FBUtils.isSessionValid())
        {
            return;
        }
        _checkNotDeleteRequest();
        Debug.Log("最新请求消息列表");
        FBUtils.updateRequests((error,obj) => {
        if(error != null)
        {
        Debug.LogError( error);
        }
        else
        {
            string str = Json.jsonEncode(obj);
            List<FBRequestData> rList = FBRequestData.fromJson(str);     
            _responseMessageData(rList);
        }
        });
    }
    /// <summary>
    /// Adding and removing are both idempotent, so repeated events for the same id leave either one
    /// entry or none.
    /// </summary>
    private void _cbMessageSelected(bool selected, string requestid)
    {
        if (requestid == null)
        {
            return;
        }

        if (selected)
        {
            if (!_selectedMessage.ContainsKey(requestid))
            {
                _selectedMessage.Add(requestid, 0);
            }
        }
        else
        {
            if (_selectedMessage.ContainsKey(requestid))
            {
                _selectedMessage.Remove(requestid);
            }
        }
    }
    /// <summary>
    /// Each guard returns without a message: no session outside a debug platform, an id already in
    /// RequestDoneMap, or a send still in progress. MainCharacter.Instance must not be null here,
    /// because it is used before any null check.
    /// </summary>
    private void _acceptRequest(string id)
    {
        if (!FBUtils.isSessionValid() && !MirebexTool.isDebugPlat())
        {
            return;
        }

        if (MainCharacter.Instance.RequestDoneMap.ContainsKey(id))
        {
            return;
        }
        if (_isSending)
        {
            return;
        }
        if (_messageMap.ContainsKey(id))
        {
            //发送回应消息
            FBRequestData data = _messageMap.FindOne(id).Data;
            if (data == null)
            {
                return;
            }
            // Accepting a gift needs no reply: a nonzero objid adds one Hp, and the request is
            // then marked and deleted below.
            if (data.requesttype == "response")
            {
                if (data.objid != 0 && MainCharacter.Instance != null)
                {
                    MainCharacter.Instance.Hp++;
                }
            }
            else
            {
                // Marked done and deleted once the answer has gone out; a failed answer stays listed.
                FBUtils.requestTo(data.message, data.objid.ToString(), "response", data.fromuid, (error,obj) => {
                if(error != null)
                {
                Debug.Log("回复请求失败:" + error);
                }
                else
                {
                MainCharacter.Instance.RequestDoneMap.Add(id, 0);
                _deleteFBRequestData(data.requestid);
                }
                });
                return;
            }
            //删除请求
            MainCharacter.Instance.RequestDoneMap.Add(id, 0);
            _deleteFBRequestData(data.requestid);
        }
        else
        {
            Debug.LogError("_acceptRequest: id=" + id + " can't finded");
        }
    }
}
