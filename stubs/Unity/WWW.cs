// Stand-in for UnityEngine.WWW and WWWForm (engine stand-in, see README): real HTTP. GAME_SERVER (e.g.
// http://127.0.0.1:8765) replaces the scheme, host and port of every http(s) URL; without it nothing is
// sent and the error is "offline". file:// URLs read the local file at the path as given. A request sent in
// one frame has its reply by the start of the next (Engine.Frame waits for it), so runs repeat.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IEnumerator
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<WWW> s_Pending = new List<WWW>();
        static Task s_Last = Task.CompletedTask;

        volatile bool m_Done;
        Task m_Request;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_Bundle;

        public WWW(string url)
        {
            Send(url, null, null);
        }

        public WWW(string url, WWWForm form)
        {
            Send(url, form.data, form.headers);
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so every call downloads again, unlike
        /// Unity, which keeps the bundle in its cache for each version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_Done; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        // A texture of the image's size (read from a PNG or baseline JPEG header; 1x1 otherwise).
        public Texture2D texture
        {
            get
            {
                int width;
                int height;
                if (!ImageSize(bytes, out width, out height))
                {
                    width = 1;
                    height = 1;
                }
                // Only the image's size is read here and no pixels are loaded, unlike Unity, which
                // decodes the downloaded image into the texture.
                Texture2D tex = new Texture2D(width, height);
                tex.name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
                return tex;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                // The bundle is built from the URL alone and the downloaded bytes are never read,
                // unlike Unity, which loads the bundle from those bytes.
                if (m_Bundle == null && m_Done && m_Error == null)
                {
                    m_Bundle = new AssetBundle(AssetBundle.BundleName(url));
                }
                return m_Bundle;
            }
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return !m_Done;
        }

        void IEnumerator.Reset()
        {
        }

        void Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Finish(null, "Invalid URL: " + url);
                return;
            }
            if (uri.Scheme == "file")
            {
                string path = url.Substring("file://".Length);
                Finish(File.Exists(path) ? File.ReadAllBytes(path) : null, File.Exists(path) ? null : "Couldn't open file " + path);
                return;
            }
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                Finish(null, "offline");
                return;
            }
            string target = server.TrimEnd('/') + uri.PathAndQuery;
            lock (s_Pending)
            {
                // One at a time, in the order sent, so the server sees the same order on every run.
                s_Last = m_Request = s_Last.ContinueWith(t => Request(target, postData, headers));
                s_Pending.Add(this);
            }
        }

        void Request(string target, byte[] postData, Dictionary<string, string> headers)
        {
            byte[] body = null;
            string error = null;
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (!request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        {
                            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                }
                using (HttpResponseMessage response = s_Client.Send(request))
                using (MemoryStream memory = new MemoryStream())
                {
                    response.Content.ReadAsStream().CopyTo(memory);
                    body = memory.ToArray();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            m_Bytes = body ?? new byte[0];
            m_Error = error;
        }

        void Finish(byte[] body, string error)
        {
            m_Bytes = body ?? new byte[0];
            m_Error = error;
            m_Done = true;
        }

        internal static void WaitForPending()
        {
            WWW[] pending;
            lock (s_Pending)
            {
                pending = s_Pending.ToArray();
                s_Pending.Clear();
            }
            // Replies are seen only from here on, never earlier in the frame that sent them.
            foreach (WWW www in pending)
            {
                www.m_Request.Wait();
                www.m_Done = true;
            }
        }

        static bool ImageSize(byte[] b, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                return width > 0 && height > 0;
            }
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length && b[i] == 0xFF)
                {
                    int marker = b[i + 1];
                    int length = b[i + 2] << 8 | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        height = b[i + 5] << 8 | b[i + 6];
                        width = b[i + 7] << 8 | b[i + 8];
                        return width > 0 && height > 0;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }
    }

    public class WWWForm
    {
        readonly List<string> m_Names = new List<string>();
        readonly List<byte[]> m_Values = new List<byte[]>();
        readonly List<string> m_FileNames = new List<string>();
        readonly List<string> m_Types = new List<string>();
        readonly string m_Boundary = Guid.NewGuid().ToString("N");
        bool m_ContainsFiles;

        public void AddField(string fieldName, string value)
        {
            Add(fieldName, Encoding.UTF8.GetBytes(value ?? string.Empty), null, "text/plain; charset=\"utf-8\"");
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, null, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_ContainsFiles = true;
            Add(fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream");
        }

        void Add(string name, byte[] value, string fileName, string type)
        {
            m_Names.Add(name);
            m_Values.Add(value);
            m_FileNames.Add(fileName);
            m_Types.Add(type);
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_ContainsFiles ? "multipart/form-data; boundary=" + m_Boundary : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream body = new MemoryStream();
                for (int i = 0; i < m_Names.Count; i++)
                {
                    if (m_ContainsFiles)
                    {
                        string disposition = "form-data; name=\"" + m_Names[i] + "\"" + (m_FileNames[i] != null ? "; filename=\"" + m_FileNames[i] + "\"" : string.Empty);
                        Write(body, "--" + m_Boundary + "\r\nContent-Disposition: " + disposition + "\r\nContent-Type: " + m_Types[i] + "\r\n\r\n");
                        body.Write(m_Values[i], 0, m_Values[i].Length);
                        Write(body, "\r\n");
                    }
                    else
                    {
                        Write(body, (i > 0 ? "&" : string.Empty) + WebUtility.UrlEncode(m_Names[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(m_Values[i])));
                    }
                }
                if (m_ContainsFiles)
                {
                    Write(body, "--" + m_Boundary + "--\r\n");
                }
                return body.ToArray();
            }
        }

        static void Write(MemoryStream stream, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            stream.Write(b, 0, b.Length);
        }
    }
}
