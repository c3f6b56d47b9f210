/*
 * Ends a round on the client with one UserData per player under repeated tag 1, each holding the
 * player's accid and the gold won. The list is read-only, so protobuf-net appends entries to the
 * one made with the message. The order of entries on the wire is the ranking order, so senders
 * must add players in rank.
 */
using System;
using System.Collections.Generic;

namespace ProtoCmd
{
    /// <summary>
    /// Game to client: the end of a round, one entry per player in ranking order, with the gold won.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GameResult")]
    public class GameResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Filled in place by both the sender and the reader. An empty result writes no tag 1 at
        /// all.
        /// </summary>
        private readonly List<GameResult.UserData> _userdataList = new List<GameResult.UserData>();
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="userdataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GameResult.UserData> userdataList
        {
            get { return this._userdataList; }
        }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="UserData")]
        public class UserData : global::ProtoBuf.IExtensible
        {
            private ulong _accid;
            private uint _gold;
            ProtoBuf.IExtension extensionObject;

            /// <summary>
            /// Required, so an accid of 0 is still written.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="accid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public ulong accid
            {
                get { return this._accid; }
                set { this._accid = value; }
            }

            /// <summary>
            /// Optional with a default of 0, so a player who won no gold sends no tag 2 and reads
            /// back 0.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(uint)), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint gold
            {
                get { return this._gold; }
                set { this._gold = value; }
            }

            #region IExtensible Members

            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            #endregion
        }

        #region IExtensible Members

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
