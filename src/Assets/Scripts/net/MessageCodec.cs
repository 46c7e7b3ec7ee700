/*
 * Turns protobuf-net messages into length-prefixed frames and back. The static constructor scans
 * the assembly once for contract types in the message namespace that have cmd, message_type and a
 * parameterless constructor. It creates one instance of each and maps its default (message_type,
 * cmd) pair to the type. Encode takes the header from the message itself, and TryRead uses the map
 * to choose the type to deserialise into.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Assets.Scripts.net
{
    /// <summary>
    /// One frame: 4-byte big-endian length N of the rest (8 + body), message_type and cmd (4 bytes
    /// big-endian each), then the protobuf-net body. No engine types, so the server stand-in
    /// compiles this file too.
    /// </summary>
    public static class MessageCodec
    {
        private static readonly Dictionary<ulong, Type> types = new Dictionary<ulong, Type>();

        static MessageCodec()
        {
            foreach (Type t in typeof(MessageCodec).Assembly.GetTypes())
            {
                if (t.Namespace == "com.obrerio.miner.pbm" && t.IsDefined(typeof(ProtoContractAttribute), false)
                    && t.GetProperty("cmd") != null && t.GetProperty("message_type") != null && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object m = Activator.CreateInstance(t);
                    // The key comes from a fresh instance, so a message type must set its cmd and
                    // message_type by default to be readable; two types with the same pair leave
                    // only one of them in the map.
                    types[Key(Group(m), Header(m, "cmd"))] = t;
                }
            }
        }

        private static ulong Key(uint group, uint cmd)
        {
            // Example: group 1000 and cmd 3 give 1000 << 32 | 3 = 4294967296003.
            return ((ulong)group << 32) | cmd;
        }

        private static uint Header(object msg, string name)
        {
            return (uint)msg.GetType().GetProperty(name).GetValue(msg, null);
        }

        /// <summary>message_type of a message: the group its handler serves.</summary>
        public static uint Group(object msg)
        {
            return Header(msg, "message_type");
        }

        public static byte[] Encode(object msg)
        {
            MemoryStream body = new MemoryStream();
            RuntimeTypeModel.Default.Serialize(body, msg);
            // Example: a 5-byte body makes a 17-byte frame whose length field holds 13.
            byte[] frame = new byte[12 + body.Length];
            Put(frame, 0, (uint)(8 + body.Length));
            Put(frame, 4, Group(msg));
            Put(frame, 8, Header(msg, "cmd"));
            body.Position = 0;
            body.Read(frame, 12, (int)body.Length);
            return frame;
        }

        /// <summary>
        /// Reads one frame. False when the stream ends; msg is null for an unknown (message_type, cmd).
        /// </summary>
        public static bool TryRead(Stream stream, out object msg)
        {
            msg = null;
            byte[] head = new byte[12];
            if (!ReadFull(stream, head, 12))
            {
                return false;
            }
            // The length counts the 8 header bytes after it, so they are subtracted; for example,
            // a length of 13 gives a 5-byte body.
            byte[] body = new byte[Get(head, 0) - 8];
            if (!ReadFull(stream, body, body.Length))
            {
                return false;
            }
            Type t;
            if (types.TryGetValue(Key(Get(head, 4), Get(head, 8)), out t))
            {
                msg = RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, t);
            }
            return true;
        }

        private static bool ReadFull(Stream stream, byte[] buf, int count)
        {
            int done = 0;
            while (done < count)
            {
                // Read may return fewer bytes than asked, so it repeats; 0 means the peer closed
                // the stream.
                int n = stream.Read(buf, done, count - done);
                if (n <= 0)
                {
                    return false;
                }
                done += n;
            }
            return true;
        }

        private static void Put(byte[] buf, int at, uint v)
        {
            buf[at] = (byte)(v >> 24);
            buf[at + 1] = (byte)(v >> 16);
            buf[at + 2] = (byte)(v >> 8);
            buf[at + 3] = (byte)v;
        }

        private static uint Get(byte[] buf, int at)
        {
            // The shifts are done in int and cast back, so a value with the top bit set keeps its
            // bits.
            return (uint)(buf[at] << 24 | buf[at + 1] << 16 | buf[at + 2] << 8 | buf[at + 3]);
        }
    }
}
