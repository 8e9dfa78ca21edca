// Stand-in for the Unity engine: Texture and Texture2D holding a real pixel buffer; PNG encoding is real,
// image decoding reads only the size from a PNG or JPEG header (not the real engine).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private int m_width;
        private int m_height;
        private Color[] m_pixels;
        private TextureFormat m_format;
        // The bytes of the last loaded image while its pixels are unchanged (they are not decoded).
        private byte[] m_loadedImage;

        private Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipmap flag is ignored, so no mip levels are made, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_format = format;
            Resize(width, height);
            name = string.Empty;
        }

        public override int width { get { return m_width; } set { throw new Exception("not implemented"); } }
        public override int height { get { return m_height; } set { throw new Exception("not implemented"); } }

        // New size; the pixels are undefined afterwards (here: cleared).
        public bool Resize(int width, int height)
        {
            m_width = Math.Max(0, width);
            m_height = Math.Max(0, height);
            m_pixels = new Color[m_width * m_height];
            m_loadedImage = null;
            return true;
        }

        // Coordinates outside the texture repeat, as with the default wrap mode.
        public Color GetPixel(int x, int y)
        {
            if (m_pixels.Length == 0) { return Color.clear; }
            x = ((x % m_width) + m_width) % m_width;
            y = ((y % m_height) + m_height) % m_height;
            return m_pixels[y * m_width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) { return; }
            m_pixels[y * m_width + x] = Stored(color);
            m_loadedImage = null;
        }

        // Row by row from the bottom left.
        public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != m_pixels.Length)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            for (int i = 0; i < colors.Length; i++) { m_pixels[i] = Stored(colors[i]); }
            m_loadedImage = null;
        }

        private Color Stored(Color c)
        {
            // Only RGB24 changes the color. Other formats keep the full float value, so a color
            // reads back exactly. Unity stores colors at the format's own precision and would
            // round them, for example to 8 bits per channel for RGBA32.
            if (m_format == TextureFormat.RGB24) { c.a = 1f; }
            return c;
        }

        /// <summary>
        /// Unity uploads pending pixel changes to the GPU here. This stub has only the CPU buffer,
        /// so the call does nothing, and GetPixels already sees every change without it.
        /// </summary>
        public void Apply()
        {
        }

        // There is no frame buffer; the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
        }

        // Takes the size from a PNG or JPEG header; false (texture unchanged) for other data.
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            if (data == null || !ReadImageSize(data, out w, out h)) { return false; }
            // Unity decodes the image into pixels. Here only the size and the raw bytes are kept,
            // so every pixel reads as clear after a load.
            Resize(w, h);
            m_loadedImage = (byte[])data.Clone();
            return true;
        }

        private static bool ReadImageSize(byte[] d, out int w, out int h)
        {
            w = 0;
            h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { return false; }
                    byte marker = d[i + 1];
                    int length = (d[i + 2] << 8) | d[i + 3];
                    bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (startOfFrame)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        // An RGBA PNG of the pixel buffer (or the loaded image while it is unchanged).
        public byte[] EncodeToPNG()
        {
            // Unlike Unity, which encodes the decoded pixels, this stub returns a loaded PNG byte
            // for byte. A loaded JPEG is not decoded, so it encodes as a fully clear image of its
            // size.
            if (m_loadedImage != null && m_loadedImage[0] == 0x89) { return (byte[])m_loadedImage.Clone(); }
            MemoryStream raw = new MemoryStream();
            for (int y = m_height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_width; x++)
                {
                    Color32 c = m_pixels[y * m_width + x];
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            byte[] scanlines = raw.ToArray();
            MemoryStream zlib = new MemoryStream();
            zlib.WriteByte(0x78);
            zlib.WriteByte(0x9C);
            using (DeflateStream deflate = new DeflateStream(zlib, CompressionMode.Compress, true))
            {
                deflate.Write(scanlines, 0, scanlines.Length);
            }
            WriteBigEndian(zlib, Adler32(scanlines));

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            MemoryStream header = new MemoryStream();
            WriteBigEndian(header, (uint)m_width);
            WriteBigEndian(header, (uint)m_height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            WriteChunk(png, "IDAT", zlib.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            WriteBigEndian(s, (uint)data.Length);
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(typeBytes, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            crc = Crc(crc, typeBytes);
            crc = Crc(crc, data);
            WriteBigEndian(s, crc ^ 0xFFFFFFFF);
        }

        private static uint Crc(uint crc, byte[] data)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) { crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            }
            return crc;
        }

        private static uint Adler32(byte[] data)
        {
            uint a = 1;
            uint b = 0;
            foreach (byte d in data)
            {
                a = (a + d) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }

        private static void WriteBigEndian(Stream s, uint v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }
    }
}
