namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED
{
    /// <summary>
    /// The kind of a record in the ED data stream, as its type byte gives it. The time kinds carry
    /// tick counts; every other value marks a data buffer of the events registered at the pixel.
    /// </summary>
    public enum BufferType
    {
        /// <summary>
        /// A data buffer of no more particular kind; also the value of a record returned to its pool.
        /// </summary>
        Unspecified = 0,

        /// <summary>
        /// The live and real time ticks at the pixel.
        /// </summary>
        LiveTime = 1,

        /// <summary>
        /// The live and real time ticks at the pixel, and the number of events rejected.
        /// </summary>
        RawLiveTime = 2
    }
}
