/*
 * Keeps the latest list of received Facebook requests keyed by request id, replaces the whole list
 * on each server response, and hides the network busy indicator once the list has been stored.
 */
using System.Collections.Generic;

//收到 FBRequest 的管理器
public class FBRequestManager : Singleton<FBRequestManager>
{
    private MultiDictionary<string, FBRequestData> requestMap = new MultiDictionary<string, FBRequestData>();

    public void responseFBRequestData(List<FBRequestData> rList)
    {
        // Clearing first makes the map a full snapshot, so requests missing from the new response
        // are dropped rather than merged.
        requestMap.Clear();
        foreach (FBRequestData r in rList)
        {
            UnityEngine.Debug.Log(r);
            requestMap.Add(r.requestid, r);
        }

        //取消菊花
        UnityEngine.Debug.Log("隐藏菊花：responseFBRequestData");
        
        MirebexReciver.netConnectedUI(string.Empty, false);
    }

    public void deleteFBRequestData(string id)
    {
        requestMap.Remove(id);
    }

    public bool dataEmpty()
    {
        return requestMap.Count == 0;
    }


}
