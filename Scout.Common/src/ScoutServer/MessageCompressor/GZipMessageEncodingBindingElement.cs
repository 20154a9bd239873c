/*
 * Wraps another WCF message encoding so that each message it writes is gzip-compressed as a whole,
 * and each message it reads is decompressed before the inner encoding parses it. The binding
 * element holds the inner element and forwards the message version, reader quotas and cloning to
 * it. When channels are built, it adds itself to the binding parameters so the transport finds it
 * there. Its factory wraps the inner factory's encoder once. The nested encoder does the work on
 * both paths: buffered calls use a whole-message MemoryStream and arrays from the caller's
 * BufferManager, while streamed calls wrap the transport stream in a GZipStream.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.ServiceModel.Channels;
using System.Xml;

namespace ScoutServer.MessageCompressor
{
    /// <summary>
    /// Кодировка сообщений служб сервера со сжатием GZip: сообщения внутренней кодировки (по умолчанию текстовой),
    /// сжатые целиком.
    /// </summary>
    public class GZipMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        /// <summary>
        /// By default the payload that gets compressed is the output of a plain text encoder.
        /// </summary>
        public GZipMessageEncodingBindingElement()
            : this(new TextMessageEncodingBindingElement())
        {
        }

        public GZipMessageEncodingBindingElement(MessageEncodingBindingElement innerBindingElement)
        {
            InnerMessageEncodingBindingElement = innerBindingElement;
        }

        /// <summary> Кодировка, сообщения которой сжимаются. </summary>
        public MessageEncodingBindingElement InnerMessageEncodingBindingElement { get; set; }

        public override MessageVersion MessageVersion
        {
            // Both get and set go to the inner element, so the version reported here is the one
            // the inner encoder reads and writes.
            get { return InnerMessageEncodingBindingElement.MessageVersion; }
            set { InnerMessageEncodingBindingElement.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new GZipMessageEncoderFactory(InnerMessageEncodingBindingElement.CreateMessageEncoderFactory());
        }

        public override BindingElement Clone()
        {
            // The inner element is cloned too, so the copy never shares an inner element, or its
            // settings, with this one.
            return new GZipMessageEncodingBindingElement((MessageEncodingBindingElement)InnerMessageEncodingBindingElement.Clone());
        }

        public override T GetProperty<T>(BindingContext context)
        {
            // Reader quotas come from the inner element because its reader parses the decompressed
            // XML; every other property is resolved by the base class.
            if (typeof(T) == typeof(XmlDictionaryReaderQuotas))
                return InnerMessageEncodingBindingElement.GetProperty<T>(context);
            return base.GetProperty<T>(context);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // This element has to be in the binding parameters before the inner layer is built,
            // because the transport below looks for the message encoding there.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            // The element is added on this check too, so the inner layer is asked with the same
            // encoding in its parameters as BuildChannelListener gives it.
            context.BindingParameters.Add(this);
            return context.CanBuildInnerChannelListener<TChannel>();
        }

        private class GZipMessageEncoderFactory : MessageEncoderFactory
        {
            private readonly MessageEncoder _encoder;

            public GZipMessageEncoderFactory(MessageEncoderFactory innerFactory)
            {
                _encoder = new GZipMessageEncoder(innerFactory.Encoder);
            }

            public override MessageEncoder Encoder
            {
                get { return _encoder; }
            }

            public override MessageVersion MessageVersion
            {
                get { return _encoder.MessageVersion; }
            }
        }

        private class GZipMessageEncoder : MessageEncoder
        {
            /// <summary>
            /// This type is sent as both ContentType and MediaType in place of the inner encoder's
            /// type; the contentType handed to the reads is never examined.
            /// </summary>
            private const string GZipContentType = "application/x-gzip";

            private readonly MessageEncoder _innerEncoder;

            public GZipMessageEncoder(MessageEncoder innerEncoder)
            {
                _innerEncoder = innerEncoder;
            }

            public override string ContentType
            {
                get { return GZipContentType; }
            }

            public override string MediaType
            {
                get { return GZipContentType; }
            }

            public override MessageVersion MessageVersion
            {
                get { return _innerEncoder.MessageVersion; }
            }

            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
            {
                byte[] data;
                // The MemoryStream reads the caller's array in place, so that array can go back to
                // the manager only after this block has copied everything out.
                using (var source = new GZipStream(new MemoryStream(buffer.Array, buffer.Offset, buffer.Count), CompressionMode.Decompress))
                using (var target = new MemoryStream())
                {
                    source.CopyTo(target);
                    data = target.ToArray();
                }
                bufferManager.ReturnBuffer(buffer.Array);

                // TakeBuffer can return a larger array than asked for, so the segment carries the
                // exact length. Example: a 300-byte body that inflates to 1200 bytes gives a
                // pooled array of at least 1200 and the segment (0, 1200).
                var decompressed = bufferManager.TakeBuffer(data.Length);
                Array.Copy(data, decompressed, data.Length);
                // The pooled array goes on to the inner encoder with the message, just as the
                // incoming buffer came to this one.
                var message = _innerEncoder.ReadMessage(new ArraySegment<byte>(decompressed, 0, data.Length), bufferManager);
                message.Properties.Encoder = this;
                return message;
            }

            public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
            {
                // Decompression happens as the inner encoder pulls bytes; leaveOpen true means
                // closing the GZipStream won't close the transport stream.
                var message = _innerEncoder.ReadMessage(new GZipStream(stream, CompressionMode.Decompress, true), maxSizeOfHeaders);
                message.Properties.Encoder = this;
                return message;
            }

            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
            {
                // The inner encoder writes at offset 0 into a pooled array, and maxMessageSize
                // goes to it, so the limit applies to the uncompressed form.
                var plain = _innerEncoder.WriteMessage(message, maxMessageSize, bufferManager, 0);
                byte[] data;
                using (var target = new MemoryStream())
                {
                    // Disposing the GZipStream writes its last block and the gzip trailer before
                    // ToArray runs; leaveOpen true keeps target readable after that.
                    using (var zip = new GZipStream(target, CompressionMode.Compress, true))
                    {
                        zip.Write(plain.Array, plain.Offset, plain.Count);
                    }
                    data = target.ToArray();
                }
                bufferManager.ReturnBuffer(plain.Array);

                // The first messageOffset bytes are left free for the transport's framing.
                // Example: offset 8 and 500 compressed bytes take an array of at least 508, fill
                // positions 8 to 507 and return the segment (8, 500).
                var compressed = bufferManager.TakeBuffer(messageOffset + data.Length);
                Array.Copy(data, 0, compressed, messageOffset, data.Length);
                return new ArraySegment<byte>(compressed, messageOffset, data.Length);
            }

            public override void WriteMessage(Message message, Stream stream)
            {
                // The trailer is written when the using block ends; leaveOpen true keeps the
                // transport stream open for the Flush that follows.
                using (var zip = new GZipStream(stream, CompressionMode.Compress, true))
                {
                    _innerEncoder.WriteMessage(message, zip);
                }
                stream.Flush();
            }
        }
    }
}
