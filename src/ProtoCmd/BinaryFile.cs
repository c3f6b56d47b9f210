/*
 * Declares protobuf-net data contracts for the messages this program reads and writes. Each
 * attributed property maps to one numbered protobuf field, and protobuf-net turns these objects
 * into bytes and back by reflection. Optional scalars with a DefaultValue are left out of the
 * output when they hold that default. Required ones are always written. Repeated fields are
 * exposed as get-only lists that the reader fills. Each class and each nested class keeps its own
 * extension store, so fields it does not know about are kept rather than dropped. Apart from the
 * accessors, none of these types has logic of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoCmd {

  /// <summary>
  /// Root contract using tags 1 to 12. Tags 1 to 15 need only a one-byte field key on the wire, so
  /// every field here takes a single key byte. Changing a tag number or a DataFormat breaks
  /// compatibility with bytes already written. Renaming the C# property does not.
  /// </summary>
  [ProtoContract (Name = "BinaryFile")]
  [Serializable]
  public class BinaryFile : IExtensible
	{
		/// <summary>
		/// protobuf-net puts any field with an unrecognised tag here while deserializing. The same
		/// bytes are written back on serialization, so a round trip through an older copy of this
		/// class does not lose newer fields.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// Delegates to protobuf-net's helper. With createIfMissing false it can return null
			// when nothing unknown was read. With true it allocates the store in the ref field and
			// returns it.
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		/// <summary>
		/// Get-only and readonly, so protobuf-net adds decoded items to this existing list instead
		/// of replacing it. Deserializing into an instance that already holds items appends to
		/// them.
		/// </summary>
		private readonly List<BinaryFile.Object> _objList = new List<BinaryFile.Object>();
		/// <summary>
		/// Repeated message field. Each element is written under its own key byte 0x0A (tag 1,
		/// length-delimited) and then its length-prefixed Object body. An empty list writes nothing
		/// at all.
		/// </summary>
		[ProtoMember(1, DataFormat=DataFormat.Default, Name="objList")]
		public List<BinaryFile.Object> objList
		{
			get
			{
				return this._objList;
			}
		}
		
		/// <summary>
		/// The initializer matches the DefaultValue of "" below. An empty name is therefore not
		/// written, and a reader whose stream lacks tag 2 still ends up with an empty string rather
		/// than null.
		/// </summary>
		private string _name = string.Empty;
		[ProtoMember(2, IsRequired = false, DataFormat=DataFormat.Default, Name="name")]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}
		
		/// <summary>
		/// Initializer and DefaultValue are both 0, so a zero gold adds no bytes. Nonzero values go
		/// out as a varint, for example 300 as the two bytes 0xAC 0x02 after the key.
		/// </summary>
		private uint _gold = default(uint);
		[ProtoMember(3, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="gold")]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint gold
		{
			get
			{
				return this._gold;
			}
			set
			{
				this._gold = value;
			}
		}
		
		/// <summary>
		/// Same pattern as gold: TwosComplement on a uint gives a plain varint, and 0 is skipped on
		/// write.
		/// </summary>
		private uint _win = default(uint);
		[ProtoMember(4, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="win")]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint win
		{
			get
			{
				return this._win;
			}
			set
			{
				this._win = value;
			}
		}
		
		/// <summary>
		/// Also left out at 0. After a round trip, a reader cannot tell a zero from a field that
		/// was never set.
		/// </summary>
		private uint _fail = default(uint);
		[ProtoMember(5, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="fail")]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint fail
		{
			get
			{
				return this._fail;
			}
			set
			{
				this._fail = value;
			}
		}
		
		/// <summary>
		/// The only non-zero default in this class. The initializer 1200 and DefaultValue 1200u
		/// must stay equal. A pvalue of exactly 1200 is not written: it would otherwise cost key
		/// 0x30 plus varint 0xB0 0x09, three bytes. The reader then gets 1200 back from this
		/// initializer. If the two values ever differ, a value equal to the attribute would be
		/// skipped on write and read back as the initializer.
		/// </summary>
		private uint _pvalue = 1200;
		[ProtoMember(6, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="pvalue")]
		[global::System.ComponentModel.DefaultValueAttribute(1200u)]
		public uint pvalue
		{
			get
			{
				return this._pvalue;
			}
			set
			{
				this._pvalue = value;
			}
		}
		
		/// <summary>
		/// Optional varint with default 0. The same zero-is-omitted rule applies as for the fields
		/// above.
		/// </summary>
		private uint _hp = default(uint);
		[ProtoMember(7, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="hp")]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint hp
		{
			get
			{
				return this._hp;
			}
			set
			{
				this._hp = value;
			}
		}
		
		/// <summary>
		/// Optional uint, omitted when 0. It is independent of curtime and has a narrower type than
		/// that field.
		/// </summary>
		private uint _hpusetime = default(uint);
		[ProtoMember(8, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="hpusetime")]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint hpusetime
		{
			get
			{
				return this._hpusetime;
			}
			set
			{
				this._hpusetime = value;
			}
		}
		
		/// <summary>
		/// ulong varint. Values needing all 64 bits take up to 10 bytes, and 0 takes none because
		/// it matches the default.
		/// </summary>
		private ulong _curtime = default(ulong);
		[ProtoMember(9, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="curtime")]
		[global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
		public ulong curtime
		{
			get
			{
				return this._curtime;
			}
			set
			{
				this._curtime = value;
			}
		}
		
		/// <summary>
		/// A bool with DataFormat.Default is a varint 0 or 1 under key 0x50. Because false is the
		/// default, only true is ever written.
		/// </summary>
		private bool _newchar = default(bool);
		[ProtoMember(10, IsRequired = false, DataFormat=DataFormat.Default, Name="newchar")]
		[global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool newchar
		{
			get
			{
				return this._newchar;
			}
			set
			{
				this._newchar = value;
			}
		}
		
		/// <summary>
		/// Optional uint, omitted at 0, like the other scalar fields of this class.
		/// </summary>
		private uint _heroid = default(uint);
		[ProtoMember(11, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="heroid")]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint heroid
		{
			get
			{
				return this._heroid;
			}
			set
			{
				this._heroid = value;
			}
		}

		/// <summary>
		/// Get-only like objList, so decoded values are appended to whatever the list already
		/// holds.
		/// </summary>
		private readonly List<uint> _inductList = new List<uint>();
		/// <summary>
		/// No IsPacked is set, so each element is written separately with its own key byte 0x60
		/// (tag 12, varint) followed by the value. Three elements cost three keys.
		/// </summary>
		[ProtoMember(12, DataFormat=DataFormat.TwosComplement, Name="inductList")]
		public List<uint> inductList
		{
			get
			{
				return this._inductList;
			}
		}

		/// <summary>
		/// Nested message type used only as the element type of objList. Its two required fields
		/// are always emitted, even when zero.
		/// </summary>
		[global::System.Serializable, ProtoContract(Name=@"Object")]
		public class Object : IExtensible
		{		
			/// <summary>
			/// Separate from the outer BinaryFile store: unknown fields inside each list element
			/// are kept per element.
			/// </summary>
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// IsRequired true means 0 is still written (key 0x08 then 0x00). Because of that, an
			/// element is never empty on the wire.
			/// </summary>
			private uint _baseid;
			[ProtoMember(1, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="baseid")]
			public uint baseid
			{
				get
				{
					return this._baseid;
				}
				set
				{
					this._baseid = value;
				}
			}

			/// <summary>
			/// Required like baseid, and written as a varint even when 0. uint keeps it
			/// non-negative.
			/// </summary>
			private uint _count;
			[ProtoMember(2, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="count")]
			public uint count
			{
				get
				{
					return this._count;
				}
				set
				{
					this._count = value;
				}
			}
			
			/// <summary>
			/// Optional with default 0, so an element with skilllv 0 carries only baseid and count.
			/// </summary>
			private uint _skilllv = default(uint);
			[ProtoMember(3, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="skilllv")]
			[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
			public uint skilllv
			{
				get
				{
					return this._skilllv;
				}
				set
				{
					this._skilllv = value;
				}
			}
		}
  }

		/// <summary>
		/// Two-field message: a repeated list of ulong values and an optional mode number.
		/// </summary>
		[global::System.Serializable, ProtoContract(Name=@"MatchingUserList")]
		public class MatchingUserList : IExtensible {
			/// <summary>
			/// Holds fields with unknown tags so they survive a round trip.
			/// </summary>
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// Repeated ulong without packing. Each value is written under its own key 0x08. An
			/// empty list writes nothing.
			/// </summary>
			private readonly List<ulong> _userfbid = new List<ulong>();
			[ProtoMember(1, DataFormat=DataFormat.TwosComplement, Name="userfbid")]
			public List<ulong> userfbid
			{
				get
				{
					return this._userfbid;
				}
			}
			
			/// <summary>
			/// Optional here, so a roommode of 0 is omitted. HallResponseGameInfo uses tag 4 for a
			/// required field of the same name, where 0 is always written.
			/// </summary>
			private uint _roommode = default(uint);
			[ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="roommode")]
			[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
			public uint roommode
			{
				get
				{
					return this._roommode;
				}
				set
				{
					this._roommode = value;
				}
			}
		}

    /// <summary>
    /// All four fields are required and have no initializers. A new instance starts with serverip
    /// null and the numbers at 0, and those zeros are still written.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"HallResponseGameInfo")]
    public class HallResponseGameInfo : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// Written as length-prefixed UTF-8. Unlike BinaryFile.name, there is no string.Empty
      /// initializer, so an unset value stays null.
      /// </summary>
      private string _serverip;
      [ProtoMember(1, IsRequired = true, DataFormat=DataFormat.Default, Name="serverip")]
      public string serverip
      {
        get
        {
          return this._serverip;
        }
        set
        {
          this._serverip = value;
        }
      }

      /// <summary>
      /// Stored as a full uint with no range check in this class, so values above 65535 serialize
      /// without complaint.
      /// </summary>
      private uint _serverport;
      [ProtoMember(2, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="serverport")]
      public uint serverport
      {
        get
        {
          return this._serverport;
        }
        set
        {
          this._serverport = value;
        }
      }

      /// <summary>
      /// Required varint, written even at 0.
      /// </summary>
      private uint _roomid;
      [ProtoMember(3, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="roomid")]
      public uint roomid
      {
        get
        {
          return this._roomid;
        }
        set
        {
          this._roomid = value;
        }
      }

      private uint _roommode;
      [ProtoMember(4, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="roommode")]
      public uint roommode
      {
        get
        {
          return this._roommode;
        }
        set
        {
          this._roommode = value;
        }
      }
    }

    /// <summary>
    /// Two required fields: an account number and a mode number. Both are always present on the
    /// wire.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"WantMatching")]
    public class WantMatching : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// ulong varint, written even at 0 because it is required.
      /// </summary>
      private ulong _accid;
      [ProtoMember(1, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="accid")]
      public ulong accid
      {
        get
        {
          return this._accid;
        }
        set
        {
          this._accid = value;
        }
      }

      /// <summary>
      /// Required uint sent next to accid. It is always written, unlike the optional roommode in
      /// MatchingUserList.
      /// </summary>
      private uint _mode;
      [ProtoMember(2, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="mode")]
      public uint mode
      {
        get
        {
          return this._mode;
        }
        set
        {
          this._mode = value;
        }
      }
    }

    /// <summary>
    /// Carries only the account number. Because the field is required, even accid 0 produces a
    /// two-byte message (0x08 0x00).
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"QuitMatching")]
    public class QuitMatching : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      private ulong _accid;
      [ProtoMember(1, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="accid")]
      public ulong accid
      {
        get
        {
          return this._accid;
        }
        set
        {
          this._accid = value;
        }
      }
    }

    /// <summary>
    /// A repeated nested StageData list plus an optional account number.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"SynStageData")]
    public class SynStageData : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// Get-only, so deserializing appends to the existing entries. Each element is a
      /// length-prefixed StageData message under key 0x0A.
      /// </summary>
      private readonly List<SynStageData.StageData> _stageList = new List<SynStageData.StageData>();
      [ProtoMember(1, DataFormat=DataFormat.Default, Name="stageList")]
      public List<SynStageData.StageData> stageList
      {
        get
        {
          return this._stageList;
        }
      }

      /// <summary>
      /// Optional here, unlike the required accid in WantMatching. An accid of 0 is left out.
      /// </summary>
      private ulong _accid = default(ulong);
      [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="accid")]
      [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
      public ulong accid
      {
        get
        {
          return this._accid;
        }
        set
        {
          this._accid = value;
        }
      }

      /// <summary>
      /// Every field is optional with default 0. A StageData whose values are all zero still takes
      /// two bytes in the list: key 0x0A and length 0.
      /// </summary>
      [global::System.Serializable, ProtoContract(Name=@"StageData")]
      public class StageData : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
          return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// ulong varint, omitted when 0.
        /// </summary>
        private ulong _lastStageTime = default(ulong);
        [ProtoMember(1, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="lastStageTime")]
        [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
        public ulong lastStageTime
        {
          get
          {
            return this._lastStageTime;
          }
          set
          {
            this._lastStageTime = value;
          }
        }

        /// <summary>
        /// Signed int with TwosComplement. Negative values are sign-extended to 64 bits, so -1
        /// costs 10 bytes after the key, while positive values stay short.
        /// </summary>
        private int _lastStageID = default(int);
        [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="lastStageID")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int lastStageID
        {
          get
          {
            return this._lastStageID;
          }
          set
          {
            this._lastStageID = value;
          }
        }

        /// <summary>
        /// Signed and optional, so 0 is skipped. A negative score takes the 10-byte form described
        /// for lastStageID.
        /// </summary>
        private int _lastStageScore = default(int);
        [ProtoMember(3, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="lastStageScore")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int lastStageScore
        {
          get
          {
            return this._lastStageScore;
          }
          set
          {
            this._lastStageScore = value;
          }
        }

        /// <summary>
        /// Same encoding rules as lastStageID.
        /// </summary>
        private int _nextStageID = default(int);
        [ProtoMember(4, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="nextStageID")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int nextStageID
        {
          get
          {
            return this._nextStageID;
          }
          set
          {
            this._nextStageID = value;
          }
        }

        /// <summary>
        /// Optional int. Only nonzero values reach the wire.
        /// </summary>
        private int _lastStageStar = default(int);
        [ProtoMember(5, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="lastStageStar")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int lastStageStar
        {
          get
          {
            return this._lastStageStar;
          }
          set
          {
            this._lastStageStar = value;
          }
        }
      }
    }

    /// <summary>
    /// Has the same shape as SynStageData, a repeated nested list plus an optional accid, but its
    /// element is Friend.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"SynFriendData")]
    public class SynFriendData : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// Readonly list filled in place by the reader, so existing entries are kept and new ones
      /// added after them.
      /// </summary>
      private readonly List<SynFriendData.Friend> _friendList = new List<SynFriendData.Friend>();
      [ProtoMember(1, DataFormat=DataFormat.Default, Name="friendList")]
      public List<SynFriendData.Friend> friendList
      {
        get
        {
          return this._friendList;
        }
      }

      /// <summary>
      /// Optional: 0 is omitted, as in SynStageData.
      /// </summary>
      private ulong _accid = default(ulong);
      [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="accid")]
      [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
      public ulong accid
      {
        get
        {
          return this._accid;
        }
        set
        {
          this._accid = value;
        }
      }

      /// <summary>
      /// Both members are required, so every Friend element always carries a uid and an add flag.
      /// </summary>
      [global::System.Serializable, ProtoContract(Name=@"Friend")]
      public class Friend : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
          return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Required ulong: written even when 0.
        /// </summary>
        private ulong _uid;
        [ProtoMember(1, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="uid")]
        public ulong uid
        {
          get
          {
            return this._uid;
          }
          set
          {
            this._uid = value;
          }
        }

        /// <summary>
        /// Because add is required, false is still written as key 0x10 plus 0x00. The flag is never
        /// lost the way an optional false bool would be.
        /// </summary>
        private bool _add;
        [ProtoMember(2, IsRequired = true, DataFormat=DataFormat.Default, Name="add")]
        public bool add
        {
          get
          {
            return this._add;
          }
          set
          {
            this._add = value;
          }
        }
      }
    }

    /// <summary>
    /// No declared fields. Serialized, it is zero bytes unless its extension store holds unknown
    /// fields read earlier.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"RequestFriendStage")]
    public class RequestFriendStage : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
    }

    /// <summary>
    /// A single repeated field of FriendStage entries.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"ResponseFriendStage")]
    public class ResponseFriendStage : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// Get-only list: decoded entries are appended.
      /// </summary>
      private readonly List<ResponseFriendStage.FriendStage> _friendStageList = new List<ResponseFriendStage.FriendStage>();
      [ProtoMember(1, DataFormat=DataFormat.Default, Name="friendStageList")]
      public List<ResponseFriendStage.FriendStage> friendStageList
      {
        get
        {
          return this._friendStageList;
        }
      }

      /// <summary>
      /// Distinct from ResponseFriendSelectedStage.FriendStage despite the same contract name. The
      /// two carry different fields under different tags.
      /// </summary>
      [global::System.Serializable, ProtoContract(Name=@"FriendStage")]
      public class FriendStage : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
          return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Optional here, unlike the required uid in SynFriendData.Friend, so a uid of 0 is not
        /// written.
        /// </summary>
        private ulong _uid = default(ulong);
        [ProtoMember(1, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="uid")]
        [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
        public ulong uid
        {
          get
          {
            return this._uid;
          }
          set
          {
            this._uid = value;
          }
        }

        /// <summary>
        /// Optional ulong with default 0.
        /// </summary>
        private ulong _lastStageTime = default(ulong);
        [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="lastStageTime")]
        [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
        public ulong lastStageTime
        {
          get
          {
            return this._lastStageTime;
          }
          set
          {
            this._lastStageTime = value;
          }
        }

        /// <summary>
        /// Signed optional int. Negatives take 10 bytes, as in StageData.
        /// </summary>
        private int _nextStageID = default(int);
        [ProtoMember(3, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="nextStageID")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int nextStageID
        {
          get
          {
            return this._nextStageID;
          }
          set
          {
            this._nextStageID = value;
          }
        }
      }
    }

    /// <summary>
    /// Both fields are optional. A default instance (0 and 0) serializes to zero bytes.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"RequestFriendSelectedStage")]
    public class RequestFriendSelectedStage : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// Signed int with default 0. Only nonzero ids are written.
      /// </summary>
      private int _selectedStageID = default(int);
      [ProtoMember(1, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="selectedStageID")]
      [global::System.ComponentModel.DefaultValueAttribute(default(int))]
      public int selectedStageID
      {
        get
        {
          return this._selectedStageID;
        }
        set
        {
          this._selectedStageID = value;
        }
      }

      /// <summary>
      /// Optional ulong under tag 2, omitted when 0.
      /// </summary>
      private ulong _uid = default(ulong);
      [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="uid")]
      [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
      public ulong uid
      {
        get
        {
          return this._uid;
        }
        set
        {
          this._uid = value;
        }
      }
    }

    /// <summary>
    /// Same outer shape as ResponseFriendStage, but its nested FriendStage has rank, uid and score
    /// instead.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"ResponseFriendSelectedStage")]
    public class ResponseFriendSelectedStage : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// Readonly list. The reader adds to it rather than replacing it.
      /// </summary>
      private readonly List<ResponseFriendSelectedStage.FriendStage> _friendStageList = new List<ResponseFriendSelectedStage.FriendStage>();
      [ProtoMember(1, DataFormat=DataFormat.Default, Name="friendStageList")]
      public List<ResponseFriendSelectedStage.FriendStage> friendStageList
      {
        get
        {
          return this._friendStageList;
        }
      }

      /// <summary>
      /// A separate type from ResponseFriendStage.FriendStage. Code must name the outer class to
      /// pick the right one.
      /// </summary>
      [global::System.Serializable, ProtoContract(Name=@"FriendStage")]
      public class FriendStage : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
          return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Signed optional int. A rank of 0 is not written.
        /// </summary>
        private int _rank = default(int);
        [ProtoMember(1, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="rank")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int rank
        {
          get
          {
            return this._rank;
          }
          set
          {
            this._rank = value;
          }
        }

        /// <summary>
        /// Optional here and at tag 2, where the other FriendStage has uid at tag 1.
        /// </summary>
        private ulong _uid = default(ulong);
        [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="uid")]
        [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
        public ulong uid
        {
          get
          {
            return this._uid;
          }
          set
          {
            this._uid = value;
          }
        }

        /// <summary>
        /// Signed. Negative scores encode in 10 bytes, as with the other int fields.
        /// </summary>
        private int _score = default(int);
        [ProtoMember(3, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="score")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int score
        {
          get
          {
            return this._score;
          }
          set
          {
            this._score = value;
          }
        }
      }
    }

    /// <summary>
    /// No fields. Its serialized form is empty unless it is carrying extension data.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"RequestShopData")]
    public class RequestShopData : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
    }

    /// <summary>
    /// A single repeated list of ShopData entries.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"ResponseShopData")]
    public class ResponseShopData : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }

      /// <summary>
      /// Get-only list filled by the reader.
      /// </summary>
      private readonly List<ResponseShopData.ShopData> _shopDataList = new List<ResponseShopData.ShopData>();
      [ProtoMember(1, DataFormat=DataFormat.Default, Name="shopDataList")]
      public List<ResponseShopData.ShopData> shopDataList
      {
        get
        {
          return this._shopDataList;
        }
      }

      /// <summary>
      /// Two optional fields: a signed id and a float.
      /// </summary>
      [global::System.Serializable, ProtoContract(Name=@"ShopData")]
      public class ShopData : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
          return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Optional signed int, omitted at 0.
        /// </summary>
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="id")]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
          get
          {
            return this._id;
          }
          set
          {
            this._id = value;
          }
        }

        /// <summary>
        /// The only float in these contracts. It is stored as a float, so amounts beyond its 24-bit
        /// mantissa lose precision.
        /// </summary>
        private float _gold = default(float);
        /// <summary>
        /// FixedSize makes this a 32-bit fixed field: key 0x15 (tag 2, wire type 5) plus 4 bytes,
        /// five bytes whenever the value is nonzero. A value of 0 is omitted.
        /// </summary>
        [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.FixedSize, Name="gold")]
        [global::System.ComponentModel.DefaultValueAttribute(default(float))]
        public float gold
        {
          get
          {
            return this._gold;
          }
          set
          {
            this._gold = value;
          }
        }
      }
    }

    /// <summary>
    /// No fields. Like RequestShopData, it serializes to nothing unless extension data is present.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"TimeCheck")]
    public class TimeCheck : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
    }

    /// <summary>
    /// Empty message with the same zero-byte form.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"RequestTotalStageData")]
    public class RequestTotalStageData : IExtensible {
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
    }

		/// <summary>
		/// Used both as the element type of GameInitParam.userdataList and as
		/// GameInitParamOneUser.userdata, so a change here affects both.
		/// </summary>
		[global::System.Serializable, ProtoContract(Name=@"GameUserInitData")]
		public class GameUserInitData : IExtensible {
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// Required ulong, always written.
			/// </summary>
			private ulong _accid;
			[ProtoMember(1, IsRequired = true, DataFormat=DataFormat.TwosComplement, Name="accid")]
			public ulong accid
			{
				get
				{
					return this._accid;
				}
				set
				{
					this._accid = value;
				}
			}
			
			/// <summary>
			/// Initialized to string.Empty to match DefaultValue(""). An empty name is omitted and
			/// comes back empty, not null.
			/// </summary>
			private string _username = string.Empty;

      [ProtoMember(2, IsRequired = false, DataFormat=DataFormat.Default, Name="username")]
      [DefaultValue("")]
      public string username
      {
        get
        {
          return this._username;
        }
        set
        {
          this._username = value;
        }
      }
			
			/// <summary>
			/// Optional uint, omitted at 0.
			/// </summary>
			private uint _time = default(uint);
			[ProtoMember(3, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="time")]
			[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
			public uint time
			{
				get
				{
					return this._time;
				}
				set
				{
					this._time = value;
				}
			}
			
			/// <summary>
			/// Optional ulong varint. Large values take up to 10 bytes.
			/// </summary>
			private ulong _fbid = default(ulong);
			[ProtoMember(4, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="fbid")]
			[global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
			public ulong fbid
			{
				get
				{
					return this._fbid;
				}
				set
				{
					this._fbid = value;
				}
			}
		}

		/// <summary>
		/// Carries a list of GameUserInitData plus two optional counters.
		/// </summary>
		[global::System.Serializable, ProtoContract(Name=@"GameInitParam")]
		public class GameInitParam : IExtensible {
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// Each element is a full length-prefixed GameUserInitData message. The list is
			/// appended to on read.
			/// </summary>
			private readonly List<GameUserInitData> _userdataList = new List<GameUserInitData>();
			[ProtoMember(1, DataFormat=DataFormat.Default, Name="userdataList")]
			public List<GameUserInitData> userdataList
			{
				get
				{
					return this._userdataList;
				}
			}
			
			/// <summary>
			/// Optional uint at tag 2, separate from the per-user time inside each list element.
			/// </summary>
			private uint _time = default(uint);
			[ProtoMember(2, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="time")]
			[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
			public uint time
			{
				get
				{
					return this._time;
				}
				set
				{
					this._time = value;
				}
			}
			
			/// <summary>
			/// Optional: 0 is omitted, as the DefaultValue says.
			/// </summary>
			private uint _questcount = default(uint);

      [ProtoMember(3, IsRequired = false, DataFormat=DataFormat.TwosComplement, Name="questcount")]
      [DefaultValue(default(uint))]
      public uint questcount
      {
        get
        {
          return this._questcount;
        }
        set
        {
          this._questcount = value;
        }
      }
		}

		/// <summary>
		/// Wraps a single GameUserInitData, where GameInitParam holds a list of them.
		/// </summary>
		[global::System.Serializable, ProtoContract(Name=@"GameInitParamOneUser")]
		public class GameInitParamOneUser : IExtensible {
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// Null by default and DefaultValue(null), so an unset userdata writes nothing. A
			/// reader whose stream lacks tag 1 leaves it null. Callers must check for null before
			/// reading its fields.
			/// </summary>
			private GameUserInitData _userdata = null;
			[ProtoMember(1, IsRequired = false, DataFormat=DataFormat.Default, Name="userdata")]
			[global::System.ComponentModel.DefaultValueAttribute(null)]
			public GameUserInitData userdata
			{
				get
				{
					return this._userdata;
				}
				set
				{
					this._userdata = value;
				}
			}
		}

}
