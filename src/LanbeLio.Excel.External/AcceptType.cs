/*
 * A two-value content format enum: XML is 0, Protobuff is 1.
 */
namespace LanbeLio.Excel.External
{
    public enum AcceptType
    {
        XML,
        Protobuff
    }
}
