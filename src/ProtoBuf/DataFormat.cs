namespace ProtoBuf
{
    public enum DataFormat
    {
        Default = 0,
        /// <summary>
        /// ZigZag keeps small negatives short, for example -1 encodes as 1.
        /// </summary>
        ZigZag = 1,
        TwosComplement = 2,
        FixedSize = 3,
        Group = 4,
    }
}
