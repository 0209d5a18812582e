// Part of the plain stand-in for the Unity engine (headless): WWW over HttpClient. The request starts at
// construction and completes in the background; `yield return www` waits until it is done.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });

        readonly string requestUrl;
        volatile bool done;
        byte[] body = new byte[0];
        string errorText;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public WWW(string url) : this(url, null, null) { }

        // POST when there is a body, else GET; the headers go with either.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url;
            var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                {
                    if (request.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                    if (request.Content == null) continue;
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Task.Run(() => Send(request));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    int code = (int)response.StatusCode;
                    string reason = string.IsNullOrEmpty(response.ReasonPhrase)
                        ? Regex.Replace(response.StatusCode.ToString(), "(?<=[a-z])(?=[A-Z])", " ")
                        : response.ReasonPhrase;
                    foreach (var h in response.Headers.Concat(response.Content.Headers)) headers[h.Key] = string.Join(", ", h.Value);
                    headers["STATUS"] = "HTTP/" + response.Version.Major + "." + response.Version.Minor + " " + code + " " + reason;
                    if (code >= 400) errorText = code + " " + reason;
                }
            }
            catch (Exception e)
            {
                errorText = "Cannot connect to destination host: " + (e.InnerException ?? e).Message;
            }
            finally
            {
                request.Dispose();
                done = true;
            }
        }

        public override bool keepWaiting { get { return !done; } }
        public bool isDone { get { return done; } }
        /// <summary>
        /// This stub reports only 0 or 1, unlike Unity, which reports the download's progress in
        /// between.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string url { get { return requestUrl; } }
        public string error { get { return done ? errorText : null; } }
        public byte[] bytes { get { return done ? body : new byte[0]; } }
        /// <summary>
        /// The body is always decoded as UTF-8 here, whereas Unity's WWW uses the charset named in
        /// the response's Content-Type when one is given.
        /// </summary>
        public string text { get { return done ? System.Text.Encoding.UTF8.GetString(body) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return done ? headers : new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (done) t.LoadImage(body);
                return t;
            }
        }
    }
}
