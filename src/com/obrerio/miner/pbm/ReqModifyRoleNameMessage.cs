/*
 * Request message with the header pair 1000 and 1006 and one required string, new_role_name, under
 * tag 3. The header stays off the wire while it holds its initial values, so normally only the
 * string is encoded.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ReqModifyRoleNameMessage")]
	public class ReqModifyRoleNameMessage : global::ProtoBuf.IExtensible
	{
		public ReqModifyRoleNameMessage()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1006;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1006)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private string _new_role_name;
		/// <summary>
		/// The name is written as length-delimited UTF-8 under tag 3. A name of three ASCII
		/// characters takes 1 key byte, 1 length byte and 3 data bytes, five bytes in all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="new_role_name", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string new_role_name
		{
			get { return this._new_role_name; }
			set { this._new_role_name = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
