// Stand-in for Excel, the host (Microsoft.Office.Interop.Excel.Workbook), for this project's runs and tests: the Office interop assemblies are not served.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbook
    {
        Application Application { get; }
    }
}
