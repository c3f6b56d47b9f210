/*
 * Declares a protobuf-net message of twelve optional unsigned integer settings with field numbers
 * 1 to 12. Each backing field starts at the same value its DefaultValue attribute names, so a
 * freshly constructed instance already holds the defaults. When deserializing into a new instance,
 * a field missing from the message keeps that starting value. Fields the contract does not declare
 * are kept through the IExtensible hook.
 */
using System;

namespace ProtoCmd
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GSParam")]
	public  class GSParam : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds fields the contract does not declare; it is created on demand by the extension
		/// hook below.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Each initializer here equals the DefaultValue on its property. protobuf-net leaves out a
		/// non-required field whose value equals its default, so change both together. Otherwise
		/// what is sent and what a missing field means will drift apart.
		/// </summary>
		private uint _timeout = (uint)3;
		private uint _basetime = (uint)60;
		private uint _clickoktime = (uint)3;
		private uint _clickerrortime = (uint)7;
		private uint _hintoktime = (uint)5;
		private uint _objawardtime = (uint)30;
		private uint _userwingold = (uint)100;
		private uint _userfailgold = (uint)30;
		private uint _matchc = (uint)400;
		private uint _matchk = (uint)16;
		private uint _questcount = (uint)9;
		private uint _defaultpvalue = (uint)1200;

		/// <summary>
		/// TwosComplement sends the uint as a plain varint. Field numbers, not property names,
		/// identify values on the wire, so renumbering breaks compatibility with peers built from
		/// the same contract.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(3L), global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="timeout", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint timeout { get { return this._timeout; } set { this._timeout = value; } }

		[global::System.ComponentModel.DefaultValue(60L), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="basetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint basetime { get { return this._basetime; } set { this._basetime = value; } }

		[global::System.ComponentModel.DefaultValue(3L), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="clickoktime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint clickoktime { get { return this._clickoktime; } set { this._clickoktime = value; } }

		[global::System.ComponentModel.DefaultValue(7L), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="clickerrortime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint clickerrortime { get { return this._clickerrortime; } set { this._clickerrortime = value; } }

		[global::System.ComponentModel.DefaultValue(5L), global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="hintoktime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hintoktime { get { return this._hintoktime; } set { this._hintoktime = value; } }

		[global::System.ComponentModel.DefaultValue(30L), global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="objawardtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objawardtime { get { return this._objawardtime; } set { this._objawardtime = value; } }

		[global::System.ComponentModel.DefaultValue(100L), global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="userwingold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint userwingold { get { return this._userwingold; } set { this._userwingold = value; } }

		[global::System.ComponentModel.DefaultValue(30L), global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="userfailgold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint userfailgold { get { return this._userfailgold; } set { this._userfailgold = value; } }

		[global::System.ComponentModel.DefaultValue(400L), global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="matchc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint matchc { get { return this._matchc; } set { this._matchc = value; } }

		[global::System.ComponentModel.DefaultValue(16L), global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="matchk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint matchk { get { return this._matchk; } set { this._matchk = value; } }

		[global::System.ComponentModel.DefaultValue(9L), global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="questcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint questcount { get { return this._questcount; } set { this._questcount = value; } }

		[global::System.ComponentModel.DefaultValue(1200L), global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="defaultpvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint defaultpvalue { get { return this._defaultpvalue; } set { this._defaultpvalue = value; } }
		#region IExtensible Members
		
		/// <summary>
		/// protobuf-net calls this to store or fetch unknown fields. With createIfMissing false it
		/// returns the existing object, which stays null until an unknown field has been seen.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
}
