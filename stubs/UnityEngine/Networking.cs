// A stand-in for the Unity engine: AsyncOperation, and WWW and UnityWebRequest over HttpClient
// (file:// URLs read the file), yieldable from coroutines; and the UnityEngine.SocialPlatforms namespace that a using line names.
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float progressValue;
        internal Func<bool> poll;
        bool done;
        Action<AsyncOperation> completedHandlers;
        public bool isDone { get { if (!done && poll != null && poll()) Finish(); return done; } }
        public float progress { get { return done ? 1f : progressValue; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (done) value(this); else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }
        internal void Finish()
        {
            done = true;
            completedHandlers?.Invoke(this);
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> task;
        readonly int startFrame = Time.frameCount;
        string failure;

        public WWW(string url)
        {
            this.url = url;
            task = Fetch(url);
        }

        async Task<byte[]> Fetch(string address)
        {
            try
            {
                var uri = new Uri(address);
                if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath);
                using (HttpResponseMessage response = await client.GetAsync(uri))
                {
                    byte[] data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return data;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
                return new byte[0];
            }
        }

        public string url { get; }
        // As in Unity, never done in the frame that started it.
        public bool isDone { get { return task.IsCompleted && Time.frameCount > startFrame; } }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Jumps straight from 0 to 1 when done in this stub, where Unity's WWW reports partial
        /// download progress.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                // Only a PNG's width and height are read from its header bytes and no pixels are
                // loaded, so any other data, including a JPEG that Unity would decode at its real
                // size, gives an 8 by 8 texture here.
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : new Texture2D(8, 8);
            }
        }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public byte[] data { get { return bytes; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly string url, method;
        byte[] upload;
        Task task;

        UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }
        public static UnityWebRequest Post(string uri, string postData)
        {
            // postData is sent here as raw UTF-8 bytes, where Unity's Post escapes the string
            // before encoding it.
            var r = new UnityWebRequest(uri, "POST") { upload = Encoding.UTF8.GetBytes(postData ?? "") };
            r.headers["Content-Type"] = "application/x-www-form-urlencoded";
            return r;
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return task != null && task.IsCompleted; } }
        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = Send();
            return new UnityWebRequestAsyncOperation { webRequest = this, poll = () => task.IsCompleted };
        }

        async Task Send()
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method), url);
                if (upload != null) request.Content = new ByteArrayContent(upload);
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    responseCode = (int)response.StatusCode;
                    downloadHandler.bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Declares no members in this stub, unlike Unity's interface of the same name.
    /// </summary>
    public interface ISocialPlatform { }
}
