/*
 * Request message with header 1000 and 1010 and an optional 64-bit roleUid. All three fields are
 * optional, so an instance with roleUid 0 and an untouched header serializes to nothing at all.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ReqRoleInfoMessage")]
	public class ReqRoleInfoMessage : global::ProtoBuf.IExtensible
	{
		public ReqRoleInfoMessage()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1010;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1010)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private ulong _roleUid = default(ulong);
		/// <summary>
		/// A roleUid of 0 is never written. Any other value costs nine bytes, key 25 (tag 3, wire
		/// type 1) plus eight, because FixedSize turns off varint shortening.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="roleUid", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong roleUid
		{
			get { return this._roleUid; }
			set { this._roleUid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
