// Stand-in for Excel, the host, for this project's runs: the Application object the add-in gets.
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>
    /// Excel's Application over the host's main window: one workbook (Book1) with one selected sheet, no protected-view windows.
    /// </summary>
    public class ExcelApplication : Application
    {
        /// <summary>
        /// What Excel answers when it can't take the call, e.g. while a cell is being edited.
        /// </summary>
        private const int VBA_E_IGNORE = unchecked((int)0x800AC472);

        private readonly MainWindow _mainWindow;
        private readonly Window _activeWindow = new ExcelWindow(new ExcelSheets(1));
        private readonly ProtectedViewWindows _protectedViewWindows = new ExcelProtectedViewWindows();
        private bool _interactive = true;

        public ExcelApplication(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
        }

        public string Caption
        {
            get { return MainWindow.Caption; }
        }

        /// <summary>
        /// Whether the user's input reaches the main window; can't be set while a cell is being edited.
        /// </summary>
        public bool Interactive
        {
            get { return _interactive; }
            set
            {
                if (_mainWindow.IsEditingCell)
                {
                    throw new COMException("Exception from HRESULT: 0x800AC472", VBA_E_IGNORE);
                }
                _interactive = value;
                Action apply = () => _mainWindow.Enabled = value;
                if (_mainWindow.InvokeRequired)
                {
                    _mainWindow.Invoke(apply);
                }
                else
                {
                    apply();
                }
            }
        }

        public string Version
        {
            get { return "16.0"; }
        }

        public int Hwnd
        {
            get { return _mainWindow.Hwnd.ToInt32(); }
        }

        public Window ActiveWindow
        {
            get { return _activeWindow; }
        }

        public ProtectedViewWindows ProtectedViewWindows
        {
            get { return _protectedViewWindows; }
        }
    }
}
