/*
 * Fixes request compression to GZip: the format maps to and from an HTTP content type that carries
 * the UTF-8 charset, whole byte arrays are gzipped in memory, and response streams are wrapped for
 * decompression as they are read.
 */
using System;
using System.Text;
using System.IO.Compression;
using WELRINIX.PerfLogger;
using System.IO;

namespace LanbeLio.Client.Net
{
    public class CompressionMgr
    {
        public static CompressionFormat GetFormat()
        {
            return CompressionFormat.GZip;
        }

        public static readonly Encoding ServerRequestEncoding = Encoding.UTF8;

        private static readonly string GzipContentType = "application/x-gzip; charset=" + ServerRequestEncoding.WebName;

        public static string CompressionFormatToContentType(CompressionFormat format)
        {
            return GzipContentType;
        }

        public static CompressionFormat ContentTypeToCompressionFormat(string contentType, ref bool isRecognizedFormat)
        {
            // Matching is by prefix after trimming, so parameters after the charset still match;
            // any other type sets the flag to false but still returns GZip, so callers must check
            // the flag.
            if (contentType.Trim().StartsWith(GzipContentType))
            {
                isRecognizedFormat = true;
                return CompressionFormat.GZip;
            }

            isRecognizedFormat = false;
            return CompressionFormat.GZip;
        }


        public static byte[] Compress(byte[] bytesToCompress)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                GZipStream gzs = new GZipStream(ms, CompressionMode.Compress);
                gzs.Write(bytesToCompress, 0, bytesToCompress.Length);
                // Closing the GZip stream writes its final block and trailer into the memory
                // stream, so it must come before ToArray.
                gzs.Close();
                return ms.ToArray();
            }
        }

        public static Stream Decompress(Stream streamToDecompress)
        {
            return new GZipStream(streamToDecompress, CompressionMode.Decompress);
        }
    }
}
