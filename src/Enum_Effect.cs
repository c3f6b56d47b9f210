/// <summary>
/// Effect prefabs, keyed by MirebexEffect.type.
/// </summary>
public enum Enum_Effect
{
    XiaoChu,
    YanWu,
    Npc_Slow,
    GoldAdd,
    ScoreAdd,
    TimeAdd,
    TiemLessen,
    TipFinish,
    PointTouch,
    FireWork,
    BoomStar
}
