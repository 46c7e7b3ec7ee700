namespace ProtoBuf.Serializers
{
    interface ISerializerProxy
    {
        /// <summary>
        /// The serializer that does the actual work on behalf of this proxy.
        /// </summary>
        IProtoSerializer Serializer { get; }
    }
}
