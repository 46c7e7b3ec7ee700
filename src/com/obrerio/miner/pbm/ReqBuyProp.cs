/*
 * Request message with a header pair, message_type 1300 and cmd 1306, followed by a required
 * currency enum and a required sid. The header values live in field initializers, so a new
 * instance already carries them.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ReqBuyProp")]
	public class ReqBuyProp : global::ProtoBuf.IExtensible
	{
		public ReqBuyProp()
		{
		}
		
		/// <summary>
		/// DefaultValue equals the initializer. When message_type is 1300 it is omitted on write,
		/// and a reader that finds no tag 1 still gets 1300 from the initializer. Changing one of
		/// the two numbers without the other breaks that round trip.
		/// </summary>
		private uint _message_type = (uint)1300;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1300)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1306;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1306)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private Currency _currency;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="currency", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public Currency currency
		{
			get { return this._currency; }
			set { this._currency = value; }
		}
		private uint _sid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="sid", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint sid
		{
			get { return this._sid; }
			set { this._sid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
