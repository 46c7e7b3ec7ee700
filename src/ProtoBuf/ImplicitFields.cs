namespace ProtoBuf
{
    public enum ImplicitFields
    {
        /// <summary>
        /// None means only explicitly marked members are serialized.
        /// </summary>
        None = 0,
        AllPublic = 1,
        AllFields = 2,
    }
}
