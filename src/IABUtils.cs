/*
 * Runs Google Play in-app billing for gold and credits the player once a purchase has been
 * consumed. init relays the plugin's events as Messager broadcasts and registers the private
 * callbacks for them, so every store answer arrives through Messager. A purchase goes from
 * purchase to _cbIABPurchase, which records the sku in purchaseList and consumes it, and then to
 * _cbIABConsume, which adds gold and drops the sku from the list. Sku ids collected by _cbIABSku
 * are queried when -1 arrives, and the unconsumed purchases the query returns are consumed in one
 * batch. IsWorking is raised when a purchase starts and lowered when it ends.
 */
using System.Collections.Generic;

public class IABUtils {

#region queryList 把关心的信息发送给服务器,并不需要关心返回结果,所以使用查询集合收集查询过的sku标识
    /// <summary>
    /// Sku ids gathered from IABSku broadcasts, sent together to queryInventory when the -1 marker
    /// arrives.
    /// </summary>
    private static List<string> queryList = new List<string>();
    /// <summary>
    /// Skus that were bought but not yet credited; purchase consumes such a sku again instead of
    /// buying it.
    /// </summary>
    private static List<string> purchaseList = new List<string>();

    #endregion

    #region work state
    //是否在工作态
    private static bool isWorking = false;
    //IAB是否可用
    private static bool isSupport = false;
    #endregion

    #region startup function

    /// <summary>
    /// 初始化
    /// </summary>
    public static void init() {
        string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";


        // The plugin's events reach the Messager events below, and the store's answer to init sets
        // IsSupport.
        GoogleIABManager.billingSupportedEvent += () => IsSupport = true;
        GoogleIABManager.billingNotSupportedEvent += (error) => IsSupport = false;
        GoogleIABManager.queryInventorySucceededEvent += (purchases, skus) => {
            Messager.Broadcast<List<GooglePurchase>, string>(MainEType.IABPurchaseList.ToString(), purchases, string.Empty);
            Messager.Broadcast<List<GoogleSkuInfo>, string>(MainEType.IABSkuList.ToString(), skus, string.Empty);
        };
        GoogleIABManager.purchaseSucceededEvent += (purchase) => Messager.Broadcast<GooglePurchase, string>(MainEType.IABPurchase.ToString(), purchase, string.Empty);
        GoogleIABManager.purchaseFailedEvent += (error) => Messager.Broadcast<GooglePurchase, string>(MainEType.IABPurchase.ToString(), null, error);
        GoogleIABManager.consumePurchaseSucceededEvent += (purchase) => Messager.Broadcast<GooglePurchase, string>(MainEType.IABConsume.ToString(), purchase, string.Empty);
        GoogleIABManager.consumePurchaseFailedEvent += (error) => Messager.Broadcast<GooglePurchase, string>(MainEType.IABConsume.ToString(), null, error);

        //开启调试
        GoogleIAB.enableLogging(true);
        GoogleIAB.init(base64EncodedPublicKey);

        //回传
        Messager.AddListener<GooglePurchase, string>(MainEType.IABPurchase.ToString(), _cbIABPurchase);
        Messager.AddListener<GooglePurchase, string>(MainEType.IABConsume.ToString(), _cbIABConsume);
        Messager.AddListener<List<GooglePurchase>, string>(MainEType.IABPurchaseList.ToString(), _cbIABPurchaseList);
        Messager.AddListener<List<GoogleSkuInfo>, string>(MainEType.IABSkuList.ToString(), _cbIABSkuList);
        // IABSku carries ints, and nothing in this class broadcasts it.
        Messager.AddListener<int>(MainEType.IABSku.ToString(), _cbIABSku);
    }

    /// <summary>
    /// 关闭服务
    /// </summary>
    public static void close() {
        GoogleIAB.unbindService();
    }

    #endregion

    #region event callback
    private static void _cbIABSku(int sku) {
        //先查询,未支付完成的商品,完成过的将在回传消费完成中消失,如果不进行查询,上一次退出时完成的支付将会得不到处理
        if (sku == -1) {
            //开始查询我们将要查询的productID
            query(queryList.ToArray());
            return;
        }
        // Ids are stored as decimal strings without duplicates, e.g. 12 received twice adds "12"
        // once.
        if (! queryList.Contains(sku.ToString()))
            queryList.Add(sku.ToString());
    }

    /// <summary>
    /// 从服务器获取商品列表
    /// </summary>
    private static void _cbIABSkuList(List<GoogleSkuInfo> skus, string result) {
    }

