/*
 * Request message carrying header values 1000 and 1003, plus a required role_name string and a
 * required 64-bit user_id. The header fields are written only when changed from those values.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ReqCreateRoleMessage")]
	public class ReqCreateRoleMessage : global::ProtoBuf.IExtensible
	{
		public ReqCreateRoleMessage()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1003;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1003)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private string _role_name;
		/// <summary>
		/// Strings go as length-delimited UTF-8: key 26 (tag 3, wire type 2), then a varint byte
		/// count, then the bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="role_name", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string role_name
		{
			get { return this._role_name; }
			set { this._role_name = value; }
		}
		private ulong _user_id;
		/// <summary>
		/// With FixedSize a ulong is always eight bytes after key 33 (tag 4, wire type 1), nine
		/// bytes in all, even for a user_id of 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="user_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public ulong user_id
		{
			get { return this._user_id; }
			set { this._user_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
