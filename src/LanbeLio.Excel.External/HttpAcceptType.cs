/*
 * Exposes the fixed media-type string "text/protobuff" as a read-only property.
 */
namespace LanbeLio.Excel.External
{
    public static class HttpAcceptType
    {
        public static string ProtobuffString
        {
            get { return "text/protobuff"; }
        }
    }
}
