namespace ProtoCmd
{
    /// <summary>
    /// Command group, sent as the frame's mainCmd byte. LOGIN 2, HALL 3 and GAME 4 are the numbers
    /// CNetClient's handlers test. PREPARE and GM only need numbers of their own: CNetClient passes
    /// MirebexReciver.parse nothing but 3 (hall) and 4 (game), and equal case labels would not
    /// compile, so neither can arrive; they take 1 and 5, the free numbers next to the others.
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
