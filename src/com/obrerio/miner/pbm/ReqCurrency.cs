/*
 * Request message with only the header pair, message_type 1000 and cmd 1008. Both are optional
 * with defaults matching their initializers, so an untouched instance encodes to zero bytes.
 * Decoding an empty payload into this type restores 1000 and 1008 from the initializers; the bytes
 * themselves do not name the message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ReqCurrency")]
	public class ReqCurrency : global::ProtoBuf.IExtensible
	{
		public ReqCurrency()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1008;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1008)]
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
