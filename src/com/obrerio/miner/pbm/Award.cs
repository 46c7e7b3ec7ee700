/*
 * Holds one award record as a protobuf-net contract: each property maps to a numbered field, and
 * protobuf-net reads and writes the instance by those tag numbers, not by property name. The tags
 * are 1 and 3 through 8, with 2 unused, so data arriving under tag 2 binds to no property. Unknown
 * fields are kept in the IExtensible extension object, so they survive a read followed by a write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="Award")]
	public class Award : global::ProtoBuf.IExtensible
	{
		public Award()
		{
		}
		
		/// <summary>
		/// sid is optional with a default of 0. A value of 0 is left out when writing, and reading
		/// a message without tag 1 keeps the initializer's 0. The initializer and DefaultValue must
		/// therefore stay equal.
		/// </summary>
		private uint _sid = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="sid", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint sid
		{
			get { return this._sid; }
			set { this._sid = value; }
		}
		private uint _gold;
		/// <summary>
		/// Required fixed32 fields are written every time, zero included. With tag 3 each one costs
		/// a one-byte key (3 &lt;&lt; 3 | 5 = 29) plus four bytes, five bytes whatever the value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="gold", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint gold
		{
			get { return this._gold; }
			set { this._gold = value; }
		}
		private uint _diamond;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="diamond", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint diamond
		{
			get { return this._diamond; }
			set { this._diamond = value; }
		}
		private uint _cupExp;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="cupExp", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint cupExp
		{
			get { return this._cupExp; }
			set { this._cupExp = value; }
		}
		private uint _propSid;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="propSid", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint propSid
		{
			get { return this._propSid; }
			set { this._propSid = value; }
		}
		private uint _time;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="time", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint time
		{
			get { return this._time; }
			set { this._time = value; }
		}
		private AwardTypes _awardType;
		/// <summary>
		/// The enum goes on the wire as a varint of its underlying number.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="awardType", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public AwardTypes awardType
		{
			get { return this._awardType; }
			set { this._awardType = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
