// Stand-in for Microsoft.Http (the REST Starter Kit's HTTP client): handed on to .NET's System.Net.Http.
using System;
using System.Linq;
using Microsoft.Http.Headers;

namespace Microsoft.Http
{
    public class HttpClient : IDisposable
    {
        private readonly System.Net.Http.HttpClient _client = new System.Net.Http.HttpClient();
        private readonly Uri _baseAddress;

        public HttpClient()
        {
            DefaultHeaders = new RequestHeaders();
        }

        public HttpClient(string baseAddress) : this()
        {
            _baseAddress = new Uri(baseAddress);
        }

        /// <summary>
        /// Headers sent with every request of this client.
        /// </summary>
        public RequestHeaders DefaultHeaders { get; private set; }

        /// <summary>
        /// GET of the base address.
        /// </summary>
        public HttpResponseMessage Get()
        {
            return Send(new HttpRequestMessage("GET", _baseAddress.ToString()));
        }

        /// <summary>
        /// Sends the request and waits for the response, whatever its status.
        /// </summary>
        public HttpResponseMessage Send(HttpRequestMessage request)
        {
            Uri uri = _baseAddress == null ? request.Uri : new Uri(_baseAddress, request.Uri);
            var message = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod(request.Method), uri);
            foreach (var header in DefaultHeaders.Concat(request.Headers))
            {
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            if (request.Content != null)
            {
                message.Content = request.Content.Inner;
            }
            return new HttpResponseMessage(_client.SendAsync(message).GetAwaiter().GetResult());
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
