/*
 * Packs a use request into six tags. Tags 1 to 3 are required and always written as unsigned
 * varints. targetid, time and value are optional and left out when 0, so a reader gets 0 for any
 * of them that was not set. targetid only matters for RankFirst targets, so other targets can
 * leave it at 0.
 */
using System;

namespace ProtoCmd
{
    /// <summary>
    /// Client to game: player accid uses item or skill objid on targettype (a SkillTarget);
    /// targetid names the player for RankFirst; time and value are the effect as the user's talents make it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="RequestUseObject")]
    public class RequestUseObject : global::ProtoBuf.IExtensible
    {
        private ulong _accid;
        private uint _objid;
        /// <summary>
        /// Stored as uint even though it carries a SkillTarget, so a caller must cast the enum to
        /// set it.
        /// </summary>
        private uint _targettype;
        private ulong _targetid;
        private int _time;
        private float _value;
        ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="accid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong accid
        {
            get { return this._accid; }
            set { this._accid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="objid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objid
        {
            get { return this._objid; }
            set { this._objid = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="targettype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint targettype
        {
            get { return this._targettype; }
            set { this._targettype = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(ulong)), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="targetid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong targetid
        {
            get { return this._targetid; }
            set { this._targetid = value; }
        }

        /// <summary>
        /// Signed and encoded as a plain varint, not zigzag, so a negative time would take ten
        /// bytes on the wire.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int)), global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time
        {
            get { return this._time; }
            set { this._time = value; }
        }

        /// <summary>
        /// FixedSize writes the float as four bytes, the usual protobuf encoding for a float; a
        /// value of 0 is left out as the default.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(float)), global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        #region IExtensible Members

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
