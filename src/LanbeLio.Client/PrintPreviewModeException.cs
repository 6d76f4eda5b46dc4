/*
 * Readiness error whose message is the localized Office_Readiness_Print_Preview_Mode template,
 * with windowName filled in as {0}.
 */
using LanbeLio.Client.Regional;

namespace LanbeLio.Client
{
    public class PrintPreviewModeException : OfficeReadinessException
    {
        public PrintPreviewModeException(string windowName)
            : base(string.Format(LocalString.Get("Office_Readiness_Print_Preview_Mode"), windowName)) { }
    }
}
