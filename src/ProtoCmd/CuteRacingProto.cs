/*
 * Declares the protobuf-net enums for the message protocol. ParaType holds message codes grouped
 * by name prefix (login, hall, game, GM), and each group restarts its numbering, so one number
 * stands for several names. SkillTarget lists who a skill applies to.
 */
namespace ProtoCmd
{
  /// <summary>
  /// Names in different groups share values, so the enum alone cannot tell the groups apart. For
  /// example, PARA_LOGIN_VERIFY_VERSION, PARA_HALL_MAINDATA, PARA_GAME_INITPARAM, PARA_GM_ADDOBJECT
  /// and CLIENT_PARA_NULL are all 1. Because of that, comparing PARA_HALL_MAINDATA with
  /// PARA_GAME_INITPARAM gives true, and ToString on 1 can return any of those names.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"ParaType")]
  public enum ParaType
  {
    /// <summary>
    /// PARA_NULL and SERVER_PARA_NULL are both 0, which is also what an unset ParaType field or
    /// variable holds.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_NULL", Value=0)]
    PARA_NULL = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"SERVER_PARA_NULL", Value=0)]
    SERVER_PARA_NULL = 0,
    /// <summary>
    /// CLIENT_PARA_NULL is 1 rather than 0, so it equals the first code of every group below.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"CLIENT_PARA_NULL", Value=1)]
    CLIENT_PARA_NULL = 1,
    /// <summary>
    /// The login group runs 1 to 5 with no gaps.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_LOGIN_VERIFY_VERSION", Value=1)]
    PARA_LOGIN_VERIFY_VERSION = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_LOGIN_VERIFY_ACCOUNT", Value=2)]
    PARA_LOGIN_VERIFY_ACCOUNT = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_LOGIN_ERROR", Value=3)]
    PARA_LOGIN_ERROR = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_LOGIN_RESPONSE_HALLINFO", Value=4)]
    PARA_LOGIN_RESPONSE_HALLINFO = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_LOGIN_GAME_VERIFY_ACCOUNT", Value=5)]
    PARA_LOGIN_GAME_VERIFY_ACCOUNT = 5,
    /// <summary>
    /// The hall group restarts at 1 and runs to 15 with no gaps, overlapping every login value.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_MAINDATA", Value=1)]
    PARA_HALL_MAINDATA = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_MATCHING_USERLIST", Value=2)]
    PARA_HALL_MATCHING_USERLIST = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_RESPONSE_GAMEINFO", Value=3)]
    PARA_HALL_RESPONSE_GAMEINFO = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_WANT_MATCHING", Value=4)]
    PARA_HALL_WANT_MATCHING = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_SYN_STAGEDATA", Value=5)]
    PARA_HALL_SYN_STAGEDATA = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_SYN_FRIEND", Value=6)]
    PARA_HALL_SYN_FRIEND = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_REQUEST_FRIENDSTAGE", Value=7)]
    PARA_HALL_REQUEST_FRIENDSTAGE = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_RESPONSE_FRIENDSTAGE", Value=8)]
    PARA_HALL_RESPONSE_FRIENDSTAGE = 8,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_REQUEST_FRIENDSELECTEDSTAGE", Value=9)]
    PARA_HALL_REQUEST_FRIENDSELECTEDSTAGE = 9,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_RESPONSE_FRIENDSELECTEDSTAGE", Value=10)]
    PARA_HALL_RESPONSE_FRIENDSELECTEDSTAGE = 10,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_REQUEST_SHOPDATA", Value=11)]
    PARA_HALL_REQUEST_SHOPDATA = 11,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_RESPONSE_SHOPDATA", Value=12)]
    PARA_HALL_RESPONSE_SHOPDATA = 12,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_QUIT_MATCHING", Value=13)]
    PARA_HALL_QUIT_MATCHING = 13,
    /// <summary>
    /// Value 14 is shared with PARA_GAME_TIMECHECK.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_TIMECHECK", Value=14)]
    PARA_HALL_TIMECHECK = 14,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_HALL_REQUEST_TOTALSTAGEDATA", Value=15)]
    PARA_HALL_REQUEST_TOTALSTAGEDATA = 15,
    /// <summary>
    /// The game group also restarts at 1, skips 3 and 13, and ends at 14.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_INITPARAM", Value=1)]
    PARA_GAME_INITPARAM = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_RESULT", Value=2)]
    PARA_GAME_RESULT = 2,
    /// <summary>
    /// Value 3 has no game name, so a received 3 maps only to PARA_LOGIN_ERROR or
    /// PARA_HALL_RESPONSE_GAMEINFO.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_CLICKOK", Value=4)]
    PARA_GAME_CLICKOK = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_TIME", Value=5)]
    PARA_GAME_TIME = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_PROGRESS", Value=6)]
    PARA_GAME_PROGRESS = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_RESPONSE_HALLINFO", Value=7)]
    PARA_GAME_RESPONSE_HALLINFO = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_REQUEST_USEOBJECT", Value=8)]
    PARA_GAME_REQUEST_USEOBJECT = 8,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_RESPONSE_USEOBJECT", Value=9)]
    PARA_GAME_RESPONSE_USEOBJECT = 9,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_INITPARAM_ONEUSER", Value=10)]
    PARA_GAME_INITPARAM_ONEUSER = 10,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_USER_OFFLINE", Value=11)]
    PARA_GAME_USER_OFFLINE = 11,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_SYN_USERDATA", Value=12)]
    PARA_GAME_SYN_USERDATA = 12,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GAME_TIMECHECK", Value=14)]
    PARA_GAME_TIMECHECK = 14,
    /// <summary>
    /// The GM group has a single code, again 1.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARA_GM_ADDOBJECT", Value=1)]
    PARA_GM_ADDOBJECT = 1
  }
  
  /// <summary>
  /// Self is 0, so it is the value of any SkillTarget that was never assigned.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"SkillTarget")]
  public enum SkillTarget
  {
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Self", Value=0)]
    Self = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"All", Value=1)]
    All = 1,
    /// <summary>
    /// RankFirst is 2; All is 1.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"RankFirst", Value=2)]
    RankFirst = 2
  }
  
}
