// Stand-in for Unity's UnityEngine.Networking upload and download handlers: UploadHandlerRaw
// (the request body), DownloadHandlerBuffer (data, text), DownloadHandlerFile (writes the body to a
// file) and DownloadHandlerTexture (decodes the body into a Texture2D).
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;

        public byte[] data
        {
            get { return m_Data; }
        }

        public void Dispose()
        {
        }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            m_Data = data == null ? null : (byte[])data.Clone();
        }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Body;

        public virtual byte[] data
        {
            get { return m_Body; }
        }

        public virtual string text
        {
            get { return m_Body == null ? string.Empty : Encoding.UTF8.GetString(m_Body); }
        }

        // Takes the received body (on the host thread); returns an error text when the body cannot
        // be processed.
        internal virtual string Receive(byte[] body)
        {
            m_Body = body;
            return null;
        }

        public virtual void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        private readonly string m_Path;
        private readonly bool m_Append;

        public DownloadHandlerFile(string path, bool append)
        {
            m_Path = path;
            m_Append = append;
        }

        public override byte[] data
        {
            get { return null; }
        }

        public override string text
        {
            get { return null; }
        }

        internal override string Receive(byte[] body)
        {
            try
            {
                string dir = Path.GetDirectoryName(m_Path);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                using (var stream = new FileStream(m_Path, m_Append ? FileMode.Append : FileMode.Create, FileAccess.Write))
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            catch (Exception e)
            {
                return "Failed to write file: " + e.Message;
            }
            return null;
        }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D m_Texture;

        internal override string Receive(byte[] body)
        {
            m_Body = body;
            var tex = new Texture2D(2, 2);
            if (!tex.LoadImage(body))
            {
                return "Failed to decode image";
            }
            m_Texture = tex;
            return null;
        }

        /// <summary>
        /// Unlike Unity, which throws while the request is still running, this does not check that
        /// the request has finished and returns null until then.
        /// </summary>
        public static Texture2D GetContent(UnityWebRequest www)
        {
            var handler = www.downloadHandler as DownloadHandlerTexture;
            if (handler == null)
            {
                throw new InvalidOperationException("Can't get texture from a request without a DownloadHandlerTexture");
            }
            return handler.m_Texture;
        }
    }
}
