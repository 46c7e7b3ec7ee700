using System;

namespace ProtoBuf.Serializers
{
    interface IProtoSerializer
    {
        Type ExpectedType { get; }

        void Write(object value, ProtoWriter dest);

        /// <summary>
        /// When RequiresOldValue is true, value carries the existing instance. When ReturnsValue is
        /// false, the result is not used.
        /// </summary>
        object Read(object value, ProtoReader source);

        bool RequiresOldValue { get; }

        bool ReturnsValue { get; }
    }
}
