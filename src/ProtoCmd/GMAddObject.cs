/*
 * Carries a GM request to give the player objcount of item objid. Both fields are required, so
 * each is written on every send, even when it is 0, as an unsigned varint under tags 1 and 2.
 */
using System;

namespace ProtoCmd
{
    /// <summary>
    /// GM: give the player objcount of item objid.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMAddObject")]
    public class GMAddObject : global::ProtoBuf.IExtensible
    {
        private uint _objid;
        private uint _objcount;
        /// <summary>
        /// Holds fields read under tags this class does not declare, so they are kept and written
        /// back out; it is made only when asked for.
        /// </summary>
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="objid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objid
        {
            get { return this._objid; }
            set { this._objid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="objcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objcount
        {
            get { return this._objcount; }
            set { this._objcount = value; }
        }

        #region IExtensible Members

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
