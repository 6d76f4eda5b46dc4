// Stand-in for Excel, the host, for this project's runs: the protected-view windows; the host opens no file in protected view.
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class ExcelProtectedViewWindows : ProtectedViewWindows
    {
        public int Count
        {
            get { return 0; }
        }
    }
}
