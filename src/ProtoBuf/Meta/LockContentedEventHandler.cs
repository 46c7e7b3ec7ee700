namespace ProtoBuf.Meta
{
    /// <summary>
    /// Signature for handlers told of lock contention, receiving the raising object and its event
    /// details.
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
