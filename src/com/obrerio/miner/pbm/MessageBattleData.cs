/*
 * Defines the protobuf-net messages for a match: its start, a knockout by the own dwarf, and the
 * end result. Each class fills its group and command numbers from field initializers, and the
 * first two classes carry nothing else. The result message adds five required unsigned counts,
 * each encoded as a fixed 32-bit value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	/// <summary>
	/// Battle group 1600, cmd 1601, no payload: a match starts.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqBattleBegin")]
	public class ReqBattleBegin : IExtensible
	{
		/// <summary>
		/// Left at 1600, this field is omitted on the wire, because protobuf-net drops non-required
		/// members that equal their DefaultValue. A receiver then falls back to the same
		/// initializer.
		/// </summary>
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1601;
		[DefaultValue((uint)1601)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Battle group 1600, cmd 1602, no payload: the own dwarf knocked out another.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqKill")]
	public class ReqKill : IExtensible
	{
		/// <summary>
		/// ReqKill differs from ReqBattleBegin on the wire only in its cmd default, so the command
		/// number alone tells the two apart.
		/// </summary>
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1602;
		[DefaultValue((uint)1602)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Battle group 1600, cmd 1603: the match result, sent with ReqBattleEnd.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqUpBattleDataMessage")]
	public class ReqUpBattleDataMessage : IExtensible
	{
		private uint _message_type = (uint)1600;
		[DefaultValue((uint)1600)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1603;
		[DefaultValue((uint)1603)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Each of the five required fields is written even when 0, as a one-byte tag plus four
		/// bytes. With message_type and cmd at their defaults, the whole message is 5 × 5 = 25
		/// bytes whatever the values.
		/// </summary>
		private uint _ore;
		[ProtoMember(3, IsRequired = true, Name = @"ore", DataFormat = DataFormat.FixedSize)]
		public uint ore
		{
			get { return _ore; }
			set { _ore = value; }
		}
		private uint _killNum;
		[ProtoMember(4, IsRequired = true, Name = @"killNum", DataFormat = DataFormat.FixedSize)]
		public uint killNum
		{
			get { return _killNum; }
			set { _killNum = value; }
		}
		private uint _ranking;
		[ProtoMember(5, IsRequired = true, Name = @"ranking", DataFormat = DataFormat.FixedSize)]
		public uint ranking
		{
			get { return _ranking; }
			set { _ranking = value; }
		}
		/// <summary>
		/// Being a uint, this field cannot hold a value below zero. FixedSize keeps its encoded
		/// width at four bytes even for small counts.
		/// </summary>
		private uint _score;
		[ProtoMember(6, IsRequired = true, Name = @"score", DataFormat = DataFormat.FixedSize)]
		public uint score
		{
			get { return _score; }
			set { _score = value; }
		}
		private uint _gold;
		[ProtoMember(7, IsRequired = true, Name = @"gold", DataFormat = DataFormat.FixedSize)]
		public uint gold
		{
			get { return _gold; }
			set { _gold = value; }
		}
		/// <summary>
		/// Unknown fields read from the wire are kept here so that protobuf-net can write them
		/// back.
		/// </summary>
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
