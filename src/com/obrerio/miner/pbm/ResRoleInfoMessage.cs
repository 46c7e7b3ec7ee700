/*
 * Reply message holding header values 1000 and 1005 and ten required fields, tags 3 to 12: two
 * 64-bit ids, the role name, gold and diamond counts, a country string and five more 32-bit
 * values. Every required field is written on each serialization whatever its value. The encoding
 * size is therefore fixed apart from the two strings. Unknown tags met while reading are kept in
 * the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ResRoleInfoMessage")]
	public class ResRoleInfoMessage : global::ProtoBuf.IExtensible
	{
		public ResRoleInfoMessage()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1005;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1005)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private ulong _user_id;
		/// <summary>
		/// Worked size with the header at its defaults: the two fixed64 ids take 9 bytes each and
		/// the six fixed32 fields take 5 bytes each, 48 bytes together. A 4-byte role_name adds 6
		/// and a 2-byte country adds 4, giving 58 bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="user_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public ulong user_id
		{
			get { return this._user_id; }
			set { this._user_id = value; }
		}
		private ulong _role_uid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="role_uid", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public ulong role_uid
		{
			get { return this._role_uid; }
			set { this._role_uid = value; }
		}
		private string _role_name;
		/// <summary>
		/// role_name and country are the only variable-length parts. Each adds a key byte and a
		/// varint length, which is one byte while the UTF-8 length is under 128.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="role_name", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string role_name
		{
			get { return this._role_name; }
			set { this._role_name = value; }
		}
		private uint _gold;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="gold", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint gold
		{
			get { return this._gold; }
			set { this._gold = value; }
		}
		private uint _diamond;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="diamond", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint diamond
		{
			get { return this._diamond; }
			set { this._diamond = value; }
		}
		private string _country;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="country", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string country
		{
			get { return this._country; }
			set { this._country = value; }
		}
		private uint _maxScore;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="maxScore", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint maxScore
		{
			get { return this._maxScore; }
			set { this._maxScore = value; }
		}
		private uint _accumulateKill;
		/// <summary>
		/// accumulateKill and the fields after it are plain fixed32. Values up to 4294967295 fit,
		/// and each still costs five bytes even when small.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name="accumulateKill", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint accumulateKill
		{
			get { return this._accumulateKill; }
			set { this._accumulateKill = value; }
		}
		private uint _accumulateScore;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="accumulateScore", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint accumulateScore
		{
			get { return this._accumulateScore; }
			set { this._accumulateScore = value; }
		}
		private uint _rankSid;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="rankSid", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint rankSid
		{
			get { return this._rankSid; }
			set { this._rankSid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
