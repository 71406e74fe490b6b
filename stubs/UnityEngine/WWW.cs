// Stand-in for Unity's WWW and WWWForm, over HttpClient. The setting WWW_HOST (host:port) points
// every request at this machine: plain http to that address with the same path and query, and the
// original host in the Host header. Unset, the URL is used as written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>Where requests go (host:port); defaults to the WWW_HOST setting.</summary>
        public static string Host = Environment.GetEnvironmentVariable("WWW_HOST");

        readonly Task task;
        string text_ = string.Empty, error_;
        byte[] bytes_ = new byte[0];
        public string url { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, (IDictionary)null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, (IDictionary)null) { }
        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, (IDictionary)headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary)headers) { }

        WWW(string url, byte[] postData, IDictionary headers)
        {
            this.url = url;
            HttpRequestMessage request;
            try { request = Request(url, postData, headers); }
            catch (Exception e) { error_ = e.Message; task = Task.CompletedTask; return; }
            task = Send(request);
        }

        static HttpRequestMessage Request(string url, byte[] postData, IDictionary headers)
        {
            Uri uri = new Uri(url);
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post,
                string.IsNullOrEmpty(Host) ? uri : new Uri("http://" + Host + uri.PathAndQuery));
            if (!string.IsNullOrEmpty(Host)) request.Headers.Host = uri.Host;
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (DictionaryEntry h in headers)
                {
                    string key = h.Key.ToString(), value = h.Value == null ? string.Empty : h.Value.ToString();
                    if (key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        if (request.Content != null) request.Content.Headers.TryAddWithoutValidation(key, value);
                    }
                    else request.Headers.TryAddWithoutValidation(key, value);
                }
            return request;
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    bytes_ = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    text_ = Encoding.UTF8.GetString(bytes_);
                    foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    foreach (var h in response.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!response.IsSuccessStatusCode) error_ = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error_ = e.InnerException != null ? e.InnerException.Message : e.Message; }
        }

        /// <summary>Blocks until the answer is in (the engine calls it when a coroutine waits on
        /// this request, so a run is the same however fast frames go).</summary>
        internal void Wait() { task.Wait(); }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// This is only ever 0 or 1, where Unity reports how far the download has got.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { Wait(); return error_; } }
        public string text { get { Wait(); return text_; } }
        public byte[] bytes { get { Wait(); return bytes_; } }
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                t.name = url;
                return t;
            }
        }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
        /// <summary>
        /// The body is empty, where Unity's Dispose aborts a running download and frees it.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Uri escaping writes a space as %20, and UnEscapeURL leaves + as it is, while Unity's
        /// EscapeURL writes a space as + and its UnEscapeURL turns + back into a space.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
        readonly string boundary = "----------" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(Tuple.Create(fieldName, contents, fileName, mimeType));
        }

        public Hashtable headers
        {
            get
            {
                Hashtable h = new Hashtable();
                h["Content-Type"] = files.Count > 0 ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (files.Count == 0)
                {
                    List<string> parts = new List<string>();
                    foreach (KeyValuePair<string, string> f in fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? string.Empty));
                    return Encoding.UTF8.GetBytes(string.Join("&", parts));
                }
                MemoryStream ms = new MemoryStream();
                Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                foreach (KeyValuePair<string, string> f in fields)
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                foreach (Tuple<string, byte[], string, string> f in files)
                {
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
                    ms.Write(f.Item2, 0, f.Item2.Length);
                    write("\r\n");
                }
                write("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}
