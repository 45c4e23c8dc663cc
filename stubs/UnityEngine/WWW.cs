// A small working replacement for UnityEngine.WWW: real HTTP through HttpClient, started in the constructor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true })
        { Timeout = TimeSpan.FromSeconds(60) };

        readonly Task task;
        volatile bool finished;
        byte[] body;
        string err;
        Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) req.Content = new ByteArrayContent(postData);
            bool typed = false;
            if (headers != null)
                foreach (var h in headers)
                {
                    if (req.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                    if (req.Content == null) continue;
                    req.Content.Headers.Remove(h.Key);
                    req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    typed |= string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase);
                }
            if (req.Content != null && !typed) req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            task = Task.Run(() => Send(req));
            Engine.AddPending(() => !finished);
        }

        async Task Send(HttpRequestMessage req)
        {
            try
            {
                using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
                {
                    var hs = new Dictionary<string, string>();
                    hs["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
                    foreach (var h in res.Headers.Concat(res.Content.Headers))
                        hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    headers = hs;
                    if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                err = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
                body = body ?? new byte[0];
            }
            finally { req.Dispose(); finished = true; }
        }

        public string url { get; private set; }
        public bool isDone { get { return finished; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub; Unity reports intermediate values
        /// while the download runs.
        /// </summary>
        public float progress { get { return finished ? 1f : 0f; } }
        public string error { get { return finished ? err : null; } }
        public byte[] bytes { get { return finished ? body : new byte[0]; } }
        public string text { get { return finished ? Encoding.UTF8.GetString(body) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return finished ? headers : new Dictionary<string, string>(); } }
        /// <summary>
        /// The priority is only stored in this stub; nothing here reads it, while Unity uses it to
        /// schedule the request.
        /// </summary>
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;

        public Texture2D texture { get { var t = new Texture2D(2, 2); LoadImageIntoTexture(t); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) { if (finished && tex != null) tex.LoadImage(body); }


        /// <summary>
        /// Disposing does nothing in this stub, and a request that is running goes on to the end;
        /// Unity's Dispose aborts it and frees its data.
        /// </summary>
        public void Dispose() { }
    }
}
