/*
 * Rank messages as protobuf-net contracts: a request with only its group and command numbers, a
 * reply with three board places, and a list message whose rows travel as nested ScoreRank
 * messages. Each top-level class starts with message_type and cmd already set, so a new instance
 * needs no setup to be addressed. Every uint and ulong member is written as fixed32 or fixed64, so
 * its size does not depend on its value. Each class keeps fields it does not know in its extension
 * object, so they survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	/// <summary>
	/// Rank group 1700, cmd 1701, no payload: the own places on the boards.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqRoleRank")]
	public class ReqRoleRank : IExtensible
	{
		/// <summary>
		/// Not required and equal to its DefaultValue, this member is left off the wire while it
		/// holds 1700; a reader that finds no field 1 keeps this initializer, so both ends still
		/// see 1700.
		/// </summary>
		private uint _message_type = (uint)1700;
		[DefaultValue((uint)1700)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		/// <summary>
		/// The same rule as message_type holds here, so a default ReqRoleRank has both members at
		/// their defaults and serializes to no bytes at all.
		/// </summary>
		private uint _cmd = (uint)1701;
		[DefaultValue((uint)1701)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		IExtension extensionObject;
		/// <summary>
		/// The store for unknown fields is created on first demand only when createIfMissing is
		/// true; with false this may return null while no unknown field has been read.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Rank group 1700, cmd 1702: the own places; 0 is not on the board.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResRoleRank")]
	public class ResRoleRank : IExtensible
	{
		private uint _message_type = (uint)1700;
		[DefaultValue((uint)1700)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1702;
		[DefaultValue((uint)1702)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Required, so it is written even when 0: field 3 as fixed32 is tag byte 0x1D and four
		/// little-endian bytes, so place 3 goes as 1D 03 00 00 00.
		/// </summary>
		private uint _scoreRank;
		[ProtoMember(3, IsRequired = true, Name = @"scoreRank", DataFormat = DataFormat.FixedSize)]
		public uint scoreRank
		{
			get { return _scoreRank; }
			set { _scoreRank = value; }
		}
		private uint _goldRank;
		[ProtoMember(4, IsRequired = true, Name = @"goldRank", DataFormat = DataFormat.FixedSize)]
		public uint goldRank
		{
			get { return _goldRank; }
			set { _goldRank = value; }
		}
		private uint _killRank;
		[ProtoMember(5, IsRequired = true, Name = @"killRank", DataFormat = DataFormat.FixedSize)]
		public uint killRank
		{
			get { return _killRank; }
			set { _killRank = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Rank group 1700, cmd 1703: sent with rankType as the request, answered with the list.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResScoreRanklist")]
	public class ResScoreRanklist : IExtensible
	{
		private uint _message_type = (uint)1700;
		[DefaultValue((uint)1700)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1703;
		[DefaultValue((uint)1703)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// TwosComplement sends the enum's int value as a varint under tag 0x18; a negative value
		/// would take ten bytes.
		/// </summary>
		private RankType _rankType;
		[ProtoMember(3, IsRequired = true, Name = @"rankType", DataFormat = DataFormat.TwosComplement)]
		public RankType rankType
		{
			get { return _rankType; }
			set { _rankType = value; }
		}
		/// <summary>
		/// Repeated field with only a getter: a read adds rows to this list rather than replacing
		/// it, and an empty list writes nothing, so a request built from a fresh instance carries
		/// just rankType.
		/// </summary>
		private readonly List<ScoreRank> _scoreRanklist = new List<ScoreRank>();
		[ProtoMember(4, Name = @"scoreRanklist", DataFormat = DataFormat.Default)]
		public List<ScoreRank> scoreRanklist
		{
			get { return _scoreRanklist; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// One row of ResScoreRanklist; no type or cmd.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ScoreRank")]
	public class ScoreRank : IExtensible
	{
		private uint _ranknum;
		[ProtoMember(1, IsRequired = true, Name = @"ranknum", DataFormat = DataFormat.FixedSize)]
		public uint ranknum
		{
			get { return _ranknum; }
			set { _ranknum = value; }
		}
		private ulong _roleUid;
		/// <summary>
		/// Fixed64, so it takes eight bytes after tag byte 0x11 whatever the id, 0 included.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"roleUid", DataFormat = DataFormat.FixedSize)]
		public ulong roleUid
		{
			get { return _roleUid; }
			set { _roleUid = value; }
		}
		private string _roleName;
		[ProtoMember(3, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
		public string roleName
		{
			get { return _roleName; }
			set { _roleName = value; }
		}
		private uint _score;
		[ProtoMember(4, IsRequired = true, Name = @"score", DataFormat = DataFormat.FixedSize)]
		public uint score
		{
			get { return _score; }
			set { _score = value; }
		}
		private uint _sid;
		[ProtoMember(5, IsRequired = true, Name = @"sid", DataFormat = DataFormat.FixedSize)]
		public uint sid
		{
			get { return _sid; }
			set { _sid = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
