/*
 * Reply message with header 1000 and 1009 and two optional counters, golds and diamonds, under
 * tags 3 and 4. Every field here is optional, so each one is left out of the encoding while it
 * equals its default.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ResCurrency")]
	public class ResCurrency : global::ProtoBuf.IExtensible
	{
		public ResCurrency()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1009;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1009)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private uint _golds = default(uint);
		/// <summary>
		/// Because 0 is the default, a reader cannot tell golds = 0 from golds not sent; both come
		/// back as 0. A non-zero value takes five bytes: key 29 and a four-byte fixed32.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="golds", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint golds
		{
			get { return this._golds; }
			set { this._golds = value; }
		}
		private uint _diamonds = default(uint);
		/// <summary>
		/// diamonds follows the same rule under tag 4, with key 37 when present.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="diamonds", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint diamonds
		{
			get { return this._diamonds; }
			set { this._diamonds = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
