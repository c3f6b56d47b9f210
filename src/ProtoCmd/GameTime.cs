/*
 * Sends the seconds left in the round as one required unsigned varint under tag 1, so 0 seconds
 * left is still written.
 */
using System;

namespace ProtoCmd
{
    /// <summary>
    /// Game to client: seconds left in the round.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GameTime")]
    public class GameTime : global::ProtoBuf.IExtensible
    {
        private uint _time;
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint time
        {
            get { return this._time; }
            set { this._time = value; }
        }

        #region IExtensible Members

        /// <summary>
        /// Creates the store of unknown fields on demand when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
