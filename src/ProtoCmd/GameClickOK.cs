/*
 * Carries the client's report of whether a click found a wanted picture, as one required bool
 * under tag 1 that is written on every send, even when false.
 */
using System;

namespace ProtoCmd
{
    /// <summary>
    /// Client to game: whether a click found a wanted picture.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GameClickOK")]
    public class GameClickOK : global::ProtoBuf.IExtensible
    {
        private bool _ok;
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ok", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ok
        {
            get { return this._ok; }
            set { this._ok = value; }
        }

        #region IExtensible Members

        /// <summary>
        /// Creates the store of unknown fields only when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
