using System;
using System.IO;
using System.IO.Compression;
using System.ServiceModel.Channels;

namespace ScoutServer.MessageCompressor
{
    /// <summary>
    /// The message encoding of the server's compressed services (route monitor, message service): the messages
    /// of an inner encoding (text, SOAP 1.2 with WS-Addressing 1.0 unless given), each compressed with GZip
    /// </summary>
    public class GZipMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        public GZipMessageEncodingBindingElement()
            : this(new TextMessageEncodingBindingElement())
        {
        }

        public GZipMessageEncodingBindingElement(MessageEncodingBindingElement innerBindingElement)
        {
            InnerMessageEncodingBindingElement = innerBindingElement;
        }

        public MessageEncodingBindingElement InnerMessageEncodingBindingElement { get; set; }

        public override MessageVersion MessageVersion
        {
            get { return InnerMessageEncodingBindingElement.MessageVersion; }
            set { InnerMessageEncodingBindingElement.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new GZipMessageEncoderFactory(InnerMessageEncodingBindingElement.CreateMessageEncoderFactory());
        }

        public override BindingElement Clone()
        {
            return new GZipMessageEncodingBindingElement((MessageEncodingBindingElement)InnerMessageEncodingBindingElement.Clone());
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return typeof(T) == typeof(System.Xml.XmlDictionaryReaderQuotas)
                       ? InnerMessageEncodingBindingElement.GetProperty<T>(context)
                       : base.GetProperty<T>(context);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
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

        /// <summary>
        /// Compresses what the inner encoder writes and decompresses what it reads, under the gzip content type
        /// </summary>
        private class GZipMessageEncoder : MessageEncoder
        {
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

            public override bool IsContentTypeSupported(string contentType)
            {
                return contentType != null && contentType.StartsWith(GZipContentType, StringComparison.OrdinalIgnoreCase);
            }

            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
            {
                byte[] data;
                using (var input = new GZipStream(new MemoryStream(buffer.Array, buffer.Offset, buffer.Count), CompressionMode.Decompress))
                using (var output = new MemoryStream())
                {
                    input.CopyTo(output);
                    data = output.ToArray();
                }
                bufferManager.ReturnBuffer(buffer.Array);
                var inner = bufferManager.TakeBuffer(data.Length);
                Array.Copy(data, inner, data.Length);
                return _innerEncoder.ReadMessage(new ArraySegment<byte>(inner, 0, data.Length), bufferManager, _innerEncoder.ContentType);
            }

            public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
            {
                return _innerEncoder.ReadMessage(new GZipStream(stream, CompressionMode.Decompress), maxSizeOfHeaders, _innerEncoder.ContentType);
            }

            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
            {
                byte[] data;
                using (var output = new MemoryStream())
                {
                    using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
                    {
                        _innerEncoder.WriteMessage(message, gzip);
                    }
                    data = output.ToArray();
                }
                var buffer = bufferManager.TakeBuffer(messageOffset + data.Length);
                Array.Copy(data, 0, buffer, messageOffset, data.Length);
                return new ArraySegment<byte>(buffer, messageOffset, data.Length);
            }

            public override void WriteMessage(Message message, Stream stream)
            {
                using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
                {
                    _innerEncoder.WriteMessage(message, gzip);
                }
                stream.Flush();
            }
        }
    }
}
