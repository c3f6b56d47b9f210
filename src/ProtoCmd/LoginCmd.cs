/*
 * Declares protobuf-net message contracts for a login exchange. They include a two-field NullCmd
 * header and two wrappers, ServerNullCmd and ClientNullCmd, that each embed that header as field
 * 1. Further messages carry a version string, an error code with its enum, an account string, hall
 * connection details with credentials, and a game-login request. IsRequired fields are written on
 * every serialization, even when they hold a zero value. The only optional fields are three in
 * LoginGameVerifyAccount, which fall back to their initial values. Each class keeps unrecognised
 * fields through the same IExtensible hook.
 */
using System;

namespace ProtoCmd
{
	/// <summary>
	/// cmd is field 1 and para is field 2. Both are required, so both appear in every serialized
	/// header, even when zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="NullCmd")]
	public  class NullCmd : global::ProtoBuf.IExtensible
	{
		private MainType _cmd;
		private ParaType _para;
		/// <summary>
		/// With no access modifier this field is private; protobuf-net reaches it only through the
		/// explicit interface method below.
		/// </summary>
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public MainType cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="para", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ParaType para
		{
			get { return this._para; }
			set { this._para = value; }
		}
		#region IExtensible Members
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
	/// <summary>
	/// Wraps one NullCmd as a nested, length-delimited field 1. ClientNullCmd below has the same
	/// layout, so the bytes alone do not tell the two apart.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ServerNullCmd")]
	public  class ServerNullCmd : global::ProtoBuf.IExtensible
	{
		private NullCmd _head;
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="head", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public NullCmd head
		{
			get { return this._head; }
			set { this._head = value; }
		}
		#region IExtensible Members
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
	/// <summary>
	/// Same single-field layout as ServerNullCmd; the receiving side must already know which of the
	/// two it is decoding.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientNullCmd")]
	public  class ClientNullCmd : global::ProtoBuf.IExtensible
	{
		private NullCmd _head;
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="head", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public NullCmd head
		{
			get { return this._head; }
			set { this._head = value; }
		}
		#region IExtensible Members
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
	/// <summary>
	/// Carries one required string as field 1, encoded as UTF-8 by protobuf.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LoginVerifyVersion")]
	public  class LoginVerifyVersion : global::ProtoBuf.IExtensible
	{
		private string _version;
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="version", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string version
		{
			get { return this._version; }
			set { this._version = value; }
		}
		#region IExtensible Members
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LoginError")]
	public  class LoginError : global::ProtoBuf.IExtensible
	{
		private LoginError.ErrorType _error;
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public LoginError.ErrorType error
		{
			get { return this._error; }
			set { this._error = value; }
		}

		/// <summary>
		/// The enum travels as its number, so the numeric values, not the member names, must match
		/// the peer's definition. Values run from 0 to 18 with no gaps.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name="ErrorType")]
		public enum ErrorType
		{
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_UNKNOWN", Value=0)]
			LOGIN_RET_UNKNOWN = 0,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_VERSIONERROR", Value=1)]
			LOGIN_RET_VERSIONERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_PASSWORDERROR", Value=2)]
			LOGIN_RET_PASSWORDERROR = 2,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_NOSERVICE", Value=3)]
			LOGIN_RET_NOSERVICE = 3,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_USERDATANOEXIST", Value=4)]
			LOGIN_RET_USERDATANOEXIST = 4,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_CHARNAMEREPEAT", Value=5)]
			LOGIN_RET_CHARNAMEREPEAT = 5,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_CHARNAMEINVALID", Value=6)]
			LOGIN_RET_CHARNAMEINVALID = 6,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_CHANGEPASSWORD", Value=7)]
			LOGIN_RET_CHANGEPASSWORD = 7,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_IDINUSE", Value=8)]
			LOGIN_RET_IDINUSE = 8,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_IDINCLOSE", Value=9)]
			LOGIN_RET_IDINCLOSE = 9,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_GATEWAYNOTAVAILABLE", Value=10)]
			LOGIN_RET_GATEWAYNOTAVAILABLE = 10,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_USERMAX", Value=11)]
			LOGIN_RET_USERMAX = 11,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_ACCOUNTEXIST", Value=12)]
			LOGIN_RET_ACCOUNTEXIST = 12,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGON_RET_ACCOUNTSUCCESS", Value=13)]
			LOGON_RET_ACCOUNTSUCCESS = 13,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_USERNAMEREPEAT", Value=14)]
			LOGIN_RET_USERNAMEREPEAT = 14,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_TIMEOUT", Value=15)]
			LOGIN_RET_TIMEOUT = 15,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_PAYFAILED", Value=16)]
			LOGIN_RET_PAYFAILED = 16,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_LOCK", Value=17)]
			LOGIN_RET_LOCK = 17,
			
			[global::ProtoBuf.ProtoEnum(Name="LOGIN_RET_WAITACTIVE", Value=18)]
			LOGIN_RET_WAITACTIVE = 18
		}
	
		#region IExtensible Members
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
	
	/// <summary>
	/// Same shape as LoginVerifyVersion: one required string in field 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LoginVerifyAccount")]
	public  class LoginVerifyAccount : global::ProtoBuf.IExtensible
	{
		private string _account;
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string account
		{
			get { return this._account; }
			set { this._account = value; }
		}
		#region IExtensible Members
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
	
	/// <summary>
	/// Four required fields: accid and passwd as 64-bit varints, hallip as a string and hallport as
	/// a 32-bit unsigned varint. All four are written on every serialization.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LoginResponseHallInfo")]
	public  class LoginResponseHallInfo : global::ProtoBuf.IExtensible
	{
		private ulong _accid;
		private ulong _passwd;
		private string _hallip;
		private uint _hallport;
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="accid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong accid
		{
			get { return this._accid; }
			set { this._accid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="passwd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong passwd
		{
			get { return this._passwd; }
			set { this._passwd = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="hallip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string hallip
		{
			get { return this._hallip; }
			set { this._hallip = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="hallport", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hallport
		{
			get { return this._hallport; }
			set { this._hallport = value; }
		}
		#region IExtensible Members
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
	/// <summary>
	/// Only accid is required. passwd, roomid and fbid start at 0, so when deserializing into a new
	/// instance, any of them left out of the message reads back as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LoginGameVerifyAccount")]
	public  class LoginGameVerifyAccount : global::ProtoBuf.IExtensible
	{
		private ulong _accid;
		private ulong _passwd = (ulong)0;
		private uint _roomid = (uint)0;
		private ulong _fbid = (ulong)0;
		ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="accid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong accid
		{
			get { return this._accid; }
			set { this._accid = value; }
		}

		[global::System.ComponentModel.DefaultValue(0f), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="passwd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong passwd
		{
			get { return this._passwd; }
			set { this._passwd = value; }
		}

		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="roomid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomid
		{
			get { return this._roomid; }
			set { this._roomid = value; }
		}

		[global::System.ComponentModel.DefaultValue(0f), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="fbid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong fbid
		{
			get { return this._fbid; }
			set { this._fbid = value; }
		}
		#region IExtensible Members
		
		/// <summary>
		/// Same extension hook as the other messages in this namespace; each instance keeps its own
		/// extension object.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		
		#endregion
	
	}
}
