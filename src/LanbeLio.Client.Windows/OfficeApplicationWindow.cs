using System;
using System.Diagnostics;
using LanbeLio.Client.Native;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using LanbeLio.Client.Exceptions;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities;
using Enums = FENDALIO.Utilities.Enums;

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// Implements the <see cref="System.Windows.Forms.IWin32Window"/> interface to allow a dialog box to attach to an application window or control.
    /// </summary>
    public class OfficeApplicationWindow : IWin32Window
    {
        public delegate IntPtr GetWindowHandleDelegate();
        
        private static OfficeApplicationWindow _default = new OfficeApplicationWindow();
        
        private IntPtr _windowHandle;
        private IntPtr _requestedExcelMainWindow = IntPtr.Zero;
        private int _requestedExcelProcessId;
        private static readonly Dictionary<string, string> _excelMainWindowClasses = new Dictionary<string, string> { {"XLMAIN", "XLMAIN"} };

        /// <summary>
        /// For Word and PowerPoint, and for Excel 2013 or later, the handle is looked up again on
        /// every access. Otherwise the first non-zero handle found is kept.
        /// </summary>
        public static OfficeApplicationWindow Default
        {
            get
            {
                switch (RegistryOfficeSettings.Default.PluginType)
                {
                    case Enums.OfficeApplicationId.Excel:
                        if (IsOffice2013OrHigher)
                        {
                            _default.RefreshHandle();
                        }
                        break;
                    case Enums.OfficeApplicationId.PowerPoint:
                    case Enums.OfficeApplicationId.Word:
                        // PowerPoint and Word, now default is only one process.
                        // But if Excel is set as default, then at times even PowerPoint and Word uses temporary processes
                        // So to be safe, we will be refreshing the handle everytime
                        _default.RefreshHandle();    
                        break;
                    default:
                        break;
                }
                return _default;
            }
        }

        /// <summary>
        /// When set and returning a non-zero handle, it takes precedence over every other lookup in
        /// GetHandle.
        /// </summary>
        public static GetWindowHandleDelegate GetWindowHandleCallback { get; set; }

        private OfficeApplicationWindow()
        {
        }

        public static WndProcHook HookWindow(WndProc proc)
        {
            return new WndProcHook(Default, proc);
        }

        /// <summary>
        /// Gets the excel MainWindow Rectangle
        /// </summary>
        /// <returns></returns>
        public static Rectangle GetWindowRect()
        {
            // Three attempts: the current handle, then a fresh lookup that is not stored, then a
            // search of top-level windows owned by this process. If the last one fails, its
            // WindowNotFoundException reaches the caller.
            try
            {
                return User32.GetWindowRectangle(Default.Handle);
            }
            catch (WindowNotFoundException)
            {
                Logger.Default.Error("**Window Not Found Exception - WindowRect 1400 Error :  Getting a new Main Window Handle**");
                // If the current handle is not valid anymore then grab the new one and return the corresponding rect
                IntPtr handle = Default.GetHandle();
                try
                {
                    return User32.GetWindowRectangle(handle);
                }
                catch (WindowNotFoundException)
                {
                    // Worst case scenario: we can't find the window. Maybe the window is in a weird state... maybe Excel/our AddIn is hanging
                    // Go ahead and calculate the information 
                    return User32.GetWindowRectangle(Default.FindExcelMainWindowForProcess(Process.GetCurrentProcess().Id));
                }
            }
        }

        /// <summary>
        /// Gets the MainWindow handle containing this container.
        /// </summary>
        /// <value>The handle stored in hwnd.</value>
        public IntPtr Handle
        {
            get
            {
                // A zero handle is not cached, so the lookup runs again on the next access.
                if (_windowHandle == IntPtr.Zero)
                {
                    AssignHandle();
                }
                return _windowHandle;
            }
        }

        /// <summary>
        /// FindWindow returns the first top-level window of that class in any process, not
        /// necessarily this one.
        /// </summary>
        public IntPtr WordHandle
        {
            get { return User32.FindWindow("OpusApp", null); }
        }

        public IntPtr ExcelHandle
        {
            get { return User32.FindWindow("XLMAIN", null); }
        }

        public IntPtr PowerPointHandle
        {
            get
            {
                IntPtr handle = IntPtr.Zero;
                // Versions not listed yield zero.
                switch (RegistryOfficeSettings.Default.MsoVersion)
                {
                    case FENDALIO.SystemConfiguration.MsoVersion.Office2007:
                        handle = User32.FindWindow("PP12FrameClass", null);
                        break;
                    case FENDALIO.SystemConfiguration.MsoVersion.Office2010:
                    case FENDALIO.SystemConfiguration.MsoVersion.Office2013:
                    case FENDALIO.SystemConfiguration.MsoVersion.Office2016:
                        handle = User32.FindWindow("PPTFrameClass", null);
                        break;
                    default:
                        break;
                }
                return handle;
            }
        }

        private IntPtr GetHandle()
        {
            IntPtr windowHandle = IntPtr.Zero;
            
            if (OfficeApplicationWindow.GetWindowHandleCallback != null)
            {
                windowHandle = GetWindowHandleCallback();
            }
            if (windowHandle != IntPtr.Zero)
            {
                return windowHandle;
            }

            switch (RegistryOfficeSettings.Default.PluginType)
            {
                // Excel 2013 or later matches by class and this process's main window title, and a
                // null title matches any XLMAIN window. Earlier versions enumerate windows for
                // this process id.
                case Enums.OfficeApplicationId.Excel:

                    // With Office 2013, we need to find the explicit window handle of the Window
                    // This is because of the FRAME/MICROSOFT EXCEL that wraps the XLMAIN in Excel 2013
                    // and is losing track of the StartPage.
                    if (OfficeApplicationWindow.IsOffice2013OrHigher)
                    {
                        return User32.FindWindow("XLMAIN", getWindowTitle());
                    }

                    // We must find the correct Excel process for our Excel Automation
                    return this.FindExcelMainWindowForProcess(Process.GetCurrentProcess().Id);
                default:
                    return Process.GetCurrentProcess().MainWindowHandle;
            }
        }

        /// <summary>
        /// Finds the Excel main window that belongs to the given process.
        /// </summary>
        /// <returns>The excel's main window for the given process id.</returns>
        private IntPtr FindExcelMainWindowForProcess(int requestedExcelProcessId)
        {
            // The callback reports through these fields, so two enumerations must not overlap.
            // Zero is returned when no window matches.
            _requestedExcelProcessId = requestedExcelProcessId;
            _requestedExcelMainWindow = IntPtr.Zero;
            User32.EnumWindows(new User32.EnumThreadWindowsCallback(OnEnumerateTopLevelWindowsForExcelAutomation), IntPtr.Zero);
            return _requestedExcelMainWindow;
        }

        private bool OnEnumerateTopLevelWindowsForExcelAutomation(IntPtr hwnd, IntPtr lParam)
        {
            string className = User32.GetClassName(hwnd);
            // Class names are compared exactly with the default comparer. The dictionary serves
            // only as a set.
            if (_excelMainWindowClasses.ContainsKey(className))
            {
                int processId;
                if (User32.GetWindowThreadProcessId(hwnd, out processId) != 0 || processId != 0)
                {
                    if (processId == _requestedExcelProcessId)
                    {
                        _requestedExcelMainWindow = hwnd;
                        // Returning false stops EnumWindows at the first match.
                        return false;
                    }
                }
            }
            return true;
        }

        private void AssignHandle()
        {
            _windowHandle = GetHandle();
        }
        
        private void RefreshHandle()
        {
            AssignHandle();
        }

        /// <summary>
        /// Indispensable methods to let the method GetHandle() find the associated window with the Excel instance.
        /// </summary>
        /// <returns></returns>
        private string getWindowTitle()
        {
            string windowTitle = null;
            try
            {
                using (System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess())
                {
                    windowTitle = thisProc.MainWindowTitle;
                    // A title starting with "Opening" or an empty title becomes null, as does any
                    // failure, so FindWindow then matches by class alone.
                    if (windowTitle.StartsWith("Opening") || string.IsNullOrEmpty(windowTitle))
                    {
                        windowTitle = null;
                    }
                }
            }
            catch (Exception)
            {
                windowTitle = null;
            }
            return windowTitle;
        }

        public static bool IsOffice2013OrHigher
        { 
            get 
            {
                // Relies on MsoVersion values increasing with release order.
                return ((int) RegistryOfficeSettings.Default.MsoVersion >= (int) FENDALIO.SystemConfiguration.MsoVersion.Office2013);
            } 
        }
        
        public static bool IsOffice2010OrHigher 
        { 
            get
            { 
                return ((int) RegistryOfficeSettings.Default.MsoVersion >= (int) FENDALIO.SystemConfiguration.MsoVersion.Office2010);
            }
        }
    }
}
