namespace ProtoBuf
{
    enum TimeSpanScale
    {
        Days = 0,
        Hours = 1,
        Minutes = 2,
        Seconds = 3,
        Milliseconds = 4,
        Ticks = 5,
        /// <summary>
        /// MinMax (15) stands apart from the 0–5 unit sequence.
        /// </summary>
        MinMax = 15,
    }
}
