// Stand-in for Microsoft.Http (the REST Starter Kit's HTTP client): requests, responses and their content,
// handed on to .NET's System.Net.Http.
using System;
using System.IO;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using Microsoft.Http.Headers;

namespace Microsoft.Http
{
    public class HttpRequestMessage
    {
        public HttpRequestMessage(string method, string uri)
        {
            Method = method;
            Uri = new Uri(uri, UriKind.RelativeOrAbsolute);
            Headers = new RequestHeaders();
        }

        public string Method { get; private set; }
        public Uri Uri { get; private set; }
        public RequestHeaders Headers { get; private set; }
        public HttpContent Content { get; set; }
    }

    public class HttpResponseMessage
    {
        private readonly System.Net.Http.HttpResponseMessage _response;

        internal HttpResponseMessage(System.Net.Http.HttpResponseMessage response)
        {
            _response = response;
            Content = new HttpContent(response.Content);
        }

        public HttpContent Content { get; private set; }

        public System.Net.HttpStatusCode StatusCode
        {
            get { return _response.StatusCode; }
        }

        /// <summary>
        /// Throws unless the status is a success (2xx); else returns this response.
        /// </summary>
        public HttpResponseMessage EnsureStatusIsSuccessful()
        {
            _response.EnsureSuccessStatusCode();
            return this;
        }
    }

    public class HttpContent
    {
        internal HttpContent(System.Net.Http.HttpContent inner)
        {
            Inner = inner;
        }

        internal System.Net.Http.HttpContent Inner { get; private set; }

        public string ReadAsString()
        {
            return Inner.ReadAsStringAsync().GetAwaiter().GetResult();
        }

        public Stream ReadAsStream()
        {
            return Inner.ReadAsStreamAsync().GetAwaiter().GetResult();
        }
    }

    public static class HttpContentExtensions
    {
        /// <summary>
        /// The value as JSON content, written by the data contract serializer.
        /// </summary>
        public static HttpContent CreateJsonDataContract<T>(this T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                var content = new System.Net.Http.ByteArrayContent(stream.ToArray());
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                return new HttpContent(content);
            }
        }
    }
}

namespace Microsoft.Http.Headers
{
    /// <summary>
    /// Request headers by name (names in any case).
    /// </summary>
    public class RequestHeaders : System.Collections.Generic.Dictionary<string, string>
    {
        public RequestHeaders() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
