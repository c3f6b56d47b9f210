/*
 * Carries every player's progress as a repeated ProgressData under tag 1, each entry holding the
 * player's accid, the count of pictures found and the round second of the last find. The list has
 * no setter, so protobuf-net fills the one made with the message. A message with no entries sends
 * nothing under tag 1. Each nested entry keeps its own store of unknown fields.
 */
using System;
using System.Collections.Generic;

namespace ProtoCmd
{
    /// <summary>
    /// Game to client: each player's progress (pictures found) and the round second of the last find.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GameProgress")]
    public class GameProgress : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Made once and never replaced, so both readers and senders add to it in place.
        /// </summary>
        private readonly List<GameProgress.ProgressData> _progressdataList = new List<GameProgress.ProgressData>();
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="progressdataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GameProgress.ProgressData> progressdataList
        {
            get { return this._progressdataList; }
        }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ProgressData")]
        public class ProgressData : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Required, so it is always written, even when 0.
            /// </summary>
            private ulong _accid;
            private uint _time;
            private uint _progress;
            ProtoBuf.IExtension extensionObject;

            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="accid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public ulong accid
            {
                get { return this._accid; }
                set { this._accid = value; }
            }

            /// <summary>
            /// Optional with a default of 0. A time of 0 is not written, and a missing tag reads
            /// back as 0, so 0 and absent cannot be told apart.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(uint)), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint time
            {
                get { return this._time; }
                set { this._time = value; }
            }

            /// <summary>
            /// Follows the same rule as time: a player with no pictures found sends no tag 3 and
            /// reads back 0.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(uint)), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint progress
            {
                get { return this._progress; }
                set { this._progress = value; }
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
