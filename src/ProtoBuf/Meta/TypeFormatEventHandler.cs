namespace ProtoBuf.Meta
{
    /// <summary>
    /// Handlers receive TypeFormatEventArgs to map between a Type and its string form.
    /// </summary>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
