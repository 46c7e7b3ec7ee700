/*
 * Defines the protobuf-net request and answer for claiming a quest award. Both carry a group
 * number and a command number that default to their fixed codes, so a new object is ready to send
 * once its payload is set. The request's payload is the quest uid, and the answer holds a Result
 * value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.obrerio.miner.pbm
{
	/// <summary>
	/// Award group 1200, cmd 1201: claim the award of a finished quest.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ReqSendAwardByQuest")]
	public class ReqSendAwardByQuest : IExtensible
	{
		private uint _message_type = (uint)1200;
		/// <summary>
		/// protobuf-net skips a non-required member whose value equals its DefaultValue. With 1200
		/// left in place, field 1 is not written, and a reader that finds it missing keeps the
		/// initializer value of 1200.
		/// </summary>
		[DefaultValue((uint)1200)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1201;
		[DefaultValue((uint)1201)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		private uint _QuestUid;
		/// <summary>
		/// Required, so it is always written, as four fixed bytes, even when its value is 0.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"QuestUid", DataFormat = DataFormat.FixedSize)]
		public uint QuestUid
		{
			get { return _QuestUid; }
			set { _QuestUid = value; }
		}
		/// <summary>
		/// Holds fields this contract does not know, so protobuf-net can keep them when a message
		/// is read and written back.
		/// </summary>
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Award group 1200, cmd 1202: answer to ReqSendAwardByQuest.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResSendAwardByQuest")]
	public class ResSendAwardByQuest : IExtensible
	{
		private uint _message_type = (uint)1200;
		[DefaultValue((uint)1200)]
		[ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.FixedSize)]
		public uint message_type
		{
			get { return _message_type; }
			set { _message_type = value; }
		}
		private uint _cmd = (uint)1202;
		[DefaultValue((uint)1202)]
		[ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = DataFormat.FixedSize)]
		public uint cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		private Result _result;
		/// <summary>
		/// TwosComplement writes the enum value as a varint.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		public Result result
		{
			get { return _result; }
			set { _result = value; }
		}
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
