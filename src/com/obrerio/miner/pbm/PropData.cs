/*
 * Describes one prop entry as a protobuf-net contract with fields tagged 1 to 4. propSid and equip
 * are always written. propUid and expiryDate are dropped from the output when they equal 0, and
 * fall back to 0 when absent on read.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="PropData")]
	public class PropData : global::ProtoBuf.IExtensible
	{
		public PropData()
		{
		}
		
		private uint _propSid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="propSid", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint propSid
		{
			get { return this._propSid; }
			set { this._propSid = value; }
		}
		private bool _equip;
		/// <summary>
		/// A bool is encoded as a one-byte varint, 0 or 1, after the key 16 (tag 2, wire type 0).
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="equip", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool equip
		{
			get { return this._equip; }
			set { this._equip = value; }
		}
		private uint _propUid = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="propUid", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint propUid
		{
			get { return this._propUid; }
			set { this._propUid = value; }
		}
		private int _expiryDate = default(int);
		/// <summary>
		/// TwosComplement writes a plain varint, so a negative expiryDate such as -1 is
		/// sign-extended to ten bytes. Small positive values take one or two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="expiryDate", DataFormat=global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int expiryDate
		{
			get { return this._expiryDate; }
			set { this._expiryDate = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
