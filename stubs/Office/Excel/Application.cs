// Stand-in for Excel, the host (Microsoft.Office.Interop.Excel.Application), for this project's runs and tests: the Office interop assemblies are not served.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The Excel application, with the members the add-in uses.
    /// </summary>
    public interface Application
    {
        string Caption { get; }

        /// <summary>
        /// Whether Excel takes keyboard and mouse input; setting it throws a COMException while a cell is being edited.
        /// </summary>
        bool Interactive { get; set; }

        string Version { get; }

        int Hwnd { get; }

        Window ActiveWindow { get; }

        ProtectedViewWindows ProtectedViewWindows { get; }
    }
}
