/*
 * Tests CompressionMgr: a gzip round trip of bytes, and the mapping between the gzip compression
 * format and its HTTP content type in both directions, including a content type that is not
 * recognized.
 */
using System.IO;
using System.Text;
using LanbeLio.Client.Net;
using WELRINIX.PerfLogger;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class CompressionTests
    {
        [Fact]
        public void GzipGivesTheBytesBack()
        {
            // A thousand repeated characters make sure compression actually shrinks the data, and
            // the non-ASCII "ö" checks that multi-byte UTF-8 comes back byte for byte.
            byte[] data = Encoding.UTF8.GetBytes(new string('a', 1000) + "<request user=\"jörg\"/>");

            byte[] compressed = CompressionMgr.Compress(data);
            var back = new MemoryStream();
            using (Stream s = CompressionMgr.Decompress(new MemoryStream(compressed)))
            {
                s.CopyTo(back);
            }

            // 0x1f 0x8b are the two magic bytes every gzip stream starts with (RFC 1952).
            Assert.Equal(new byte[] { 0x1f, 0x8b }, new[] { compressed[0], compressed[1] });
            Assert.True(compressed.Length < data.Length);
            Assert.Equal(data, back.ToArray());
        }

        [Fact]
        public void TheGzipContentTypeIsRecognized()
        {
            bool recognized = false;
            string contentType = CompressionMgr.CompressionFormatToContentType(CompressionFormat.GZip);

            // The leading space checks that parsing tolerates whitespace in front of the content
            // type.
            CompressionFormat format = CompressionMgr.ContentTypeToCompressionFormat(" " + contentType, ref recognized);

            Assert.Equal("application/x-gzip; charset=utf-8", contentType);
            Assert.True(recognized);
            Assert.Equal(CompressionFormat.GZip, format);
        }

        [Fact]
        public void AnotherContentTypeIsNotRecognized()
        {
            // It starts as true, so the assert shows the method actively sets it to false.
            bool recognized = true;

            CompressionMgr.ContentTypeToCompressionFormat("text/xml; charset=utf-8", ref recognized);

            Assert.False(recognized);
        }
    }
}
