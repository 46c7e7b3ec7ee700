namespace ProtoBuf
{
    public interface IExtensible
    {
        /// <summary>
        /// With createIfMissing false, the result may be null when no extension data exists.
        /// </summary>
        IExtension GetExtensionObject(bool createIfMissing);
    }
}
