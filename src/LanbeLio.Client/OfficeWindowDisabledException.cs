/*
 * Readiness error whose message is the localized Office_Readiness_Dialog_Box template, with
 * windowName filled in as {0}.
 */
using LanbeLio.Client.Regional;

namespace LanbeLio.Client
{
    public class OfficeWindowDisabledException : OfficeReadinessException
    {
        public OfficeWindowDisabledException(string windowName)
            : base(string.Format(LocalString.Get("Office_Readiness_Dialog_Box"), windowName)) { }
    }
}
