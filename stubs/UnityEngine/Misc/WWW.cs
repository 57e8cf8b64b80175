// Stand-in for UnityEngine.WWW and WWWForm: real HTTP requests through HttpClient. The request starts
// in the constructor; isDone turns true once the answer (or a failure) is in, and `yield return www`
// waits for it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        /// <summary>The body, url-encoded (application/x-www-form-urlencoded).</summary>
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
    }

    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        internal static readonly HttpClient client = new HttpClient();

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task task;
        byte[] body = new byte[0];
        string failure;
        bool disposed;

        public string url { get; }

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                {
                    if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove("Content-Type");
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            task = Send(request);
            lock (inFlight) inFlight.Add(task);
        }

        static readonly List<Task> inFlight = new List<Task>();

        /// <summary>Waits up to milliseconds of real time for the requests still in flight (the frame loop calls
        /// it before each frame), as a fast local network whose answers land within a frame.</summary>
        internal static void WaitInFlight(int milliseconds)
        {
            Task[] tasks;
            lock (inFlight) { inFlight.RemoveAll(t => t.IsCompleted); tasks = inFlight.ToArray(); }
            if (tasks.Length > 0) Task.WaitAll(tasks, milliseconds);
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                    if ((int)response.StatusCode >= 400) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) { failure = "Request aborted"; }
            catch (HttpRequestException e) { failure = e.InnerException != null ? e.InnerException.Message : e.Message; }
            catch (Exception e) { failure = e.Message; }
        }

        /// <summary>True once the answer is in (or the request failed or was disposed).</summary>
        public bool isDone => disposed || task.IsCompleted;

        public override bool keepWaiting => !isDone;

        /// <summary>Null on success, else the failure ("404 Not Found", a connection error, ...).</summary>
        public string error => isDone ? failure : null;

        public byte[] bytes => isDone ? body : new byte[0];

        public string text => Encoding.UTF8.GetString(bytes);

        public void Dispose()
        {
            if (disposed) return;
            if (!task.IsCompleted)
            {
                cancel.Cancel();
                body = new byte[0];
                failure = "Request aborted";
            }
            disposed = true;
        }
    }
}
