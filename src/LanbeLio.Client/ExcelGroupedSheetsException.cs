/*
 * Readiness error whose message is the localized Office_Readiness_Error_Grouped_Sheets template,
 * with windowName filled in as {0}.
 */
using LanbeLio.Client.Regional;

namespace LanbeLio.Client
{
    public class ExcelGroupedSheetsException : OfficeReadinessException
    {
        public ExcelGroupedSheetsException(string windowName)
            : base(string.Format(LocalString.Get("Office_Readiness_Error_Grouped_Sheets"), windowName)) { }
    }
}
