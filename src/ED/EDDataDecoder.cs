/*
 * Splits an ED server byte stream into PixelEvents records. Each record is a 23-byte header
 * followed by a payload: two 0xFF marker bytes, X and Y as doubles, a buffer type byte and an
 * Int32 payload length. Records are decoded lazily, one per iteration. PixelEvents objects come
 * from a shared pool, and callers return them by disposing them. Time buffers are decoded into
 * tick fields. Other non-empty payloads are not copied; the record points into the source array by
 * offset and length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;


namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED
{
    public static class EDDataDecoder
    {
        /// <summary>
        /// Both header bytes must equal these values, or the stream is rejected.
        /// </summary>
        private const int MagicNumberLow = 0xFF;
        private const int MagicNumberHigh = 0xFF;

        /// <summary>
        /// Byte offsets inside a record's header; the payload starts at EventOffsetBufferStart
        /// (23).
        /// </summary>
        private const int EventOffsetMagicLow = 0;
        private const int EventOffsetMagicHigh = 1;
        private const int EventOffsetX = 2;
        private const int EventOffsetY = 10;
        private const int EventOffsetBufferType = 18;
        private const int EventOffsetBufferLength = 19;
        private const int EventOffsetBufferStart = 23;

        /// <summary>
        /// Offsets inside a time buffer's payload, counted from the payload start.
        /// </summary>
        private const int TimeBufferOffsetLiveTicks = 0;
        private const int TimeBufferOffsetRealTicks = 8;
        private const int TimeBufferOffsetRejectCount = 16;
        /// <summary>
        /// The null check is kept out of the iterator so ArgumentNullException is thrown at the
        /// call, not on the first MoveNext.
        /// </summary>
        public static IEnumerable<PixelEvents> UnpackEDPixelData(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return UnpackEDPixelDataImpl(data);
        }

        private static IEnumerable<PixelEvents> UnpackEDPixelDataImpl(byte[] data)
        {
            var index = 0;

            while (index < data.Length)
            {
                // At least a full header must remain and it must start with both marker bytes;
                // anything else fails the whole stream at this point.
                if (data.Length - index < EventOffsetBufferStart || data[index] != MagicNumberLow || data[index+1] != MagicNumberHigh)
                {
                    throw new InvalidDataException("ED data stream does not conform to expected format.");
                }

                var next = PixelEvents.GetInstance();

                // BitConverter reads in the machine's byte order.
                next.X = BitConverter.ToDouble(data, index + EventOffsetX);
                next.Y = BitConverter.ToDouble(data, index + EventOffsetY);
                next.BufferType = (BufferType)data[index + EventOffsetBufferType];

                var bufferLength = BitConverter.ToInt32(data, index + EventOffsetBufferLength);
                // The payload must fit in what is left after the header. For example, with 100
                // bytes at index 0, a length above 77 throws.
                if (bufferLength < 0 || bufferLength > data.Length - index - EventOffsetBufferStart)
                {
                    throw new InvalidDataException("ED data stream does not conform to expected format.");
                }
                // For both time buffer types, live ticks are read at payload offset 0 and real
                // ticks at 8; Buffer stays null.
                if (next.BufferType == BufferType.LiveTime || next.BufferType == BufferType.RawLiveTime) 
                {
                    next.LiveTicks = BitConverter.ToInt64(data, index + EventOffsetBufferStart + TimeBufferOffsetLiveTicks);
                    next.RealTicks = BitConverter.ToInt64(data, index + EventOffsetBufferStart + TimeBufferOffsetRealTicks);

                    // Only the raw form also carries a rejected event count, at payload offset 16.
                    if (next.BufferType == BufferType.RawLiveTime)
                    {
                        next.RejectedEventCount = BitConverter.ToInt64(data, index + EventOffsetBufferStart + TimeBufferOffsetRejectCount);
                    }
                }
                else if (bufferLength != 0)
                {
                    next.BufferDataOffset = index + EventOffsetBufferStart;
                    next.BufferDataLength = bufferLength;
                    next.Buffer = data;
                }

                // Moves past header and payload. For example, a 16-byte payload puts the next
                // record at index + 39.
                index += EventOffsetBufferStart + bufferLength;
                yield return next;
            }
        }


    }

    // A simple class encapsulating information about a single dwell grid pixel, and the events registered, as reported by the ED server.

    public sealed class PixelEvents : IDisposable
    {
        /// <summary>
        /// One pool shared by all threads, hence the concurrent stack; it grows with each instance
        /// disposed.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentStack<PixelEvents> Pool = new System.Collections.Concurrent.ConcurrentStack<PixelEvents>();

        private PixelEvents()
        {
        }

        public double X { get; set; }
        public double Y { get; set; }

        public BufferType BufferType { get; set; }
        public int BufferDataOffset { get; set; }
        public int BufferDataLength { get; set; }

        public byte[] Buffer { get; set; }

        public long LiveTicks { get; set; }
        public long RealTicks { get; set; }
        public long RejectedEventCount { get; set; }

        /// <summary>
        /// Drops pooled instances only; instances still held by callers rejoin the pool when
        /// disposed.
        /// </summary>
        public static void ClearPool()
        {
            Pool.Clear();
        }

        /// <summary>
        /// A pooled instance has already been reset by Dispose, so it looks the same as a new one.
        /// </summary>
        public static PixelEvents GetInstance()
        {
            PixelEvents pxEvents;
            if (Pool.TryPop(out pxEvents))
                return pxEvents;
            return new PixelEvents();
        }

        /// <summary>
        /// Resets every field and returns the instance to the pool, where GetInstance may hand it
        /// out again, so it must not be used after this call. Clearing Buffer stops the pool from
        /// keeping the source array alive.
        /// </summary>
        public void Dispose()
        {
            X = 0.0;
            Y = 0.0;
            BufferType = BufferType.Unspecified;
            BufferDataOffset = 0;
            BufferDataLength = 0;
            Buffer = null;
            LiveTicks = 0U;
            RealTicks = 0U;
            RejectedEventCount = 0U;
            Pool.Push(this);
        }
    }
}
