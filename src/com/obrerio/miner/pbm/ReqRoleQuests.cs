/*
 * Header-only request with message_type 1500 and cmd 1501, both optional with defaults that match
 * their initializers. Left unchanged they produce an empty encoding, and reading any empty payload
 * into this type yields 1500 and 1501.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ReqRoleQuests")]
	public class ReqRoleQuests : global::ProtoBuf.IExtensible
	{
		public ReqRoleQuests()
		{
		}
		
		/// <summary>
		/// If message_type is set to anything other than 1500, it appears on the wire as a
		/// five-byte fixed32 field with key 13.
		/// </summary>
		private uint _message_type = (uint)1500;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1500)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1501;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1501)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
