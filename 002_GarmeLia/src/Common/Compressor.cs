// String compression for the wire (GarmeLia library; written from its callers):
// GZip over UTF-8, carried as Base64 text.

using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GarmeLia.Common
{
    public static class Compressor
    {
        /// <summary>
        /// Round-trips with DeCompress: the text becomes UTF-8 bytes, then gzip data, then Base64,
        /// so the result is plain ASCII text.
        /// </summary>
        public static string Compress(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);

            using (MemoryStream ms = new MemoryStream())
            {
                // The gzip stream is disposed before ToArray so that it writes its last block and
                // trailer; MemoryStream.ToArray still works after the stream is closed.
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress))
                {
                    gzip.Write(bytes, 0, bytes.Length);
                }

                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string DeCompress(string text)
        {
            // Input that is not Base64 throws FormatException here; valid Base64 that is not gzip
            // data throws later, when it is read.
            byte[] bytes = Convert.FromBase64String(text);

            using (GZipStream gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
            {
                using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
