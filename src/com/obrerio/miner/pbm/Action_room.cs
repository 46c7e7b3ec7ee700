/*
 * Declares protobuf-net contracts for room and matchmaking traffic, all under message type 1900.
 * The requests create a room (cmd 1901, room sid defaulting to 1), join one by id (1902), quit
 * (1903), and begin or cancel matching (1905, 1906). The responses report room state with a list
 * of seated roles (1904), match success (1907) and the match begin time (1908). RoleShowInfo is
 * the entry type of ResRoomInfo.roles. Every optional member's DefaultValue equals its field
 * initialiser, so a value left at its default is omitted when written and restored by the reader's
 * initialiser.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;


namespace com.obrerio.miner.pbm { 
    /// <summary>
    /// Request to create a room. Besides the header, it carries only an optional roomSid.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReqCreatRoom")]
    public class ReqCreatRoom : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        private uint _cmd = (uint)1901;
        /// <summary>
        /// roomSid defaults to 1, matching its DefaultValue attribute. A roomSid of 1 is therefore
        /// not written and is restored to 1 on read. A roomSid of 2 writes tag 3 followed by 4
        /// fixed bytes.
        /// </summary>
        private uint _roomSid = (uint)1;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1901)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        /// <summary>
        /// Because the field is optional with a non-zero default, the peer must use the same
        /// default of 1. Otherwise an omitted roomSid would decode to a different room sid.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"roomSid", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1)]
        public uint roomSid {
            get { return _roomSid; }
            set { _roomSid = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Request to join an existing room, identified by roomId.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReqJoinRoom")]
    public class ReqJoinRoom : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        private uint _cmd = (uint)1902;
        private uint _roomId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1902)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        /// <summary>
        /// roomId is required, so it is always written, including the value 0. It is encoded as
        /// fixed32.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roomId", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint roomId {
            get { return _roomId; }
            set { _roomId = value; }
        }
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Request to leave the room. It has only the two header fields. With both at their defaults
    /// and no extension data, the message serializes to an empty payload.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReqQuitRoom")]
    public class ReqQuitRoom : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        private uint _cmd = (uint)1903;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        /// <summary>
        /// 1903 sits between join (1902) and room info (1904) in the 1900 command range. Only the
        /// cmd value distinguishes this class from the other header-only messages, ReqBeginMatch
        /// and ReqCancelMatch.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1903)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// One seated role in a room. It has no header fields of its own and is only sent nested inside
    /// ResRoomInfo.roles.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RoleShowInfo")]
    public class RoleShowInfo : global::ProtoBuf.IExtensible {
        /// <summary>
        /// sit is encoded as fixed32 and, like the other two members, is required.
        /// </summary>
        private uint _sit;
        private ulong _roleUid;
        /// <summary>
        /// The string starts as null. roleName is required, so it is expected to be assigned before
        /// the object is written.
        /// </summary>
        private string _roleName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"sit", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint sit {
            get { return _sit; }
            set { _sit = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"roleUid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong roleUid {
            get { return _roleUid; }
            set { _roleUid = value; }
        }

        /// <summary>
        /// Strings use the Default data format, which is length-prefixed UTF-8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string roleName {
            get { return _roleName; }
            set { _roleName = value; }
        }
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Room state response carrying the room's sid, its uid and the roles in it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResRoomInfo")]
    public class ResRoomInfo : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        private uint _cmd = (uint)1904;
        private uint _roomSid;
        /// <summary>
        /// roomUid is a 32-bit value. Role uids in RoleShowInfo are 64-bit.
        /// </summary>
        private uint _roomUid;
        /// <summary>
        /// A readonly list filled by adding decoded entries through the getter. An empty room
        /// writes no field 5 and decodes to an empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RoleShowInfo> _roles = new global::System.Collections.Generic.List<RoleShowInfo>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1904)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        /// <summary>
        /// roomSid and roomUid are both required and fixed32, so each costs tag plus 4 bytes even
        /// when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roomSid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint roomSid {
            get { return _roomSid; }
            set { _roomSid = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"roomUid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint roomUid {
            get { return _roomUid; }
            set { _roomUid = value; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<RoleShowInfo> roles {
            get { return _roles; }
        }
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Request to start matching. It has header fields only, so its body carries no room or role
    /// data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReqBeginMatch")]
    public class ReqBeginMatch : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        private uint _cmd = (uint)1905; 
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1905)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        } 

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }

    /// <summary>
    /// Request to cancel matching. Like ReqBeginMatch, it serializes to an empty payload when the
    /// header is left at its defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReqCancelMatch")]
    public class ReqCancelMatch : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        private uint _cmd = (uint)1906;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1906)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Match progress response carrying the begin time. Its cmd is 1908, which comes after
    /// ResMatchSussessful's 1907.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResRoomMatchInfo")]
    public class ResRoomMatchInfo : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        private uint _cmd = (uint)1908;
        /// <summary>
        /// beginTime is a required 64-bit value encoded as fixed64, always 8 bytes. It is written
        /// even when 0.
        /// </summary>
        private ulong _beginTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1908)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"beginTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong beginTime {
            get { return _beginTime; }
            set { _beginTime = value; }
        }

        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
    /// <summary>
    /// Match success notice. It has header fields only, so receiving the message is itself the
    /// information.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResMatchSussessful")]
    public class ResMatchSussessful : global::ProtoBuf.IExtensible {
        private uint _message_type = (uint)1900;
        /// <summary>
        /// cmd 1907 must differ from every other cmd under message type 1900 in this file.
        /// Otherwise this header-only message could not be told apart from the others.
        /// </summary>
        private uint _cmd = (uint)1907; 
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1900)]
        public uint message_type {
            get { return _message_type; }
            set { _message_type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue((uint)1907)]
        public uint cmd {
            get { return _cmd; }
            set { _cmd = value; }
        }
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
}
