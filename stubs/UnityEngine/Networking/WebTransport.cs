// Stand-in for the transport under Unity's WWW and UnityWebRequest: one shared HttpClient that sends each request off the main thread and hands the answer back to it between frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>What came back for one request: either an HTTP answer or a connection-level error.</summary>
    internal sealed class WebResponse
    {
        public long code;
        public string reason = string.Empty;
        public string httpVersion = "1.1";
        public byte[] body = new byte[0];
        public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Unity's text for a failure before any answer came (null when the server answered).</summary>
        public string error;
    }

    /// <summary>
    /// Sends requests through one shared HttpClient. The loop is told work is open (Engine.BeginOutsideWork)
    /// from the send until the answer is queued for the main thread (Engine.Post), where the callback runs.
    /// </summary>
    internal static class WebTransport
    {
        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            AllowAutoRedirect = true,
            MaxAutomaticRedirections = 32,
            AutomaticDecompression = DecompressionMethods.All,
            ConnectTimeout = TimeSpan.FromSeconds(30)
        })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        /// <summary>Turns a script's URL into an absolute one as Unity does (no scheme means http://); null with Unity's error text if it cannot.</summary>
        internal static Uri MakeUri(string url, out string error)
        {
            error = null;
            if (string.IsNullOrWhiteSpace(url))
            {
                error = "Malformed URL";
                return null;
            }
            string text = url.Trim();
            if (text.StartsWith("//", StringComparison.Ordinal))
            {
                text = "http:" + text;
            }
            else if (!text.Contains("://") && !text.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                text = "http://" + text;
            }
            if (!Uri.TryCreate(text, UriKind.Absolute, out Uri uri))
            {
                error = "Malformed URL";
                return null;
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeFile)
            {
                error = "Unsupported protocol";
                return null;
            }
            return uri;
        }

        /// <summary>
        /// Sends the request asynchronously; onMainThread gets the answer on the main thread at the start of a frame.
        /// timeoutSeconds 0 means no timeout of the request's own (the client's connect timeout still holds).
        /// </summary>
        internal static void Send(Func<HttpRequestMessage> makeRequest, Uri uri, string presetError, int timeoutSeconds,
            CancellationToken abort, Action<WebResponse> onMainThread)
        {
            Engine.BeginOutsideWork();
            Task.Run(async () =>
            {
                WebResponse response;
                try
                {
                    if (presetError != null)
                    {
                        response = new WebResponse { error = presetError };
                    }
                    else if (uri.IsFile)
                    {
                        response = await ReadFile(uri);
                    }
                    else
                    {
                        response = await SendHttp(makeRequest(), timeoutSeconds, abort);
                    }
                }
                catch (Exception e)
                {
                    response = new WebResponse { error = e.Message };
                }
                try
                {
                    Engine.Post(() => onMainThread(response));
                }
                finally
                {
                    Engine.EndOutsideWork();
                }
            });
        }

        private static async Task<WebResponse> SendHttp(HttpRequestMessage request, int timeoutSeconds, CancellationToken abort)
        {
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(abort))
            {
                if (timeoutSeconds > 0) timeout.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                try
                {
                    using (request)
                    using (HttpResponseMessage answer = await client.SendAsync(request, HttpCompletionOption.ResponseContentRead, timeout.Token))
                    {
                        var response = new WebResponse
                        {
                            code = (long)answer.StatusCode,
                            reason = answer.ReasonPhrase ?? string.Empty,
                            httpVersion = answer.Version.ToString(),
                            body = await answer.Content.ReadAsByteArrayAsync(timeout.Token)
                        };
                        foreach (var header in answer.Headers) response.headers[header.Key] = string.Join(", ", header.Value);
                        foreach (var header in answer.Content.Headers) response.headers[header.Key] = string.Join(", ", header.Value);
                        return response;
                    }
                }
                catch (OperationCanceledException)
                {
                    return new WebResponse { error = abort.IsCancellationRequested ? "Request aborted" : "Request timeout" };
                }
                catch (HttpRequestException e)
                {
                    return new WebResponse { error = ErrorText(e) };
                }
            }
        }

        /// <summary>Unity's wording for a request that got no answer.</summary>
        private static string ErrorText(HttpRequestException e)
        {
            switch (e.HttpRequestError)
            {
                case HttpRequestError.NameResolutionError:
                    return "Cannot resolve destination host";
                case HttpRequestError.SecureConnectionError:
                    return "Unable to complete SSL connection";
                case HttpRequestError.ProxyTunnelError:
                    return "Cannot resolve proxy";
                case HttpRequestError.ResponseEnded:
                    return "Received no data in response";
                case HttpRequestError.InvalidResponse:
                    return "Unable to read data";
                case HttpRequestError.ConnectionError:
                    return "Cannot connect to destination host";
                default:
                    return e.InnerException is System.Security.Authentication.AuthenticationException ? "Unable to complete SSL connection" : "Cannot connect to destination host";
            }
        }

        private static async Task<WebResponse> ReadFile(Uri uri)
        {
            string path = uri.LocalPath;
            if (!File.Exists(path)) return new WebResponse { error = "Cannot connect to destination host" };
            return new WebResponse { code = 200, reason = "OK", body = await File.ReadAllBytesAsync(path) };
        }
    }
}
