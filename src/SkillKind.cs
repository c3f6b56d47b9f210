/// <summary>
/// Kinds of skill. The order matters: rate talents come before ForeverRateMax, number talents before
/// ForeverNumberMax, and active kinds before ActiveMax (see Skill.SkillKindType).
/// </summary>
public enum SkillKind
{
    BoxCoinRate,
    ForeverRateMax,
    GameTimelen,
    PassStageGold,
    ForeverNumberMax,
    ChangeMosterHp,
    ChangeGameTimelen,
    ChangeUserGold,
    FindRight,
    Broom,
    Npc_Blind,
    Npc_Slow,
    Npc_RemainTime,
    Npc_RemainHP,
    Npc_ChangeItemState,
    Npc_ChangeQuest,
    Npc_ChangeProp,
    Fisheye,
    GrayscaleEffect,
    SepiaToneEffect,
    TwirlEffect,
    Vignetting,
    ActiveMax
}
