#region Imports

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.ServiceModel;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer.Versions;

#endregion

// When used over NetTcp there is a bug in .NET that wraps event payloads in
// <enc:xop xmlns:enc="http://www.w3.org/2004/08/xop/include">
//    <enc:Include href="cid:753afd2c-55c1-42a9-a26a-eb4d3f5c39d0@example.org"/>
// </enc:xop>
//
// This is only a problem with events that have payloads, such as a byte[] payload
// Types that use this serializer should not use byte[] payloads

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer
{
    /// <summary>
    /// Writes and reads framed events: a SerializerDataHeader, then a payload whose byte count is
    /// the header's size field.
    /// </summary>
    [SuppressMessage( "Microsoft.Compatibility", "CA1415:IDL PassByReference" )]
    [CLSCompliant( false )]
    public class EBSDCameraAcquisitionSerializerVersion1
        : SerializerBaseVersion1, IEBSDCameraAcquisitionSerializerVersion1
    {
        #region Member Variables

        /// <summary>
        /// Shared by every caller of Instance(); it is created on the first call.
        /// </summary>
        private static IEBSDCameraAcquisitionSerializerVersion1 serializerInstance;

        #endregion

        #region Internal Constants

        /// <summary>
        /// Placed in the header of every event this class writes, and returned by
        /// SerializerVersion.
        /// </summary>
        public const byte VERSION = 1;

        // This is the total number of bytes that drive the framework but that are not the image data itself
        private const int IMAGE_DATA_BUFFER_OFFSET = 
            // Data 1
            sizeof( int )				// Integer         ScanFrame
            + sizeof( int )				// Integer         ImageWithinImageFrame
            + sizeof( double ) * 2		// Point           ImageLocation
            // width / height / stride / and pixel data buffer are covered by 
            // the FrameSize calc below.
            + sizeof( int ) * 2			// Size            FrameSize.Size
            + sizeof( int ) * 1			// Int32           FrameSize.Stride

            // 4 bytes for the enum
            + sizeof ( int )			// Enum            ImageFormat
            ;

        #endregion

        #region Public Functions and Properties

        /// <summary>
        /// Returns the internal serializers version to be checked when connecting to a service
        /// </summary>
        /// <value>The serializer version.</value>
        public override byte SerializerVersion
        {
            get
            {
                return VERSION;
            }
        }
        // All events are packaged into an SerializerData structure. The SerializerData includes a
        // common header (consisting of Tag, Size, and Version) followed by the type-specific CameraImageEventArgs
        // that can can optionally contain embedded payload data.
        //
        // Once we receive a buffer of bytes from the network layer which is these 3 types of data, we can use the 
        // version information in the header to determine how to instantiate, deserialize and finally
        // process the front of the buffer. The Version number of the header helps guarantee that if the caller is on mismatch, or
        // some other corruption occurs, the mismatch in versions will be detected.

        #region Primary Serialization Functions

        /// <summary>
        /// Serializes an CameraImageEventArgs into an SerializerData based on the specified version.
        /// </summary>
        /// <param name="imageData">A CameraImageEventArgs object to serialize content from</param>
        /// <param name="writer">The stream to write to</param>
        public void WriteImageData( EBSDCameraAcquisitionImageData imageData, BinaryWriter writer )
        {
            // The size field counts the payload after the header: 4+4+16+8+4+4 = 40 bytes of
            // fields plus the pixel bytes. A TotalBytes of 307200 therefore gives 307240. The sum
            // does not depend on field order.
            SerializerDataHeader sd = new SerializerDataHeader( VERSION, (int) EBSDCameraAcquisitionBufferType.ImageData, IMAGE_DATA_BUFFER_OFFSET + imageData.Image.FrameSize.TotalBytes );
            WriteData( sd, writer );

            // The field order here must match ReadImageData exactly, because fields carry no tags
            // and are found only by position. Format comes before width, height and stride.
            writer.Write( imageData.ScanFrame );
            writer.Write( imageData.ImageWithinImageFrame );
            writer.Write( imageData.ImageLocation.X );
            writer.Write( imageData.ImageLocation.Y );
            writer.Write( (int) imageData.Image.Format );
            writer.Write( imageData.Image.FrameSize.Size.Width );
            writer.Write( imageData.Image.FrameSize.Size.Height );
            writer.Write( imageData.Image.FrameSize.Stride );
            // RawImageBuffer must hold at least TotalBytes bytes, or BinaryWriter throws. Only the
            // first TotalBytes bytes are sent, even from a larger buffer.
            writer.Write( imageData.Image.RawImageBuffer, 0, imageData.Image.FrameSize.TotalBytes );
        }

        /// <summary>
        /// Serializes an event without payload into an SerializerData based on the specified version.
        /// </summary>
        /// <param name="eventType">The event type to use as the SerializerData tag</param>
        /// <param name="writer">The stream to write to</param>
        public void WriteNoPayloadEvent( EBSDCameraAcquisitionBufferType eventType, BinaryWriter writer )
        {
            // Size 0 means that no payload bytes follow the header.
            SerializerDataHeader sd = new SerializerDataHeader( VERSION, 
                                                        (int) eventType, 
                                                        0 );

            WriteData( sd, writer );
        }

        public void WritePauseStateChangedEvent(PauseState oldPauseState, PauseState newPauseState, BinaryWriter writer)
        {
            // 8 is two Int32 values, old then new, written below.
            SerializerDataHeader sd = new SerializerDataHeader(VERSION,
                                                               (int)EBSDCameraAcquisitionBufferType.PauseStateChanged,
                                                               8);

            WriteData(sd, writer);

            writer.Write((int)oldPauseState);
            writer.Write((int)newPauseState);
        }

        public void WriteFinishedEvent( AcquisitionResult acquisitionResult, BinaryWriter writer )
        {
            // 4 is the single Int32 result written below.
            SerializerDataHeader sd = new SerializerDataHeader( VERSION,
                                                               (int)EBSDCameraAcquisitionBufferType.Finished,
                                                               4 );

            WriteData(sd, writer);

            writer.Write( (int) acquisitionResult );
        }
        /// <summary>
        /// Deserializes an CameraImageEventArgs from an SerializerData based on the version.
        /// </summary>
        /// <param name="serializerData">The deserialized SerializerData header from the client</param>
        /// <param name="reader">A reader to read from</param>
        /// <returns>A CameraImageEventArgs containing the deserialized data</returns>
        public EBSDCameraAcquisitionImageData ReadImageData( SerializerDataHeader serializerData, CameraImage image, BinaryReader reader )
        {
            // The header must already have been consumed, so reading starts at the first payload
            // field.
            int sf = reader.ReadInt32();
            int wif = reader.ReadInt32();
            // C# evaluates arguments left to right, so X is read before Y, matching the write
            // order.
            NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest.Point imageLocation = new NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest.Point( reader.ReadDouble(), reader.ReadDouble() );

            // Read the image
            image.Format = (ImageFormat) reader.ReadInt32();
            // Left-to-right evaluation reads width then height. Stride follows in the next line,
            // as written.
            Size sz = new Size( reader.ReadInt32(), reader.ReadInt32() ); 
            image.FrameSize = new FrameSize(sz, reader.ReadInt32());

            // The caller's CameraImage is reused: its format and frame size are overwritten and
            // its buffer comes from AllocateBuffer.
            byte[] imageBuffer = image.AllocateBuffer( image.FrameSize.TotalBytes );
            int totalBytes = image.FrameSize.TotalBytes;
            int i = 0;
            while (i != totalBytes)
            {
                // Read may return fewer bytes than asked, so the loop runs until the whole image
                // is in. With a TotalBytes of 0 the body never runs.
                int n = reader.Read(imageBuffer, i, totalBytes - i);
                if (n <= 0)
                {
                    // A result of 0 means the stream ended early; throwing stops the loop from
                    // spinning forever.
                    throw new EndOfStreamException();
                }
                i += n;
            }

            return new EBSDCameraAcquisitionImageData( sf, wif, imageLocation, image );
        }

        public AcquisitionResult ReadFinishedEvent( BinaryReader reader )
        {
            // The enum cast does not check the value, so an undefined number comes back as is.
            return (AcquisitionResult) reader.ReadInt32();
        }

        public StateChanged<PauseState> ReadPauseStateChangedEvent( BinaryReader reader )
        {
            // Old is read before new, matching WritePauseStateChangedEvent.
            int oldPauseState = reader.ReadInt32();
            PauseState newPauseState = (PauseState)reader.ReadInt32();

            return new StateChanged<PauseState>((PauseState)oldPauseState, newPauseState);
        }

        #endregion
        public static IEBSDCameraAcquisitionSerializerVersion1 Instance()
        {
            // Created on first use and reused for every later call.
            if( serializerInstance == null )
            {
                serializerInstance = new EBSDCameraAcquisitionSerializerVersion1();
            }
            return serializerInstance;
        }

        #endregion
    }
}
