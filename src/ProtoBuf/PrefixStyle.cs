namespace ProtoBuf
{
    public enum PrefixStyle
    {
        None = 0,
        /// <summary>
        /// Base128 writes the length as a varint. Fixed32 uses four bytes, little-endian unless the
        /// BigEndian style is chosen.
        /// </summary>
        Base128 = 1,
        Fixed32 = 2,
        Fixed32BigEndian = 3,
    }
}
