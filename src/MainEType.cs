/// <summary>
/// Names of the Messager events; only the names are used.
/// </summary>
public enum MainEType
{
    /// <summary>
    /// A member's ToString() is its Messager key, so renaming a member renames the event for every
    /// listener and broadcaster that uses it.
    /// </summary>
    ActiveNpc, BossHp, ChooseHeroOK, ClickTarget, DataContent, DataNeedUpdate, DataSynComplete, DataSynStart,
    FBLogin, FBMsgCount, GameSave, GameStart, IABConsume, IABPurchase, IABPurchaseList, IABSku, IABSkuList,
    /// <summary>
    /// LoginModel.Awake listens on LoginModel with a LoginType and a string, so a broadcast on it
    /// must pass those two types, since Messager casts each listener to that delegate.
    /// </summary>
    ImageLoadOK, InductOK, ItemChangeToSer, LevelLogicInitBind, LoginModel, MainCharStage, MainGold, MainHp,
    MainHpTime, MainName, MainProgress, MessageSelected, MonsterStarUpdate, MyEnergy3, NetState, NextContent,
    NotifyHpButton, OpenEnergy3, PVE, Peipi, PeipiClean, PickHero, PkWait, Progress, PropLogicInitBind, PveScore,
    RemoveQuest, RequestFBMsg, SaveLevel, SetHead, SetPKScore, ShopBuyGold, ShotStart, ShowBJuhua, ShowGxZu,
    ShowTipMenu, Time321, Time321Start, TimeGame, TipTrick, TouchHp, UpdateAllStage, UpdateItem, UpdateItemCD,
    UpdateLevelButton, UpdateLevelPanel, UpdateLevelPanelToServer, UpdateLevelRabbit, UpdateLevelRabbitMove,
    /// <summary>
    /// The names run in ordinal order, which puts lButtonChange, the one lowercase name, after all
    /// the others.
    /// </summary>
    UpdateLevelStar, UpdateLocalHead, UpdateQuest, UpdateRed, UpdateScoreHead, UpdateStageScoreUI, lButtonChange
}
