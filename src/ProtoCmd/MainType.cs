namespace ProtoCmd
{
    /// <summary>
    /// Command group, sent as the frame's mainCmd byte. CNetClient passes MirebexReciver.parse only
    /// HALL and GAME frames, so PREPARE and GM never arrive there.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"MainType")]
    public enum MainType
    {
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"USERCMD_PREPARE", Value=1)]
        USERCMD_PREPARE = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"USERCMD_LOGIN", Value=2)]
        USERCMD_LOGIN = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"USERCMD_HALL", Value=3)]
        USERCMD_HALL = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"USERCMD_GAME", Value=4)]
        USERCMD_GAME = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"USERCMD_GM", Value=5)]
        USERCMD_GM = 5
    }
}
