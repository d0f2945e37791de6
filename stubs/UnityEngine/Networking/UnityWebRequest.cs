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

        /// <summary>Raised once when done; a handler added after that runs at once, as in Unity.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value?.Invoke(this);
                else onCompleted += value;
            }
            remove
            {
                onCompleted -= value;
            }
        }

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
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> responseHeaders;
        private UnityWebRequestAsyncOperation operation;
        private CancellationTokenSource abort;
        private string httpVersion = "1.1";
        private string reason = string.Empty;

        public UnityWebRequest() : this((string)null, kHttpVerbGET)
        {
        }

        public UnityWebRequest(string url) : this(url, kHttpVerbGET)
        {
        }

        public UnityWebRequest(Uri uri) : this(uri == null ? null : uri.AbsoluteUri, kHttpVerbGET)
        {
        }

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

        public Uri uri
        {
            get => WebTransport.MakeUri(url, out _);
            set => url = value == null ? null : value.AbsoluteUri;
        }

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

        public bool isModifiable => operation == null;

        public float downloadProgress => operation == null ? -1f : isDone ? 1f : 0f;

        public float uploadProgress => operation == null ? -1f : isDone ? 1f : 0f;

        public ulong downloadedBytes { get; private set; }

        public ulong uploadedBytes { get; private set; }

        /// <summary>The answer's reason phrase ("Not Found"), for WWW's error text.</summary>
        internal string ReasonPhrase => reason;

        /// <summary>The answer's status line ("HTTP/1.1 200 OK"), for WWW's responseHeaders.</summary>
        internal string StatusLine => "HTTP/" + httpVersion + " " + responseCode + " " + reason;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        public static UnityWebRequest Get(Uri uri) => Get(uri == null ? null : uri.AbsoluteUri);

        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);

        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);

        /// <summary>Posts the form as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var upload = new UploadHandlerRaw(formData == null ? new byte[0] : formData.data);
            upload.contentType = WWWForm.UrlEncodedType;
            var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
            if (formData != null)
                foreach (var header in formData.headers) request.SetRequestHeader(header.Key, header.Value);
            return request;
        }

        /// <summary>Posts the fields as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var form = new WWWForm();
            if (formFields != null)
                foreach (var field in formFields) form.AddField(field.Key, field.Value);
            return Post(uri, form);
        }

        /// <summary>Posts the text as it is (UTF-8) with the given content type, e.g. "application/json".</summary>
        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            var upload = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? string.Empty));
            upload.contentType = contentType;
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData) =>
            new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));

        public static UnityWebRequest Put(string uri, string bodyData) => Put(uri, Encoding.UTF8.GetBytes(bodyData ?? string.Empty));

        public static string EscapeURL(string s) => s == null ? null : WebUtility.UrlEncode(s);

        public static string UnEscapeURL(string s) => s == null ? null : WebUtility.UrlDecode(s);

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            if (value == null) throw new ArgumentException("Cannot set a Request header with a null");
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot modify headers");
            requestHeaders[name] = value;
        }

        public string GetRequestHeader(string name) => name != null && requestHeaders.TryGetValue(name, out string value) ? value : string.Empty;

        public string GetResponseHeader(string name) =>
            responseHeaders != null && name != null && responseHeaders.TryGetValue(name, out string value) ? value : null;

        public Dictionary<string, string> GetResponseHeaders() =>
            responseHeaders == null ? null : new Dictionary<string, string>(responseHeaders, StringComparer.OrdinalIgnoreCase);

        /// <summary>Starts the request off the main thread; the operation is done at the start of the frame after the answer came in.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin request");
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            abort = new CancellationTokenSource();
            Uri target = WebTransport.MakeUri(url, out string urlError);
            byte[] body = uploadHandler == null ? null : uploadHandler.data;
            string verb = string.IsNullOrEmpty(method) ? kHttpVerbGET : method.ToUpperInvariant();
            var headers = new Dictionary<string, string>(requestHeaders, StringComparer.OrdinalIgnoreCase);
            string contentType = uploadHandler == null ? null : uploadHandler.contentType;
            WebTransport.Send(() => BuildRequest(target, verb, body, contentType, headers), target, urlError, timeout, abort.Token, Finish);
            return operation;
        }

        /// <summary>Gives up the request; it ends with "Request aborted".</summary>
        public void Abort()
        {
            if (operation != null && !isDone && abort != null) abort.Cancel();
        }

        public void Dispose()
        {
            Abort();
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }

        private static HttpRequestMessage BuildRequest(Uri target, string verb, byte[] body, string contentType, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(new HttpMethod(verb), target);
            if (body != null)
            {
                request.Content = new ByteArrayContent(body);
                request.Content.Headers.ContentType = null;
                request.Content.Headers.TryAddWithoutValidation("Content-Type", string.IsNullOrEmpty(contentType) ? "application/octet-stream" : contentType);
            }
            foreach (var header in headers)
            {
                if (request.Headers.TryAddWithoutValidation(header.Key, header.Value)) continue;
                if (request.Content == null) request.Content = new ByteArrayContent(new byte[0]);
                request.Content.Headers.Remove(header.Key);
                request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            return request;
        }

        /// <summary>Runs on the main thread: sets every answer field, then marks the request and its operation done.</summary>
        private void Finish(WebResponse response)
        {
            responseCode = response.code;
            responseHeaders = response.headers;
            httpVersion = response.httpVersion;
            reason = response.reason;
            if (response.error != null)
            {
                error = response.error;
                result = Result.ConnectionError;
            }
            else
            {
                downloadedBytes = (ulong)response.body.Length;
                uploadedBytes = uploadHandler == null || uploadHandler.data == null ? 0UL : (ulong)uploadHandler.data.Length;
                if (uploadHandler != null) uploadHandler.progress = 1f;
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
