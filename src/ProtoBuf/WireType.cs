namespace ProtoBuf
{
    public enum WireType
    {
        /// <summary>
        /// None (-1) and SignedVariant (8) are not protobuf wire codes. Only 0–5 fit the three
        /// wire-type bits of a field key.
        /// </summary>
        None = -1,
        Variant = 0,
        Fixed64 = 1,
        String = 2,
        StartGroup = 3,
        EndGroup = 4,
        Fixed32 = 5,
        SignedVariant = 8,
    }
}
