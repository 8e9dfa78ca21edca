// Stand-in for the Unity engine: WWW and WWWForm over real HTTP (HttpWebRequest on a background
// thread; POST when a form or data is given). A coroutine that yields a WWW resumes when it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        // Requests in flight; a frame waits (up to its delta time, in real time) for one to end, so
        // the loop runs at real speed while the network is busy.
        private static readonly object s_Signal = new object();
        private static int s_InFlight;

        private readonly object m_Lock = new object();
        private volatile bool m_IsDone;
        private byte[] m_Bytes;
        private string m_Error;
        private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        private float m_Progress;
        private HttpWebRequest m_Request;
        private bool m_Disposed;
        private Texture2D m_Texture;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            lock (s_Signal)
            {
                s_InFlight++;
            }
            Thread thread = new Thread(() => Fetch(url, postData, headers));
            thread.IsBackground = true;
            thread.Start();
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            // Unity reports download progress between 0 and 1 while a request runs. Here nothing
            // ever writes m_Progress, so this stays 0 until the fetch ends and then jumps to 1.
            get { return m_IsDone ? 1f : m_Progress; }
        }

        public float uploadProgress
        {
            // Unity reports how much of the post data has been sent. This stub gives 0 until the
            // whole request is done and 1 after that, with no steps between.
            get { return m_IsDone ? 1f : 0f; }
        }

        public string error
        {
            get { lock (m_Lock) { return m_Error; } }
        }

        public byte[] bytes
        {
            get
            {
                lock (m_Lock)
                {
                    return m_IsDone && m_Bytes != null ? m_Bytes : new byte[0];
                }
            }
        }

        public int bytesDownloaded
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { lock (m_Lock) { return new Dictionary<string, string>(m_ResponseHeaders); } }
        }

        /// <summary>
        /// Unity allocates a new Texture2D on each read of texture. This stub builds one on the
        /// first read and returns that same object afterwards, so a read made before the download
        /// ends keeps an empty 2x2 texture.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    byte[] b = bytes;
                    if (b.Length > 0)
                    {
                        m_Texture.LoadImage(b);
                    }
                }
                return m_Texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            byte[] b = bytes;
            if (tex != null && b.Length > 0)
            {
                tex.LoadImage(b);
            }
        }

        public void Dispose()
        {
            m_Disposed = true;
            HttpWebRequest request = m_Request;
            if (request != null && !m_IsDone)
            {
                request.Abort();
            }
        }

        private void Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            byte[] body = null;
            string error = null;
            Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
            try
            {
                WebRequest request = WebRequest.Create(address);
                HttpWebRequest http = request as HttpWebRequest;
                m_Request = http;
                if (http != null)
                {
                    http.AllowAutoRedirect = true;
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            {
                                http.ContentType = h.Value;
                            }
                            else if (string.Equals(h.Key, "User-Agent", StringComparison.OrdinalIgnoreCase))
                            {
                                http.UserAgent = h.Value;
                            }
                            else
                            {
                                http.Headers[h.Key] = h.Value;
                            }
                        }
                    }
                    if (postData != null)
                    {
                        http.Method = "POST";
                        if (string.IsNullOrEmpty(http.ContentType))
                        {
                            http.ContentType = "application/x-www-form-urlencoded";
                        }
                        http.ContentLength = postData.Length;
                        using (Stream s = http.GetRequestStream())
                        {
                            s.Write(postData, 0, postData.Length);
                        }
                    }
                }
                using (WebResponse response = request.GetResponse())
                {
                    body = ReadAll(response);
                    CollectHeaders(response, responseHeaders);
                }
            }
            catch (WebException e)
            {
                HttpWebResponse r = e.Response as HttpWebResponse;
                if (r != null)
                {
                    error = (int)r.StatusCode + " " + r.StatusDescription;
                    using (r)
                    {
                        body = ReadAll(r);
                        CollectHeaders(r, responseHeaders);
                    }
                }
                else
                {
                    error = e.Message;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            lock (m_Lock)
            {
                m_Bytes = body;
                m_Error = m_Disposed && error == null ? null : error;
                m_ResponseHeaders = responseHeaders;
            }
            lock (s_Signal)
            {
                m_IsDone = true;
                s_InFlight--;
                Monitor.PulseAll(s_Signal);
            }
        }

        /// <summary>
        /// Unity's WWW has no such member. It blocks the caller for at most the given seconds while
        /// any request is in flight, and wakes early when any Fetch ends and pulses s_Signal. With
        /// nothing in flight or with zero seconds it returns at once.
        /// </summary>
        internal static void WaitWhileBusy(float seconds)
        {
            lock (s_Signal)
            {
                if (s_InFlight > 0 && seconds > 0f)
                {
                    Monitor.Wait(s_Signal, TimeSpan.FromSeconds(seconds));
                }
            }
        }

        private static byte[] ReadAll(WebResponse response)
        {
            using (Stream s = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                if (s != null)
                {
                    s.CopyTo(ms);
                }
                return ms.ToArray();
            }
        }

        private static void CollectHeaders(WebResponse response, Dictionary<string, string> into)
        {
            HttpWebResponse http = response as HttpWebResponse;
            if (http != null)
            {
                into["STATUS"] = "HTTP/" + http.ProtocolVersion + " " + (int)http.StatusCode + " " + http.StatusDescription;
            }
            foreach (string key in response.Headers.AllKeys)
            {
                into[key.ToUpperInvariant()] = response.Headers[key];
            }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s ?? string.Empty).Replace("%20", "+");
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString((s ?? string.Empty).Replace("+", " "));
        }
    }

    public class WWWForm
    {
        private readonly List<string> m_FieldNames = new List<string>();
        private readonly List<byte[]> m_FieldData = new List<byte[]>();
        private readonly List<string> m_FileNames = new List<string>();
        private readonly List<string> m_MimeTypes = new List<string>();
        private readonly string m_Boundary = "----UnityStandIn" + Guid.NewGuid().ToString("N");
        private bool m_ContainsFiles;

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            m_FieldNames.Add(fieldName);
            m_FieldData.Add(e.GetBytes(value ?? string.Empty));
            m_FileNames.Add(null);
            m_MimeTypes.Add("text/plain; charset=\"" + e.WebName + "\"");
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, null, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            AddBinaryData(fieldName, contents, fileName, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_ContainsFiles = true;
            m_FieldNames.Add(fieldName);
            m_FieldData.Add(contents ?? new byte[0]);
            m_FileNames.Add(fileName ?? fieldName + ".dat");
            m_MimeTypes.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_ContainsFiles
                    ? "multipart/form-data; boundary=\"" + m_Boundary + "\""
                    : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                if (m_ContainsFiles)
                {
                    for (int i = 0; i < m_FieldNames.Count; i++)
                    {
                        StringBuilder head = new StringBuilder();
                        head.Append("--").Append(m_Boundary).Append("\r\n");
                        head.Append("Content-Disposition: form-data; name=\"").Append(m_FieldNames[i]).Append('"');
                        if (m_FileNames[i] != null)
                        {
                            head.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                        }
                        head.Append("\r\nContent-Type: ").Append(m_MimeTypes[i]).Append("\r\n\r\n");
                        Write(ms, Encoding.UTF8.GetBytes(head.ToString()));
                        Write(ms, m_FieldData[i]);
                        Write(ms, Encoding.UTF8.GetBytes("\r\n"));
                    }
                    Write(ms, Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n"));
                }
                else
                {
                    for (int i = 0; i < m_FieldNames.Count; i++)
                    {
                        if (i > 0)
                        {
                            ms.WriteByte((byte)'&');
                        }
                        string pair = WWW.EscapeURL(m_FieldNames[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_FieldData[i]));
                        Write(ms, Encoding.UTF8.GetBytes(pair));
                    }
                }
                return ms.ToArray();
            }
        }

        private static void Write(MemoryStream ms, byte[] b)
        {
            ms.Write(b, 0, b.Length);
        }
    }
}
