// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient (and
// file:// from the disk), done in the background; the request's operation is done once the
// answer is in, so a coroutine can wait for it. Bundle downloads go through Caching. Also WWW,
// the older client, for bundles.
using System;
using System.Collections.Generic;
using System.IO;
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

    /// <summary>The bundle of the downloaded bytes; null when they are not a bundle.</summary>
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle bundle;

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && data != null)
                    bundle = AssetBundle.FromBytes(data);
                return bundle;
            }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// In this stub every request times out after 10 seconds. Unity's default timeout of 0
        /// means no limit.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Task task;

        readonly string url;
        readonly string method;
        readonly UploadHandler uploadHandler;
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        long responseCode;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public bool isDone { get { return task != null && task.IsCompleted; } }
        public bool isError { get { return isNetworkError; } }
        /// <summary>
        /// Only 0 or 1 here, and downloadedBytes below stays 0 until the end. Unity reports partial
        /// progress while bytes arrive.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get { return isDone && downloadHandler != null && downloadHandler.data != null ? (ulong)downloadHandler.data.Length : 0; } }

        Hash128 cacheHash;
        bool useCache;

        /// <summary>A bundle download, served from Caching when that URL and hash were fetched before.</summary>
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        {
            // The crc is ignored here. Unity checks a nonzero CRC against the downloaded bundle.
            return new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle(), null) { cacheHash = hash, useCache = true };
        }

        /// <summary>The older name of SendWebRequest.</summary>
        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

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
            task = SendAsync();
            return new AsyncOperation(() => task.IsCompleted);
        }

        async Task SendAsync()
        {
            byte[] cached = useCache ? Caching.Get(url, cacheHash) : null;
            if (cached != null)
            {
                responseCode = 200;
                downloadHandler.data = cached;
                return;
            }
            if (url.StartsWith("file:"))
            {
                try
                {
                    downloadHandler.data = File.ReadAllBytes(new Uri(url).LocalPath);
                    responseCode = 200;
                }
                catch (IOException e)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
            }
            else
            {
                await SendHttp().ConfigureAwait(false);
            }
            if (useCache && !isNetworkError && !isHttpError)
                Caching.Put(url, cacheHash, downloadHandler.data);
        }

        async Task SendHttp()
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
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException || e is NotSupportedException)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        /// <summary>
        /// This does nothing here. Unity's Dispose frees the request's native resources.
        /// </summary>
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

    /// <summary>The older client, for bundles only; a "jar:" prefix (an APK's inside) is read from the path after it.</summary>
    public class WWW : AsyncOperation, IDisposable
    {
        readonly Networking.UnityWebRequest request;

        WWW(Networking.UnityWebRequest request) : base(() => request.isDone)
        {
            this.request = request;
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            var request = Networking.UnityWebRequest.GetAssetBundle(url.StartsWith("jar:") ? url.Substring(4) : url, hash, 0);
            request.SendWebRequest();
            return new WWW(request);
        }

        public float progress { get { return request.downloadProgress; } }
        public int bytesDownloaded { get { return (int)request.downloadedBytes; } }
        public string error { get { return request.isDone ? request.error : null; } }
        public AssetBundle assetBundle { get { return ((Networking.DownloadHandlerAssetBundle)request.downloadHandler).assetBundle; } }

        public void Dispose()
        {
            request.Dispose();
        }
    }
}
