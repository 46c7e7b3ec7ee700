/*
 * Request message with header values 1000 and 1001, then a required 64-bit user_id under tag 3 and
 * a required token string under tag 4. Both of those are written on every serialization. The
 * header is written only once it differs from its initial values.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	[global::System.Serializable, ProtoContract(Name="ReqLoginMessage")]
	public class ReqLoginMessage : global::ProtoBuf.IExtensible
	{
		public ReqLoginMessage()
		{
		}
		
		private uint _message_type = (uint)1000;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="message_type", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1000)]
		public uint message_type
		{
			get { return this._message_type; }
			set { this._message_type = value; }
		}
		private uint _cmd = (uint)1001;
		/// <summary>
		/// cmd is written only when it differs from 1001. For example, setting it to 1002 adds a
		/// five-byte fixed32 field: key 21 (tag 2, wire type 5), then four bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cmd", DataFormat=global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1001)]
		public uint cmd
		{
			get { return this._cmd; }
			set { this._cmd = value; }
		}
		private ulong _user_id;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="user_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public ulong user_id
		{
			get { return this._user_id; }
			set { this._user_id = value; }
		}
		private string _token;
		/// <summary>
		/// Required, so the token is included on every write as length-delimited UTF-8 after key 34
		/// (tag 4, wire type 2).
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="token", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string token
		{
			get { return this._token; }
			set { this._token = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