    //获取当前没有被消耗的物品
    private static void _cbIABPurchaseList(List<GooglePurchase> purchases, string result) {
        //消耗购买但未消费的道具
        List<string> ss = new List<string>();
        // The productId of every returned purchase is gathered for one batch consume, whatever its
        // purchase state.
        foreach (GooglePurchase data in purchases) {
            ss.Add(data.productId);
            UnityEngine.Debug.Log("_cbIABPurchaseList:" + data.ToString());
        }
        _consumes(ss.ToArray()); //批量消费也是下次启动之后
    }
    #endregion 

    #region private function
    /// <summary>
    /// 道具花费
    /// </summary>
    private static void _cbIABPurchase(GooglePurchase purchase, string result) {       
        // The failure relays in init broadcast a null purchase. The working flag is cleared and
        // nothing is recorded.
        if(purchase == null){
            IsWorking = false;
            UnityEngine.Debug.LogError("购买金币失败:purchase=null, result=" + result);
            return;    
        }
        
		// purchase is the current IABInventory. It is guaranteed to not be null at this point.
		if( purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased )
		{
			// since the item is purchased we consume it which will fire an IAB_consumeSucceeded or IAB_consumeFailed event
			// Only a paid sku waits for its consume; a refused one is bought again on the next try.
			purchaseList.Add(purchase.productId);
			_consume( purchase.productId );
		}
		else
        {
            IABUtils.IsWorking = false;
			UnityEngine.Debug.LogError("购买金币状态有错" + purchase.ToString());
		}
	}

    /// <summary>
    /// 消耗
    /// </summary> 
    private static void _cbIABConsume(GooglePurchase purchase, string result) {
        if (purchase == null){
            UnityEngine.Debug.LogError("兑换金币失败:purchase=null, result=" + result);
            IABUtils.IsWorking = false;
            return;
        }
        // The four characters at index 5 to 8 of productId are read as the gold entry's id: a
        // productId such as "abcde0100xy" gives "0100", which parses to 100.
        string productid = purchase.productId.Substring(5,4);
        ShopLogic shop = Singleton<ShopManager>.Instance.getGoldRealID(int.Parse(productid));
        if (shop == null) {
            UnityEngine.Debug.LogError("消费成功,兑换金币出错" + purchase.ToString());
            UnityEngine.Debug.LogError("请检查商店表格：" + productid);
        } else {
            PropData data = Configur.getProp(shop.ObjID);
            if (data != null) {
                Configur_Skill skill = Configur.getSkill(data.SkillID, data.SkillLv);
                if (skill != null) {
                    GameApp.serverTalk();

                    // Gold granted is the skill's Value cast to int, times the shop count, e.g. a
                    // Value of 50 with ObjCount 3 adds 150.
                    MainCharacter.Instance.Gold += (int)skill.Value * shop.ObjCount;
                    Messager.Broadcast(MainEType.ShopBuyGold.ToString());

                    // The sku leaves purchaseList only when gold was granted. After any lookup
                    // failure it stays, so the next purchase of that sku consumes it again.
                    IABUtils.purchaseList.Remove(purchase.productId);
                    IABUtils.IsWorking = false;
                } else {
                    UnityEngine.Debug.LogError("消费成功,兑换金币出错" + purchase.ToString());
                    UnityEngine.Debug.LogError("请检查技能表格,未找到技能: id=" + data.SkillID + ", lv=" + data.SkillLv);
                }
            } else {
                UnityEngine.Debug.LogError("消费成功,兑换金币出错" + purchase.ToString());
                UnityEngine.Debug.LogError("请检查道具表格,未找到道具：" + shop.ObjID);
            }
        }
        // Every path past the null check ends here, so IsWorking is lowered even when no gold was
        // granted.
        IABUtils.IsWorking = false;
	}   
    #endregion

    #region public api

    /// <summary>
    /// 支付
    /// </summary>
    public static void purchase(string sku) {
        GameApp.serverTalk();
        IABUtils.IsWorking = true;
        // A sku that was paid for but not credited is consumed again instead of bought. It is
        // removed from the list right away, so if this consume fails too, the next purchase buys
        // the sku anew.
        if (purchaseList.Contains(sku)) {
            _consume(sku);
            purchaseList.Remove(sku);
        } else {
            GoogleIAB.purchaseProduct(sku);
        }
    }

    /// <summary>
    /// 查询
    /// </summary>
    public static void query(string[] skus) {
        GoogleIAB.queryInventory (skus);
    }

    //消费道具
    private static void _consume(string sku) {
        GameApp.serverTalk();
        GoogleIAB.consumeProduct(sku);
    }

    //消费道具集合
    private static void _consumes(string[] skus) {
        GameApp.serverTalk();
        GoogleIAB.consumeProducts(skus);
    }
    #endregion

    #region property
    public static bool IsSupport
    {
        get { return isSupport; }
        set { isSupport = value; }
    }

    public static bool IsWorking
    {
        get { return isWorking; }
        set { isWorking = value; }
    }
    #endregion
}
