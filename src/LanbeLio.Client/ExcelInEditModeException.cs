/*
 * Readiness error whose message is the localized Office_Readiness_Error_Edit_Mode template, with
 * windowName filled in as {0}.
 */
using LanbeLio.Client.Regional;

namespace LanbeLio.Client
{
    public class ExcelInEditModeException : OfficeReadinessException
    {
        public ExcelInEditModeException(string windowName)
            : base(string.Format(LocalString.Get("Office_Readiness_Error_Edit_Mode"), windowName)) { }
    }
}
