// Stand-in for the Unity engine's WWW and WWWForm (UnityEngine), written for this project's calls: HttpClient and file reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // A GET, or a form-urlencoded POST when a form is given; file:// URLs read the file.
    // The setting WWW_ORIGIN_MAP ("https://a.example=http://127.0.0.1:8123,...") sends one origin's requests to another.
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();

        private Task task;
        private byte[] m_Bytes;
        private string m_Error;
        private Texture2D m_Texture;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            if (url.StartsWith("file://"))
            {
                try { m_Bytes = File.ReadAllBytes(url.Substring("file://".Length)); }
                catch (Exception ex) { m_Error = ex.Message; }
                task = Task.CompletedTask;
                return;
            }
            string target = MapOrigin(url);
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = form == null
                        ? await client.GetAsync(target)
                        : await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
                    m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception ex)
                {
                    m_Error = ex.Message;
                }
            });
        }

        // null on success.
        public string error { get { Finish(); return m_Error; } }

        public byte[] bytes { get { Finish(); return m_Bytes ?? new byte[0]; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        // The body as a texture (PNG); an 8x8 one when it is not a PNG.
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8);
                    m_Texture.LoadImage(bytes);
                }
                return m_Texture;
            }
        }

        // Waits for the request to end (a coroutine that yielded this WWW goes on after it).
        internal void Finish() { task.Wait(); }

        private static string MapOrigin(string url)
        {
            string map = Environment.GetEnvironmentVariable("WWW_ORIGIN_MAP");
            if (string.IsNullOrEmpty(map)) return url;
            foreach (string pair in map.Split(','))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0) continue;
                string from = pair.Substring(0, eq).Trim().TrimEnd('/');
                string to = pair.Substring(eq + 1).Trim().TrimEnd('/');
                if (url.StartsWith(from, StringComparison.OrdinalIgnoreCase) && (url.Length == from.Length || "/?#".IndexOf(url[from.Length]) >= 0))
                    return to + url.Substring(from.Length);
            }
            return url;
        }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}
