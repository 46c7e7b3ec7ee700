/*
 * Declares the protobuf-net wire contracts for quest traffic under message type 1500.
 * ResRoleQuests (cmd 1502) returns a list of QuestData entries. ReqQuestTargetInfo (cmd 1503) asks
 * about one quest by its uid, and ResQuestTargetInfo (cmd 1504) answers with a list of
 * QuestTargetData entries. The message_type and cmd header fields are optional and carry
 * DefaultValue attributes matching their field initialisers, so they stay off the wire unless
 * changed. Each class keeps an extension object that stores fields it does not declare, so these
 * survive a read-then-write round trip.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace com.obrerio.miner.pbm {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResRoleQuests")]
    public class ResRoleQuests : global::ProtoBuf.IExtensible {
        /// <summary>
        /// The initialisers must equal the DefaultValue attributes below. protobuf-net omits a
        /// non-required member whose value equals its DefaultValue, and the reader's initialiser
        /// then restores it. Changing one side alone would make an omitted header decode to a
        /// different number.
        /// </summary>
        private uint _message_type = (uint)1500;
        private uint _cmd = (uint)1502;
        /// <summary>
        /// The list is created once and is readonly. protobuf-net fills it through the getter by
        /// adding decoded entries, which is why the property has no setter. Merging into an
        /// instance that already holds entries appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<QuestData> _questData = new global::System.Collections.Generic.List<QuestData>();
        /// <summary>
        /// FixedSize encodes this uint as fixed32, always 4 bytes. As a varint, 1500 would take 2
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1500)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1502)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        /// <summary>
        /// This is repeated field 3 with one entry per quest. An empty list writes nothing, and a
        /// message without this field decodes to an empty list rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"questData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<QuestData> questData {
            get { return _questData; }
        }

        #region IExtensible
        /// <summary>
        /// The extension object starts null and is created on demand when GetExtensionObject is
        /// called with createIfMissing true. It holds unknown fields read from the wire.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReqQuestTargetInfo")]
    public class ReqQuestTargetInfo : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1500;
        private uint _cmd = (uint)1503;
        /// <summary>
        /// Field 3 is required, so it is written even when it is 0. It is encoded as fixed64,
        /// always 8 bytes.
        /// </summary>
        private ulong _uid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1500)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1503)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong uid {
            get { return _uid; }
            set { _uid = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResQuestTargetInfo")]
    public class ResQuestTargetInfo : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1500;
        private uint _cmd = (uint)1504;
        /// <summary>
        /// The same readonly-list pattern as in ResRoleQuests: entries are added through the
        /// getter, and there is no setter.
        /// </summary>
        private readonly global::System.Collections.Generic.List<QuestTargetData> _targetData = new global::System.Collections.Generic.List<QuestTargetData>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1500)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1504)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        [global::ProtoBuf.ProtoMember(3, Name = @"targetData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<QuestTargetData> targetData {
            get { return _targetData; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }

    /// <summary>
    /// One quest entry inside ResRoleQuests. Four members are required. finishTime is the only
    /// optional one.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"QuestData")]
    public class QuestData : global::ProtoBuf.IExtensible {
        private uint _sid;
        private bool _finish;
        private ulong _uid;
        private bool _canGetAward;
        private uint _finishTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"sid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint sid {
            get { return _sid; }
            set { _sid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"finish", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool finish {
            get { return _finish; }
            set { _finish = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong uid {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// The field numbers are declared out of order: canGetAward is 5 and finishTime below is 4.
        /// The wire tags, not the member order in the class, identify each field, so either tag can
        /// be renumbered only together with the peer's contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"canGetAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool canGetAward {
            get { return _canGetAward; }
            set { _canGetAward = value; }
        }

        /// <summary>
        /// The default is 0, so a zero finishTime is not written, and a missing field decodes to 0.
        /// A sender therefore cannot tell the reader "explicitly zero" apart from "absent".
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"finishTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint finishTime {
            get { return _finishTime; }
            set { _finishTime = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }

    /// <summary>
    /// One target entry inside ResQuestTargetInfo. All three fields are required and are written
    /// even when they hold false or 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"QuestTargetData")]
    public class QuestTargetData : global::ProtoBuf.IExtensible {
        private uint _sid;
        private bool _finish;
        private uint _currentValue;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"sid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint sid {
            get { return _sid; }
            set { _sid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"finish", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool finish {
            get { return _finish; }
            set { _finish = value; }
        }

        /// <summary>
        /// currentValue is encoded as fixed32: 4 bytes whether it holds 0 or 4294967295.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"currentValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint currentValue {
            get { return _currentValue; }
            set { _currentValue = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
}
