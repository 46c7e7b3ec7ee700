/*
 * Declares protobuf-net contracts for scene traffic under message type 1100: an enter request (cmd
 * 1101), its response (1102) and a quit message (1103). Each carries a required scene id encoded
 * as fixed32. The three classes have the same shape and differ only in their cmd initialiser and
 * DefaultValue, so the cmd value is what tells them apart. As in the other message files, the
 * header fields are omitted on the wire while they hold their defaults.
 */
using System;
using ProtoBuf;

namespace com.obrerio.miner.pbm { 
    /// <summary>
    /// Request to enter the scene given by sceneId.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReqEnterScene")]
    public class ReqEnterScene : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1100;
        private uint _cmd = (uint)1101;
        /// <summary>
        /// sceneId has no initialiser, so it starts at 0. Being required, 0 is still written if the
        /// caller never sets it.
        /// </summary>
        private uint _sceneId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1100)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        /// <summary>
        /// cmd 1101 is omitted from the wire while it holds its default. A reader constructing
        /// ReqEnterScene gets 1101 back from the initialiser.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1101)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"sceneId", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint sceneId {
            get { return _sceneId; }
            set { _sceneId = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Response to ReqEnterScene, echoing a scene id in the same required fixed32 field 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResEnterScene")]
    public class ResEnterScene : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1100;
        private uint _cmd = (uint)1102;
        private uint _sceneId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1100)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        /// <summary>
        /// The DefaultValue 1102 must stay equal to the initialiser, or an omitted cmd would decode
        /// to a different value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1102)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"sceneId", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint sceneId {
            get { return _sceneId; }
            set { _sceneId = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Scene quit message. It has the same layout as the two classes above, with cmd 1103.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResQuitScene")]
    public class ResQuitScene : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1100;
        private uint _cmd = (uint)1103;
        private uint _sceneId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1100)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1103)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        /// <summary>
        /// Required, so it is always written as 4 fixed bytes after tag 3, including the value 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"sceneId", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint sceneId {
            get { return _sceneId; }
            set { _sceneId = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
}
