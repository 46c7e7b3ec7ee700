/*
 * Defines the protobuf-net contracts for cups: buying one, requesting the owned list, requesting
 * and receiving the current cup, and a level-up notice. It also defines the CupData record those
 * messages embed. Each message carries message_type 1400 and a cmd from 1401 to 1407 as optional
 * fields that stay off the wire while they hold their defaults. ResCupInfo returns CupData entries
 * as a repeated field. ReqCurrentCupInfo and ResCurrentCupInfo each carry at most one CupData,
 * which may be null. CupData itself has no header pair.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace com.obrerio.miner.pbm{
	

	/// <summary>
	/// Generated CtoS
	/// 购买杯子
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqBuyCup")]
	public class ReqBuyCup : IExtensible
	{
		/// <summary>
		/// Header group 1400 is shared by every cup message. The cmd pairs 1401/1402, 1403/1404 and
		/// 1405/1406 match the request and response classes that follow, and 1407 stands alone for
		/// ResCupLevelUp.
		/// </summary>
		private uint _message_type = (uint)1400;
		[DefaultValue((uint)1400)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1401;
		[DefaultValue((uint)1401)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Optional with default 0: a sid of 0 is never written, and a reader that finds no field 3
		/// also gets 0. So a sid of 0 cannot be told apart from an omitted sid. A non-zero sid is
		/// sent as fixed32, 5 bytes including the tag.
		/// </summary>
		private uint _sid = default(uint);
		[DefaultValue((uint)0)]
		[ProtoMember(3, IsRequired = false, Name = @"sid", DataFormat = DataFormat.FixedSize)]
		public uint sid
		{
			get { return _sid; }
			set { _sid = value; }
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
	/// 购买杯子消息返回
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResBuyCup")]
	public class ResBuyCup : IExtensible
	{
		private uint _message_type = (uint)1400;
		[DefaultValue((uint)1400)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1402;
		[DefaultValue((uint)1402)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Required varint enum, written on every reply even at the enum's zero value.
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
	
	/// <summary>
	/// Generated CtoS
	/// 请求杯子信息
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqCupInfo")]
	public class ReqCupInfo : IExtensible
	{
		private uint _message_type = (uint)1400;
		[DefaultValue((uint)1400)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1403;
		[DefaultValue((uint)1403)]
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
	/// 杯子信息
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResCupInfo")]
	public class ResCupInfo : IExtensible
	{
		private uint _message_type = (uint)1400;
		[DefaultValue((uint)1400)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1404;
		[DefaultValue((uint)1404)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// The list is created here and exposed through a getter only, so protobuf-net fills this
		/// same instance by adding entries on read instead of assigning a new list. Field 3 is
		/// repeated but not packed: each CupData is a separate length-delimited entry, so three
		/// cups produce three field-3 records. An empty list writes nothing and reads back as an
		/// empty list, never null.
		/// </summary>
		private readonly List<CupData> _cups = new List<CupData>();
		[ProtoMember(3, Name = @"cups", DataFormat = DataFormat.Default)]
		public List<CupData> cups
		{
			get { return _cups; }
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
	/// 请求杯子等级消息
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqCurrentCupInfo")]
	public class ReqCurrentCupInfo : IExtensible
	{
		private uint _message_type = (uint)1400;
		[DefaultValue((uint)1400)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1405;
		[DefaultValue((uint)1405)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// DefaultValue(null) with IsRequired false means a null cupdata is left off the wire. A
		/// reader that finds no field 3 leaves the property null, so code reading it has to handle
		/// null.
		/// </summary>
		private CupData _cupdata = default(CupData);
		[DefaultValue(null)]
		[ProtoMember(3, IsRequired = false, Name = @"cupdata", DataFormat = DataFormat.Default)]
		public CupData cupdata
		{
			get { return _cupdata; }
			set { _cupdata = value; }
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
	/// 杯子等级改变广播消息
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResCurrentCupInfo")]
	public class ResCurrentCupInfo : IExtensible
	{
		private uint _message_type = (uint)1400;
		[DefaultValue((uint)1400)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1406;
		[DefaultValue((uint)1406)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Same contract as ReqCurrentCupInfo.cupdata, only under cmd 1406. A message received
		/// without field 3 has cupdata null.
		/// </summary>
		private CupData _cupdata = default(CupData);
		[DefaultValue(null)]
		[ProtoMember(3, IsRequired = false, Name = @"cupdata", DataFormat = DataFormat.Default)]
		public CupData cupdata
		{
			get { return _cupdata; }
			set { _cupdata = value; }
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
	/// 杯子升级提示消息
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResCupLevelUp")]
	public class ResCupLevelUp : IExtensible
	{
		private uint _message_type = (uint)1400;
		[DefaultValue((uint)1400)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1407;
		[DefaultValue((uint)1407)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// formSid and sid are both required fixed32 values, so each level-up notice always carries
		/// the pair. That is 10 bytes of payload even when either value is 0.
		/// </summary>
		private uint _formSid;
		[ProtoMember(3, IsRequired = true, Name = @"formSid", DataFormat = DataFormat.FixedSize)]
		public uint formSid
		{
			get { return _formSid; }
			set { _formSid = value; }
		}
		private uint _sid;
		[ProtoMember(4, IsRequired = true, Name = @"sid", DataFormat = DataFormat.FixedSize)]
		public uint sid
		{
			get { return _sid; }
			set { _sid = value; }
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
	/// 杯子信息
	/// </summary>
	[Serializable, ProtoContract(Name = @"CupData")]
	public class CupData : IExtensible
	{
		/// <summary>
		/// Field numbering starts at 1 here because CupData has no message_type/cmd header. sid is
		/// required, so it is written on every entry, including each element of ResCupInfo.cups.
		/// </summary>
		private uint _sid;
		[ProtoMember(1, IsRequired = true, Name = @"sid", DataFormat = DataFormat.FixedSize)]
		public uint sid
		{
			get { return _sid; }
			set { _sid = value; }
		}
		/// <summary>
		/// bool uses the default varint encoding. Because it is required, false is still written,
		/// costing 2 bytes (tag plus one value byte). canBuy and timeout follow the same rule.
		/// </summary>
		private bool _equip;
		[ProtoMember(2, IsRequired = true, Name = @"equip", DataFormat = DataFormat.Default)]
		public bool equip
		{
			get { return _equip; }
			set { _equip = value; }
		}
		/// <summary>
		/// uid is a 64-bit value encoded as fixed64. When non-zero it costs 9 bytes (tag plus 8);
		/// when 0 it is omitted and reads back as 0.
		/// </summary>
		private ulong _uid = default(ulong);
		[DefaultValue(default(ulong))]
		[ProtoMember(3, IsRequired = false, Name = @"uid", DataFormat = DataFormat.FixedSize)]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		/// <summary>
		/// Optional like uid: an exp of 0 is skipped on write, so an absent exp and an exp of 0
		/// arrive identical.
		/// </summary>
		private uint _exp = default(uint);
		[DefaultValue((uint)0)]
		[ProtoMember(4, IsRequired = false, Name = @"exp", DataFormat = DataFormat.FixedSize)]
		public uint exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private bool _canBuy;
		[ProtoMember(5, IsRequired = true, Name = @"canBuy", DataFormat = DataFormat.Default)]
		public bool canBuy
		{
			get { return _canBuy; }
			set { _canBuy = value; }
		}
		private bool _timeout;
		[ProtoMember(6, IsRequired = true, Name = @"timeout", DataFormat = DataFormat.Default)]
		public bool timeout
		{
			get { return _timeout; }
			set { _timeout = value; }
		}
		/// <summary>
		/// Required fixed32, so levelUp appears on every CupData. With the required fields alone,
		/// the smallest entry is sid 5 + equip 2 + canBuy 2 + timeout 2 + levelUp 5 = 16 bytes.
		/// </summary>
		private uint _levelUp;
		[ProtoMember(7, IsRequired = true, Name = @"levelUp", DataFormat = DataFormat.FixedSize)]
		public uint levelUp
		{
			get { return _levelUp; }
			set { _levelUp = value; }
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
			// Unknown fields read into a CupData are kept in extensionObject by protobuf-net's
			// Extensible helper. Re-serializing a received entry therefore carries them along.
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
}
