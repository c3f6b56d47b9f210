/*
 * Tells the client that a player left the room, naming the player by accid as one required
 * unsigned varint under tag 1 that is written even when 0.
 */
using System;

namespace ProtoCmd
{
    /// <summary>
    /// Game to client: a player left the room.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="UserOffline")]
    public class UserOffline : global::ProtoBuf.IExtensible
    {
        private ulong _accid;
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="accid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong accid
        {
            get { return this._accid; }
            set { this._accid = value; }
        }

        #region IExtensible Members

        /// <summary>
        /// Returns the store of unknown fields, making it only when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
