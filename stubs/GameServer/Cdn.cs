// Stand-in for the game's CDN: serves the configuration document (one JSON object whose keys are
// the table keys, built from the files <key>.json of the config folder) and blank placeholder
// art, in the game's container, for the images and videos that the game downloads.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static class Cdn
    {
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".webp" };
        private static readonly string[] VideoExtensions = { ".mp4", ".mov", ".m4v" };

        /// <summary>
        /// A 1x1 transparent PNG.
        /// </summary>
        public static readonly byte[] BlankPng = MakeBlankPng();

        /// <summary>
        /// The smallest MP4 file: its file-type box and nothing to play.
        /// </summary>
        public static readonly byte[] BlankMp4 =
        {
            0, 0, 0, 24, (byte)'f', (byte)'t', (byte)'y', (byte)'p',
            (byte)'i', (byte)'s', (byte)'o', (byte)'m', 0, 0, 2, 0,
            (byte)'i', (byte)'s', (byte)'o', (byte)'m', (byte)'m', (byte)'p', (byte)'4', (byte)'2'
        };

        /// <summary>
        /// The mark at the start of the game's encrypted art, which the game checks before it
        /// decrypts a picture or film it downloaded. The placeholders are sent behind it but not
        /// encrypted, so the game's download path runs on and what it decrypts is no picture: blank
        /// art needs no content.
        /// </summary>
        public static readonly byte[] ContainerHeader = System.Text.Encoding.ASCII.GetBytes("SGENCRY");

        /// <summary>
        /// A placeholder as the CDN serves it: behind the container header.
        /// </summary>
        public static byte[] InContainer(byte[] placeholder)
        {
            return ContainerHeader.Concat(placeholder).ToArray();
        }

        public static bool IsImage(string path)
        {
            return ImageExtensions.Any(e => path.EndsWith(e, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsVideo(string path)
        {
            return VideoExtensions.Any(e => path.EndsWith(e, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The configuration document: every file &lt;key&gt;.json of the folder as the value of
        /// its key, in key order.
        /// </summary>
        public static string BuildConfigDocument(string configRoot)
        {
            if (string.IsNullOrEmpty(configRoot) || !Directory.Exists(configRoot))
                throw new DirectoryNotFoundException("config folder not found: " + configRoot);

            var document = new JsonObject();
            var files = Directory.GetFiles(configRoot, "*.json").OrderBy(f => f, StringComparer.Ordinal);
            foreach (var file in files)
            {
                var key = Path.GetFileNameWithoutExtension(file);
                var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
                document[key] = JsonNode.Parse(File.ReadAllText(file), documentOptions: options);
            }
            return document.ToJsonString(GameServerHost.JsonOptions);
        }

        private static byte[] MakeBlankPng()
        {
            using var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });

            // Width 1, height 1, 8 bits per channel, RGBA, no interlace.
            WriteChunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });

            // One scanline: filter byte 0, then one fully transparent pixel.
            using (var raw = new MemoryStream())
            {
                using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
                    zlib.Write(new byte[] { 0, 0, 0, 0, 0 });
                WriteChunk(png, "IDAT", raw.ToArray());
            }

            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            WriteBigEndian(stream, (uint)data.Length);
            stream.Write(typeBytes);
            stream.Write(data);
            var crcInput = typeBytes.Concat(data).ToArray();
            WriteBigEndian(stream, Crc32(crcInput));
        }

        private static void WriteBigEndian(Stream stream, uint value)
        {
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
