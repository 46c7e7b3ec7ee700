/*
 * Reply message with header 1000 and 1012 and one required string, url, under tag 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ResGameNotice")]
	public class ResGameNotice : global::ProtoBuf.IExtensible
	{
		public ResGameNotice()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1012;
		/// <summary>
		/// cmd 1012 is one above the 1011 in ReqGameNotice. Both header fields are dropped from the
		/// wire while unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1012)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private string _url;
		/// <summary>
		/// Required, so url is always written as length-delimited UTF-8 after key 26. An empty
		/// string still costs two bytes: the key and a zero length.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="url", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string url
		{
			get { return this._url; }
			set { this._url = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
