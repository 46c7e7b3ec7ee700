/*
 * Defines the protobuf-net contracts for props: asking for the worn set, asking for the list of
 * one PropType, and wearing a prop. Each message carries message_type 1300 and a cmd from 1301 to
 * 1305 as optional header fields that stay off the wire at their defaults. ResWearInfo returns
 * bare prop sids as a packed fixed32 list, while ResPropList returns PropData records. The
 * PropType is always sent in ReqPropList and ReqWearing, but ResPropList omits it when it is BAG.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace com.obrerio.miner.pbm{
	
	
	/// <summary>
	/// Generated CtoS
	/// 道具栏信息请求
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqWearInfo")]
	public class ReqWearInfo : IExtensible
	{
		/// <summary>
		/// cmd 1301/1302 pairs ReqWearInfo with ResWearInfo, 1303/1304 pairs ReqPropList with
		/// ResPropList, and 1305 is ReqWearing. All share group 1300.
		/// </summary>
		private uint _message_type = (uint)1300;
		[DefaultValue((uint)1300)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1301;
		[DefaultValue((uint)1301)]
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
	/// 背包信息响应
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResWearInfo")]
	public class ResWearInfo : IExtensible
	{
		private uint _message_type = (uint)1300;
		[DefaultValue((uint)1300)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1302;
		[DefaultValue((uint)1302)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Packed fixed32: all sids go into one length-delimited field-3 record. Three sids cost 1
		/// tag byte, 1 length byte (12) and 12 data bytes, 14 in total. The list is created here
		/// and only filled by protobuf-net on read; an empty list writes nothing and comes back
		/// empty, not null.
		/// </summary>
		private readonly List<uint> _propSids = new List<uint>();
		[ProtoMember(3, Name = @"propSids", DataFormat = DataFormat.FixedSize, Options = MemberSerializationOptions.Packed)]
		public List<uint> propSids
		{
			get { return _propSids; }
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
	/// 仓库信息请求
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqPropList")]
	public class ReqPropList : IExtensible
	{
		private uint _message_type = (uint)1300;
		[DefaultValue((uint)1300)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1303;
		[DefaultValue((uint)1303)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Required varint enum, so the requested PropType is written even when it is the enum's
		/// zero value. The response's propType below is optional instead.
		/// </summary>
		private PropType _propType;
		[ProtoMember(3, IsRequired = true, Name = @"propType", DataFormat = DataFormat.TwosComplement)]
		public PropType propType
		{
			get { return _propType; }
			set { _propType = value; }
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
	/// 道具信息响应
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResPropList")]
	public class ResPropList : IExtensible
	{
		private uint _message_type = (uint)1300;
		[DefaultValue((uint)1300)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1304;
		[DefaultValue((uint)1304)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Optional with DefaultValue(PropType.BAG): a BAG response omits field 3, and the reader
		/// restores BAG from the initializer. Any other type is sent explicitly. The initializer
		/// and the attribute have to name the same member for that round trip to hold.
		/// </summary>
		private PropType _propType = PropType.BAG;
		[DefaultValue(PropType.BAG)]
		[ProtoMember(3, IsRequired = false, Name = @"propType", DataFormat = DataFormat.TwosComplement)]
		public PropType propType
		{
			get { return _propType; }
			set { _propType = value; }
		}
		/// <summary>
		/// Repeated, not packed: each PropData is its own field-4 record, appended to this
		/// getter-only list on read.
		/// </summary>
		private readonly List<PropData> _props = new List<PropData>();
		[ProtoMember(4, Name = @"props", DataFormat = DataFormat.Default)]
		public List<PropData> props
		{
			get { return _props; }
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
	/// 穿戴
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqWearing")]
	public class ReqWearing : IExtensible
	{
		private uint _message_type = (uint)1300;
		[DefaultValue((uint)1300)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1305;
		[DefaultValue((uint)1305)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// propUid is a 32-bit fixed32 value, unlike CupData.uid, which is a 64-bit fixed64. A prop
		/// uid therefore has to fit in a uint.
		/// </summary>
		private uint _propUid;
		[ProtoMember(3, IsRequired = true, Name = @"propUid", DataFormat = DataFormat.FixedSize)]
		public uint propUid
		{
			get { return _propUid; }
			set { _propUid = value; }
		}
		/// <summary>
		/// Required, so ReqWearing always names the PropType along with the prop uid.
		/// </summary>
		private PropType _propType;
		[ProtoMember(4, IsRequired = true, Name = @"propType", DataFormat = DataFormat.TwosComplement)]
		public PropType propType
		{
			get { return _propType; }
			set { _propType = value; }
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
