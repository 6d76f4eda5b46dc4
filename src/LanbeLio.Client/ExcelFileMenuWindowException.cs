/*
 * Readiness error whose message is the localized Office_Readiness_Excel_File_Menu_Window template,
 * with windowName filled in as {0}.
 */
using LanbeLio.Client.Regional;

namespace LanbeLio.Client
{
    public class ExcelFileMenuWindowException : OfficeReadinessException
    {
        public ExcelFileMenuWindowException(string windowName)
            : base(string.Format(LocalString.Get("Office_Readiness_Excel_File_Menu_Window"), windowName)) { }
    }
}
