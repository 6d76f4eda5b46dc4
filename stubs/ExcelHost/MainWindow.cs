// Stand-in for Excel, the host, for this project's runs: Excel's main window, with its windows in the Windows API stand-in's table.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using WinApiStub;

namespace ExcelHost
{
    /// <summary>
    /// Excel's main window (XLMAIN) with the active cell's editor. Clicking or typing in the editor starts editing the cell
    /// (the focus moves to EXCEL6); Enter or Escape ends it (the focus goes back to the workbook window, EXCEL7).
    /// Ctrl+C copies the cell, or the selected text while the cell is edited.
    /// </summary>
    public class MainWindow : Form
    {
        public const string Caption = "Microsoft Excel - Book1";

        private readonly TextBox _cellEditor = new TextBox { Dock = DockStyle.Top, TabStop = false };
        private readonly IntPtr _xlMain;
        private readonly IntPtr _workbookWindow;
        private readonly IntPtr _cellEditWindow;
        private volatile bool _isEditingCell;

        public MainWindow()
        {
            Text = Caption;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(0, 0, 800, 600);
            KeyPreview = true;
            Controls.Add(_cellEditor);

            int processId = Process.GetCurrentProcess().Id;
            Rectangle desk = RectangleToScreen(ClientRectangle);
            Rectangle editor = RectangleToScreen(_cellEditor.Bounds);
            _xlMain = WinApiHost.CreateWindow(IntPtr.Zero, "XLMAIN", Caption, Bounds, processId, handle: Handle);
            IntPtr xlDesk = WinApiHost.CreateWindow(_xlMain, "XLDESK", "", desk, processId);
            _workbookWindow = WinApiHost.CreateWindow(xlDesk, "EXCEL7", "Book1", desk, processId);
            _cellEditWindow = WinApiHost.CreateWindow(xlDesk, "EXCEL6", "", editor, processId);
            WinApiHost.CreateWindow(_xlMain, "EXCEL<", "", editor, processId);
            WinApiHost.SetFocus(_workbookWindow);
            WinApiHost.ConnectNativeWindows();

            _cellEditor.Enter += (sender, e) => EditCell(true);
            _cellEditor.KeyPress += (sender, e) => EditCell(true);
            _cellEditor.Leave += (sender, e) => EditCell(false);
            _cellEditor.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                {
                    EditCell(false);
                    e.SuppressKeyPress = true;
                }
            };
            KeyDown += (sender, e) =>
            {
                if (e.Control && e.KeyCode == Keys.C && !(_isEditingCell && _cellEditor.SelectionLength == 0))
                {
                    Clipboard.SetDataObject(_isEditingCell ? _cellEditor.SelectedText : _cellEditor.Text, true);
                    WinApiHost.ClipboardChanged();
                    e.SuppressKeyPress = true;
                }
            };
        }

        /// <summary>
        /// The handle of XLMAIN in the Windows API stand-in.
        /// </summary>
        public IntPtr Hwnd
        {
            get { return _xlMain; }
        }

        /// <summary>
        /// Whether a cell is being edited.
        /// </summary>
        public bool IsEditingCell
        {
            get { return _isEditingCell; }
        }

        private void EditCell(bool editing)
        {
            if (editing != _isEditingCell)
            {
                _isEditingCell = editing;
                WinApiHost.SetFocus(editing ? _cellEditWindow : _workbookWindow);
            }
        }
    }
}
