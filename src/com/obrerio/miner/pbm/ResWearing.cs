/*
 * Reply message with header 1300 and 1308 and a required Result enum named result under tag 3. It
 * shares message_type 1300 with ReqBuyProp and ResBuyPropResultMessage, whose cmd values are 1306
 * and 1307.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ResWearing")]
	public class ResWearing : global::ProtoBuf.IExtensible
	{
		public ResWearing()
		{
		}
		
		private uint _message_type = (uint)1300;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1300)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1308;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1308)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private Result _result;
		/// <summary>
		/// result is always written as a varint after key 24. Only message_type and cmd, when moved
		/// off 1300 and 1308, add further bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="result", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public Result result
		{
			get { return this._result; }
			set { this._result = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
