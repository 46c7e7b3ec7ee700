/*
 * Reply message with header 1000 and 1007 and a required Result enum, modify_result, tagged 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ResModifyRoleNameResultMessage")]
	public class ResModifyRoleNameResultMessage : global::ProtoBuf.IExtensible
	{
		public ResModifyRoleNameResultMessage()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1007;
		/// <summary>
		/// One above the 1006 cmd of ReqModifyRoleNameMessage. Both header fields are skipped on
		/// write while they equal these initial values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1007)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private Result _modify_result;
		/// <summary>
		/// With both headers at their initial values, this type and ResBuyPropResultMessage encode
		/// to identical bytes, since each then writes only tag 3 as a varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="modify_result", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public Result modify_result
		{
			get { return this._modify_result; }
			set { this._modify_result = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
