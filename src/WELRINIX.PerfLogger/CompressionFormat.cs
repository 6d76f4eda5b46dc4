/*
 * Lists the compression formats, and GZip is its only member.
 */
namespace WELRINIX.PerfLogger
{
    public enum CompressionFormat
    {
        GZip
    }
}
