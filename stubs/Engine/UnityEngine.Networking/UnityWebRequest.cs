// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient, done in the
// background; the request's operation is done once the answer is in, so a coroutine can wait
// for it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        internal byte[] data;

        public string text
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Task task;

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public bool isDone { get { return task != null && task.IsCompleted; } }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        public AsyncOperation SendWebRequest()
        {
            task = Send();
            return new AsyncOperation(() => task.IsCompleted);
        }

        async Task Send()
        {
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    string contentType;
                    if (headers.TryGetValue("Content-Type", out contentType))
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                foreach (var header in headers)
                {
                    if (header.Key != "Content-Type")
                        message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (var response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    responseCode = (long)response.StatusCode;
                    if (downloadHandler != null)
                        downloadHandler.data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (isHttpError)
                        error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine
{
    /// <summary>Done when its condition holds; a coroutine that yields it waits until then.</summary>
    public class AsyncOperation : YieldInstruction
    {
        readonly Func<bool> done;

        internal AsyncOperation(Func<bool> done)
        {
            this.done = done;
        }

        public bool isDone
        {
            get { return done(); }
        }
    }
}
