// Stand-in for Unity's UnityWebRequest and UnityWebRequestAsyncOperation: real HTTP through the shared HttpClient (WebTransport); the answer's fields change on the main thread between frames.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    /// <summary>What SendWebRequest returns; done (and `completed` raised) on the main thread when the answer is in.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private Action<AsyncOperation> onCompleted;

        public UnityWebRequest webRequest { get; internal set; }

        internal void Complete()
        {
            isDone = true;
            Action<AsyncOperation> handlers = onCompleted;
            onCompleted = null;
            handlers?.Invoke(this);
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private UnityWebRequestAsyncOperation operation;
        private CancellationTokenSource abort;
        private string httpVersion = "1.1";
        private string reason = string.Empty;

        public UnityWebRequest(string url, string method) : this(url, method, null, null)
        {
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method ?? kHttpVerbGET;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }

        public string method { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public UploadHandler uploadHandler { get; set; }

        /// <summary>Seconds before the request is given up with "Request timeout"; 0 means none.</summary>
        public int timeout { get; set; }

        public long responseCode { get; private set; }

        /// <summary>Null until done and on success; Unity's text otherwise ("Cannot connect to destination host", "HTTP/1.1 404 Not Found").</summary>
        public string error { get; private set; }

        public Result result { get; private set; } = Result.InProgress;

        public bool isDone { get; private set; }

        public bool isNetworkError => result == Result.ConnectionError;

        public bool isHttpError => result == Result.ProtocolError;

        /// <summary>The answer's reason phrase ("Not Found"), for WWW's error text.</summary>
        internal string ReasonPhrase => reason;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        /// <summary>Posts the form as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var upload = new UploadHandlerRaw(formData == null ? new byte[0] : formData.data);
            upload.contentType = WWWForm.UrlEncodedType;
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
        }

        /// <summary>Starts the request off the main thread; the operation is done at the start of the frame after the answer came in.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin request");
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            abort = new CancellationTokenSource();
            Uri target = WebTransport.MakeUri(url, out string urlError);
            byte[] body = uploadHandler == null ? null : uploadHandler.data;
            string verb = string.IsNullOrEmpty(method) ? kHttpVerbGET : method.ToUpperInvariant();
            string contentType = uploadHandler == null ? null : uploadHandler.contentType;
            WebTransport.Send(() => BuildRequest(target, verb, body, contentType), target, urlError, timeout, abort.Token, Finish);
            return operation;
        }

        public void Dispose()
        {
            if (operation != null && !isDone && abort != null) abort.Cancel();
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }

        private static HttpRequestMessage BuildRequest(Uri target, string verb, byte[] body, string contentType)
        {
            var request = new HttpRequestMessage(new HttpMethod(verb), target);
            if (body != null)
            {
                request.Content = new ByteArrayContent(body);
                request.Content.Headers.ContentType = null;
                request.Content.Headers.TryAddWithoutValidation("Content-Type", string.IsNullOrEmpty(contentType) ? "application/octet-stream" : contentType);
            }
            return request;
        }

        /// <summary>Runs on the main thread: sets every answer field, then marks the request and its operation done.</summary>
        private void Finish(WebResponse response)
        {
            responseCode = response.code;
            httpVersion = response.httpVersion;
            reason = response.reason;
            if (response.error != null)
            {
                error = response.error;
                result = Result.ConnectionError;
            }
            else
            {
                response.headers.TryGetValue("Content-Type", out string type);
                downloadHandler?.Receive(response.body, type);
                if (responseCode >= 400)
                {
                    error = "HTTP/" + httpVersion + " " + responseCode + " " + reason;
                    result = Result.ProtocolError;
                }
                else
                {
                    result = Result.Success;
                }
            }
            isDone = true;
            operation.Complete();
        }
    }
}
