/*
 * Reply carrying message_type 1300, cmd 1307 and a required Result enum named modify_result. It
 * shares message_type 1300 with ReqBuyProp, whose cmd 1306 is one lower.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ResBuyPropResultMessage")]
	public class ResBuyPropResultMessage : global::ProtoBuf.IExtensible
	{
		public ResBuyPropResultMessage()
		{
		}
		
		private uint _message_type = (uint)1300;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1300)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1307;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1307)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private Result _modify_result;
		/// <summary>
		/// Always written, even when the enum's value is 0. The encoding is key 24 (tag 3, wire
		/// type 0) followed by the value as a varint, two bytes in all for values 0 to 127.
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
