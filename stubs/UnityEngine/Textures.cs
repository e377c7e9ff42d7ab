// Stand-in for Unity's texture and image types (Texture, Texture2D, TextureFormat, Sprite,
// RenderTexture, ImageConversion): nothing is drawn; a texture keeps its size and the encoded image
// bytes it was loaded from.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }
    }

    public sealed class Texture2D : Texture
    {
        internal byte[] m_EncodedData;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// The format and mip chain are ignored here; only the size is kept, while Unity honours
        /// both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// Does nothing here; Unity uploads the texture's pixel changes to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        // Reads from the active render target; nothing is drawn, so the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            m_EncodedData = null;
        }
    }

    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        private Sprite()
        {
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public Bounds bounds
        {
            get
            {
                // 100 pixels per unit, as Sprite.Create makes sprites.
                var size = new Vector3(m_Rect.width / 100f, m_Rect.height / 100f, 0f);
                var center = new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null)
            {
                Debug.LogError("Invalid parameter: texture is null");
                return null;
            }
            return new Sprite
            {
                m_Texture = texture,
                m_Rect = rect,
                m_Pivot = pivot,
                name = texture.name
            };
        }
    }

    // No picture is rendered into it; it keeps its size.
    public sealed class RenderTexture : Texture
    {
        /// <summary>
        /// The depth is ignored here; only the size is kept.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
        }

        public static RenderTexture active { get; set; }

        /// <summary>
        /// Always true here; Unity returns whether the GPU texture could be created.
        /// </summary>
        public bool Create()
        {
            return true;
        }

        /// <summary>
        /// Does nothing here; Unity frees the texture's GPU memory.
        /// </summary>
        public void Release()
        {
        }
    }

    // LoadImage keeps the bytes and takes the size from the PNG or JPEG header; EncodeToPNG gives
    // the loaded bytes back, or a blank PNG of the texture's size.
    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (tex == null)
            {
                throw new ArgumentNullException(nameof(tex));
            }
            if (data == null || !TryReadSize(data, out int w, out int h))
            {
                return false;
            }
            tex.m_Width = w;
            tex.m_Height = h;
            tex.m_EncodedData = (byte[])data.Clone();
            return true;
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            if (tex.m_EncodedData != null && IsPng(tex.m_EncodedData))
            {
                return (byte[])tex.m_EncodedData.Clone();
            }
            return BlankPng(Math.Max(1, tex.width), Math.Max(1, tex.height));
        }

        internal static bool TryReadSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (IsPng(data) && data.Length >= 24)
            {
                width = ReadBigEndian(data, 16);
                height = ReadBigEndian(data, 20);
                return true;
            }
            if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    byte marker = data[i + 1];
                    int length = (data[i + 2] << 8) | data[i + 3];
                    bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (startOfFrame)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        private static bool IsPng(byte[] data)
        {
            return data.Length >= 8 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47;
        }

        private static int ReadBigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        // A transparent RGBA PNG of the given size.
        private static byte[] BlankPng(int width, int height)
        {
            var output = new MemoryStream();
            output.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var header = new byte[13];
            WriteBigEndian(header, 0, width);
            WriteBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(output, "IHDR", header);
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(output, "IDAT", raw.ToArray());
            WriteChunk(output, "IEND", new byte[0]);
            return output.ToArray();
        }

        private static void WriteBigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream output, string type, byte[] data)
        {
            var length = new byte[4];
            WriteBigEndian(length, 0, data.Length);
            output.Write(length, 0, 4);
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            output.Write(typeBytes, 0, 4);
            output.Write(data, 0, data.Length);
            uint crc = Crc32(typeBytes, 0xFFFFFFFFu);
            crc = Crc32(data, crc) ^ 0xFFFFFFFFu;
            var crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, (int)crc);
            output.Write(crcBytes, 0, 4);
        }

        private static uint Crc32(byte[] data, uint crc)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }
    }
}
