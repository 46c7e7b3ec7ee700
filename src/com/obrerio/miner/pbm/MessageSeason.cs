/*
 * Season messages as protobuf-net contracts, paired as requests with odd command numbers and
 * replies with the next even one, from 1801 to 1810. Every request carries only message_type and
 * cmd, which hold their defaults and so are left off the wire. The replies add season data, one
 * role record, a list of records or a Result. SeasonAward and RoleInfo have no type or command and
 * travel only nested: SeasonAward inside ResSeasonInfo's list, and RoleInfo alone in ResRoleInfo
 * or repeated in ResSeasonRank. Each class keeps unknown fields in its extension object, so they
 * survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	/// <summary>
	/// Season group 1800, cmd 1801, no payload.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqSeasonInfo")]
	public class ReqSeasonInfo : IExtensible
	{
		/// <summary>
		/// This member is left out when serialized while it equals its DefaultValue of 1800, and a
		/// reader restores it from this initializer, so a fresh request serializes to an empty
		/// message.
		/// </summary>
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		/// <summary>
		/// The initializer and DefaultValue must match: if DefaultValue were 1800 but the
		/// initializer 1801, a cmd set to 1800 would be omitted and read back as 1801.
		/// </summary>
		private uint _cmd = (uint)1801;
		[DefaultValue((uint)1801)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// The store for unknown fields is created only when createIfMissing is true; with
			// false this returns whatever is held, which may be null.
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Season group 1800, cmd 1802: the current season and its awards.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResSeasonInfo")]
	public class ResSeasonInfo : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		/// <summary>
		/// Reply numbers are the request's plus one, but a reply left at its defaults omits both
		/// members, so the pairing lives in these initializers on each side.
		/// </summary>
		private uint _cmd = (uint)1802;
		[DefaultValue((uint)1802)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Required fixed32, so it is written even when 0, as tag 0x1D and four bytes.
		/// </summary>
		private uint _seasonId;
		[ProtoMember(3, IsRequired = true, Name = @"seasonId", DataFormat = DataFormat.FixedSize)]
		public uint seasonId
		{
			get { return _seasonId; }
			set { _seasonId = value; }
		}
		/// <summary>
		/// The enum's int value goes as a varint under tag 0x20; being required, a zero status is
		/// still written.
		/// </summary>
		private SeasonStatus _status;
		[ProtoMember(4, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
		public SeasonStatus status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// A required string, sent as UTF-8 after a length prefix; nothing here checks or parses
		/// its format.
		/// </summary>
		private string _beginDate;
		[ProtoMember(5, IsRequired = true, Name = @"beginDate", DataFormat = DataFormat.Default)]
		public string beginDate
		{
			get { return _beginDate; }
			set { _beginDate = value; }
		}
		/// <summary>
		/// Same encoding as beginDate, under tag 0x32; the two are independent strings and nothing
		/// here orders them.
		/// </summary>
		private string _endDate;
		[ProtoMember(6, IsRequired = true, Name = @"endDate", DataFormat = DataFormat.Default)]
		public string endDate
		{
			get { return _endDate; }
			set { _endDate = value; }
		}
		/// <summary>
		/// joinMoney and joinCount are plain required fixed32 values under tags 0x3D and 0x45, kept
		/// as sent with no range check.
		/// </summary>
		private uint _joinMoney;
		[ProtoMember(7, IsRequired = true, Name = @"joinMoney", DataFormat = DataFormat.FixedSize)]
		public uint joinMoney
		{
			get { return _joinMoney; }
			set { _joinMoney = value; }
		}
		private uint _joinCount;
		[ProtoMember(8, IsRequired = true, Name = @"joinCount", DataFormat = DataFormat.FixedSize)]
		public uint joinCount
		{
			get { return _joinCount; }
			set { _joinCount = value; }
		}
		/// <summary>
		/// Repeated nested messages under tag 0x4A, one per band; a read appends to this read-only
		/// list instead of replacing it, so reusing an instance for a second reply would hold both
		/// replies' bands.
		/// </summary>
		private readonly List<SeasonAward> _seasonAward = new List<SeasonAward>();
		[ProtoMember(9, Name = @"seasonAward", DataFormat = DataFormat.Default)]
		public List<SeasonAward> seasonAward
		{
			get { return _seasonAward; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// One season award band; no type or cmd. level 1 to 4; endPercent is the band's last place in percent of the players.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SeasonAward")]
	public class SeasonAward : IExtensible
	{
		/// <summary>
		/// Both members are fixed32, so nothing here holds level to 1..4 or endPercent to 0..100;
		/// those ranges rest on the sender.
		/// </summary>
		private uint _level;
		[ProtoMember(1, IsRequired = true, Name = @"level", DataFormat = DataFormat.FixedSize)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
		private uint _endPercent;
		[ProtoMember(2, IsRequired = true, Name = @"endPercent", DataFormat = DataFormat.FixedSize)]
		public uint endPercent
		{
			get { return _endPercent; }
			set { _endPercent = value; }
		}
		/// <summary>
		/// A required nested message for field 3, written as tag 0x1A and a length prefix before
		/// Award's own fields.
		/// </summary>
		private Award _award;
		[ProtoMember(3, IsRequired = true, Name = @"award", DataFormat = DataFormat.Default)]
		public Award award
		{
			get { return _award; }
			set { _award = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Season group 1800, cmd 1803, no payload: the own season record.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqRoleInfo")]
	public class ReqRoleInfo : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1803;
		[DefaultValue((uint)1803)]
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
	/// Season group 1800, cmd 1804: the own season record; roleUid 0 is not joined.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResRoleInfo")]
	public class ResRoleInfo : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1804;
		[DefaultValue((uint)1804)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// The record nests under tag 0x1A with its own length prefix, so a reader can take or skip
		/// it as one block.
		/// </summary>
		private RoleInfo _roleInfo;
		[ProtoMember(3, IsRequired = true, Name = @"roleInfo", DataFormat = DataFormat.Default)]
		public RoleInfo roleInfo
		{
			get { return _roleInfo; }
			set { _roleInfo = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// One season record; no type or cmd. awardLevel 0 means the band follows from index.
	/// </summary>
	[Serializable, ProtoContract(Name = @"RoleInfo")]
	public class RoleInfo : IExtensible
	{
		/// <summary>
		/// Fixed64 under tag 0x09, so it takes eight bytes even for 0.
		/// </summary>
		private ulong _roleUid;
		[ProtoMember(1, IsRequired = true, Name = @"roleUid", DataFormat = DataFormat.FixedSize)]
		public ulong roleUid
		{
			get { return _roleUid; }
			set { _roleUid = value; }
		}
		/// <summary>
		/// Sent as UTF-8 under tag 0x12 with a length prefix.
		/// </summary>
		private string _roleName;
		[ProtoMember(2, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
		public string roleName
		{
			get { return _roleName; }
			set { _roleName = value; }
		}
		private uint _score;
		/// <summary>
		/// Fixed32 under tag 0x1D, so scores up to 4294967295 fit.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"score", DataFormat = DataFormat.FixedSize)]
		public uint score
		{
			get { return _score; }
			set { _score = value; }
		}
		/// <summary>
		/// Fixed32 under tag 0x25, so an index of 0 still costs five bytes with its tag.
		/// </summary>
		private uint _index;
		[ProtoMember(4, IsRequired = true, Name = @"index", DataFormat = DataFormat.FixedSize)]
		public uint index
		{
			get { return _index; }
			set { _index = value; }
		}
		/// <summary>
		/// Signed varint under tag 0x28: 0 takes one byte after the tag, while a negative level
		/// such as -1 is sign-extended to ten bytes rather than zigzag-encoded.
		/// </summary>
		private int _awardLevel;
		[ProtoMember(5, IsRequired = true, Name = @"awardLevel", DataFormat = DataFormat.TwosComplement)]
		public int awardLevel
		{
			get { return _awardLevel; }
			set { _awardLevel = value; }
		}
		/// <summary>
		/// A bool sent as a varint under tag 0x30, 1 for true and 0 for false; being required,
		/// false is sent too.
		/// </summary>
		private bool _haveAward;
		[ProtoMember(6, IsRequired = true, Name = @"haveAward", DataFormat = DataFormat.Default)]
		public bool haveAward
		{
			get { return _haveAward; }
			set { _haveAward = value; }
		}
		IExtension extensionObject;
		/// <summary>
		/// Unknown fields of a nested RoleInfo are kept on that RoleInfo, not on the reply that
		/// holds it.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Season group 1800, cmd 1805, no payload.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqSeasonRank")]
	public class ReqSeasonRank : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1805;
		[DefaultValue((uint)1805)]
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
	/// Season group 1800, cmd 1806: the season leaderboard.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResSeasonRank")]
	public class ResSeasonRank : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1806;
		[DefaultValue((uint)1806)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Repeated RoleInfo under tag 0x1A, one length-prefixed record per row in list order; an
		/// empty board writes nothing, and a read appends to this list.
		/// </summary>
		private readonly List<RoleInfo> _roleInfo = new List<RoleInfo>();
		[ProtoMember(3, Name = @"roleInfo", DataFormat = DataFormat.Default)]
		public List<RoleInfo> roleInfo
		{
			get { return _roleInfo; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Season group 1800, cmd 1807, no payload: join for joinMoney diamonds.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqJoinSeasonMessage")]
	public class ReqJoinSeasonMessage : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1807;
		[DefaultValue((uint)1807)]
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
	/// Season group 1800, cmd 1808.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResJoinSeasonMessage")]
	public class ResJoinSeasonMessage : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1808;
		[DefaultValue((uint)1808)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Result's int value goes as a varint under tag 0x18; being required, a zero result is
		/// still written.
		/// </summary>
		private Result _result;
		[ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		public Result result
		{
			get { return _result; }
			set { _result = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Season group 1800, cmd 1809, no payload: claim the season award.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqGetAward")]
	public class ReqGetAward : IExtensible
	{
		/// <summary>
		/// Like every request here, a default ReqGetAward serializes to zero bytes, so its bytes
		/// alone cannot tell it apart from the other requests.
		/// </summary>
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1809;
		[DefaultValue((uint)1809)]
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
	/// Season group 1800, cmd 1810.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResGetAward")]
	public class ResGetAward : IExtensible
	{
		private uint _message_type = (uint)1800;
		[DefaultValue((uint)1800)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1810;
		[DefaultValue((uint)1810)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		/// <summary>
		/// Because cmd is left out while it equals 1808 or 1810, a ResJoinSeasonMessage and a
		/// ResGetAward with the same result serialize to the same bytes: tag 0x18 and the value.
		/// </summary>
		private Result _result;
		[ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		public Result result
		{
			get { return _result; }
			set { _result = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
