/*
 * Readiness error whose message is the localized Office_Readiness_Error_Protected_View template,
 * with windowName filled in as {0} by string.Format.
 */
using LanbeLio.Client.Regional;

namespace LanbeLio.Client
{
    public class ExcelInProtectedViewModeException : OfficeReadinessException
    {
        public ExcelInProtectedViewModeException(string windowName)
            : base(string.Format(LocalString.Get("Office_Readiness_Error_Protected_View"), windowName)) { }
    }
}
