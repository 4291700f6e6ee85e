// Stand-in for the HTTP client library's HTTPRequest: one request to a server, handed on to
// System.Net.Http. Send runs it on a task; its callback runs later on the host's frame loop (see
// RequestCallbacks), with the response, or with null and State/Exception saying why none came.
// ConnectTimeout bounds the TCP connection to the server, Timeout the wait for the answer after it.
// A finished request can be sent again (a retry); its callback then runs again.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public class HTTPRequest
    {
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler
        {
            AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
        })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        private readonly OnRequestFinishedDelegate callback;
        private readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            this.callback = callback;
            State = HTTPRequestStates.Initial;
        }

        public Uri Uri { get; }

        public HTTPMethods MethodType { get; }

        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

        /// <summary>The body sent with the request, as it is; null sends none.</summary>
        public byte[] RawData { get; set; }

        public HTTPRequestStates State { get; private set; }

        /// <summary>Why no answer came, when State is Error, ConnectionTimedOut or TimedOut.</summary>
        public Exception Exception { get; private set; }

        /// <summary>Adds a value to the header, after the values it has.</summary>
        public void AddHeader(string name, string value)
        {
            if (!headers.TryGetValue(name, out var values))
            {
                values = new List<string>();
                headers[name] = values;
            }
            values.Add(value);
        }

        /// <summary>Sets the header to this one value.</summary>
        public void SetHeader(string name, string value)
        {
            headers[name] = new List<string> { value };
        }

        public void Send()
        {
            State = HTTPRequestStates.Processing;
            Exception = null;
            var message = BuildMessage();
            var connectTimeout = ConnectTimeout;
            var timeout = Timeout;
            RequestCallbacks.EnsurePump();
            Task.Run(() => RunAsync(message, connectTimeout, timeout));
        }

        private HttpRequestMessage BuildMessage()
        {
            var message = new HttpRequestMessage(ToHttpMethod(MethodType), Uri);
            if (RawData != null)
            {
                message.Content = new ByteArrayContent(RawData);
            }
            foreach (var header in headers)
            {
                // Content headers (Content-Type, ...) go on the body; a request without one drops them.
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private static HttpMethod ToHttpMethod(HTTPMethods method)
        {
            switch (method)
            {
                case HTTPMethods.Head:
                    return HttpMethod.Head;
                case HTTPMethods.Post:
                    return HttpMethod.Post;
                case HTTPMethods.Put:
                    return HttpMethod.Put;
                case HTTPMethods.Delete:
                    return HttpMethod.Delete;
                case HTTPMethods.Patch:
                    return new HttpMethod("PATCH");
                default:
                    return HttpMethod.Get;
            }
        }

        private async Task RunAsync(HttpRequestMessage message, TimeSpan connectTimeout, TimeSpan timeout)
        {
            using (message)
            {
                try
                {
                    if (!await ConnectsWithin(connectTimeout))
                    {
                        Finish(HTTPRequestStates.ConnectionTimedOut, null,
                            new TimeoutException("No connection to " + Uri.Host + ":" + Uri.Port + " within " + connectTimeout));
                        return;
                    }
                }
                catch (Exception exception)
                {
                    Finish(HTTPRequestStates.Error, null, exception);
                    return;
                }

                using (var cancellation = new CancellationTokenSource(timeout))
                {
                    try
                    {
                        using (var answer = await Client.SendAsync(message, HttpCompletionOption.ResponseContentRead, cancellation.Token))
                        {
                            var data = await answer.Content.ReadAsByteArrayAsync();
                            Finish(HTTPRequestStates.Finished, new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, data), null);
                        }
                    }
                    catch (OperationCanceledException) when (cancellation.IsCancellationRequested)
                    {
                        Finish(HTTPRequestStates.TimedOut, null, new TimeoutException("No answer from " + Uri + " within " + timeout));
                    }
                    catch (Exception exception)
                    {
                        Finish(HTTPRequestStates.Error, null, exception);
                    }
                }
            }
        }

        /// <summary>Whether a TCP connection to the server's host and port opens within the time; throws
        /// when it is refused or the host is unknown.</summary>
        private async Task<bool> ConnectsWithin(TimeSpan connectTimeout)
        {
            using (var tcp = new TcpClient())
            {
                var connect = tcp.ConnectAsync(Uri.Host, Uri.Port);
                if (await Task.WhenAny(connect, Task.Delay(connectTimeout)) != connect)
                {
                    // The attempt is dropped with the client; its failure is of no interest any more.
                    _ = connect.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                    return false;
                }
                await connect;
                return true;
            }
        }

        /// <summary>Hands the outcome to the frame loop, which sets it on the request and calls the callback.</summary>
        private void Finish(HTTPRequestStates state, HTTPResponse response, Exception exception)
        {
            RequestCallbacks.Enqueue(() =>
            {
                State = state;
                Exception = exception;
                callback?.Invoke(this, response);
            });
        }
    }
}
