/*
 * Defines the protobuf-net contracts for the battle messages: ending a battle and its reply,
 * dying, being hit, attacking, and reviving with its result. Every class starts with the same
 * header pair: message_type 1600 on field 1 and a per-class cmd from 1604 to 1610 on field 2. Both
 * header fields are optional, and each has a DefaultValue equal to its initializer. So
 * protobuf-net leaves them off the wire, and the reader restores them from the initializer. Only
 * ReqBattleEnd and ResReviveResult carry fields beyond the header.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace com.obrerio.miner.pbm{
	/// <summary>
	/// Request with cmd 1606 that carries four uint totals after the header. Each total is fixed32
	/// and required, so each costs 5 bytes (1 tag byte plus 4 data bytes) on every send, even at 0.
	/// The payload is therefore always 20 bytes, plus any header field that differs from its
	/// default.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqBattleEnd")]
	public class ReqBattleEnd : IExtensible
	{
		/// <summary>
		/// Optional with a DefaultValue equal to the initializer: protobuf-net skips writing it
		/// while it equals 1600. A reader that finds the field absent keeps the initializer's 1600.
		/// The two literals must stay equal; if they differed, a value matching the attribute would
		/// be dropped on write and come back as the initializer value.
		/// </summary>
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		/// <summary>
		/// Same rule as message_type: 1606 is omitted on write and restored from the initializer on
		/// read. A received ReqBattleEnd therefore reports cmd 1606 whether or not the sender wrote
		/// it. Within group 1600, the cmd is what separates this class from the others.
		/// </summary>
		private uint _cmd = (uint)1606;
		[DefaultValue((uint)1606)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// DataFormat.FixedSize encodes the uint as fixed32, four bytes whatever the value, so 5
		/// kills and 4,000,000,000 kills cost the same. IsRequired makes protobuf-net write it even
		/// when it is 0. The same holds for score, gold and ranking below.
		/// </summary>
		private uint _killNum;
		[ProtoMember(3, IsRequired = true, Name = @"killNum", DataFormat = DataFormat.FixedSize)]
		public uint killNum
		{
			get { return _killNum; }
			set { _killNum = value; }
		}
		private uint _score;
		[ProtoMember(4, IsRequired = true, Name = @"score", DataFormat = DataFormat.FixedSize)]
		public uint score
		{
			get { return _score; }
			set { _score = value; }
		}
		private uint _gold;
		[ProtoMember(5, IsRequired = true, Name = @"gold", DataFormat = DataFormat.FixedSize)]
		public uint gold
		{
			get { return _gold; }
			set { _gold = value; }
		}
		private uint _ranking;
		[ProtoMember(6, IsRequired = true, Name = @"ranking", DataFormat = DataFormat.FixedSize)]
		public uint ranking
		{
			get { return _ranking; }
			set { _ranking = value; }
		}
		/// <summary>
		/// For expandos, so here
		/// </summary>
		IExtension extensionObject;
		
		/// <summary>
		/// For expandos
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// Delegates to protobuf-net's Extensible helper, which keeps field numbers this
			// contract does not declare in extensionObject. Those fields are written back out when
			// the object is re-serialized. With createIfMissing false, it can return null when
			// nothing has been stored.
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Generated StoC
	/// 战斗结果
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResBattleEnd")]
	public class ResBattleEnd : IExtensible
	{
		/// <summary>
		/// ResBattleEnd declares only the header pair, both at their defaults, so a freshly
		/// constructed instance serializes to zero bytes. The receiver gets cmd 1607 from the
		/// initializer rather than from the data. ReqDie, ReqUnderAttack, ReqAttack and ReqRevive
		/// below are built the same way.
		/// </summary>
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1607;
		[DefaultValue((uint)1607)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// For expandos, so here
		/// </summary>
		IExtension extensionObject;
		
		/// <summary>
		/// For expandos
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Generated CtoS
	/// 请求死亡
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqDie")]
	public class ReqDie : IExtensible
	{
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1608;
		[DefaultValue((uint)1608)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// For expandos, so here
		/// </summary>
		IExtension extensionObject;
		
		/// <summary>
		/// For expandos
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Generated CtoS
	/// 受到pvp攻击
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqUnderAttack")]
	public class ReqUnderAttack : IExtensible
	{
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1609;
		[DefaultValue((uint)1609)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// For expandos, so here
		/// </summary>
		IExtension extensionObject;
		
		/// <summary>
		/// For expandos
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Generated CtoS
	/// 请求攻击pvp玩家
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqAttack")]
	public class ReqAttack : IExtensible
	{
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1610;
		[DefaultValue((uint)1610)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// For expandos, so here
		/// </summary>
		IExtension extensionObject;
		
		/// <summary>
		/// For expandos
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Generated CtoS
	/// 复活
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqRevive")]
	public class ReqRevive : IExtensible
	{
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		/// <summary>
		/// ReqRevive uses cmd 1604 and ResReviveResult uses 1605, lower than the battle-end pair at
		/// 1606 and 1607. So cmd values do not follow the order of classes in this file.
		/// </summary>
		private uint _cmd = (uint)1604;
		[DefaultValue((uint)1604)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// For expandos, so here
		/// </summary>
		IExtension extensionObject;
		
		/// <summary>
		/// For expandos
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Generated StoC
	/// 复活结果
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResReviveResult")]
	public class ResReviveResult : IExtensible
	{
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1605;
		[DefaultValue((uint)1605)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Result is encoded as a varint (TwosComplement). Being required, it is written even when
		/// it holds the enum's zero value, so a reply always states its result explicitly.
		/// </summary>
		private Result _result;
		[ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		public Result result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// For expandos, so here
		/// </summary>
		IExtension extensionObject;
		
		/// <summary>
		/// For expandos
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
