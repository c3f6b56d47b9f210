/*
 * Tells the client the round is over and where the hall server to return to listens. serverip is a
 * length-prefixed string under tag 1 and serverport is an unsigned varint under tag 2; both are
 * required.
 */
using System;

namespace ProtoCmd
{
    /// <summary>
    /// Game to client: the round is over; the hall to go back to.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GameResponseHallInfo")]
    public class GameResponseHallInfo : global::ProtoBuf.IExtensible
    {
        private string _serverip;
        /// <summary>
        /// Because the field is required, a port of 0 is still written rather than left out.
        /// </summary>
        private uint _serverport;
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="serverip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string serverip
        {
            get { return this._serverip; }
            set { this._serverip = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="serverport", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint serverport
        {
            get { return this._serverport; }
            set { this._serverport = value; }
        }

        #region IExtensible Members

        /// <summary>
        /// Makes the store of unknown fields on first request only when createIfMissing is true;
        /// otherwise it may stay null.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
