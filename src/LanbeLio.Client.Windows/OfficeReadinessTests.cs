#region Using Directives

using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

using LanbeLio.Client.Native;

using Microsoft.Office.Interop.Excel;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

#endregion

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// This class contains test for Office applications which we test
    /// when verifying that they are ready for our add-in to use.  A variety of tests
    /// may be performed including testing their enabled/disabled state, or verifying that
    /// Excel is not running in Edit mode.
    /// </summary>
    public class OfficeReadinessTests
    {
        #region Static Fields

        /// <summary>
        /// Reset to true at the start of every TestExcelAutomationPossible run, and set to false
        /// only when an Excel instance is found in edit mode.
        /// </summary>
        public static bool ExcelAutomationPossible = true;

        /// <summary>
        /// Set to true when the File tab panel window is found under an Excel main window. Nothing
        /// in this class sets it back to false.
        /// </summary>
        public static bool Excel2010FileMenu = false;

        /// <summary>
        /// Set to true when the print preview window is found under an Excel main window. Nothing
        /// in this class sets it back to false.
        /// </summary>
        public static bool ExcelPrintPreview = false;

        // Constants
        private const int APP_VERSION = 14; // Office 2010

        /// <summary>
        /// Only the keys are looked up: a top-level window is checked only when its class name is a
        /// key of the set held in _activeWindowClasses.
        /// </summary>
        private static Dictionary<string, string> _officeWindowClasses = new Dictionary<string, string>
        {
            { "XLMAIN", "Excel" },
            { "OpusApp", "Word" },
            { "PPTFrameClass", "PowerPoint" },
            { "PP12FrameClass", "PowerPoint" }, // for PowerPoint 2007
            { "PP11FrameClass", "PowerPoint" }, // for PowerPoint 2003
            { "PP9FrameClass", "PowerPoint" }   // for PowerPoint 97
        };

        private static Dictionary<string, string> _excelWindowClasses = new Dictionary<string, string>
        {
            { "XLMAIN", "Excel" }
        };

        private static Dictionary<string, string> _wordWindowClasses = new Dictionary<string, string>
        {
            { "OpusApp", "Word" }
        };

        private static Dictionary<string, string> _powerPointWindowClasses = new Dictionary<string, string>
        {
            { "PPTFrameClass", "PowerPoint" },
            { "PP12FrameClass", "PowerPoint" }, // for PowerPoint 2007
            { "PP11FrameClass", "PowerPoint" }  // for PowerPoint 2003
        };

        /// <summary>
        /// Compared with Path.GetExtension output, which keeps the leading dot. The match is exact
        /// and case-sensitive.
        /// </summary>
        private static List<string> _excelFileExtensions = new List<string>()
        { 
          ".xlsx", 
          ".xlsm", 
          ".xls",
          ".xlsb"
        };

        /// <summary>
        /// Holds the class set chosen by the last Test*WindowsEnabled call. The enumeration
        /// callbacks read it, because lParam carries no context here (it is always 0).
        /// </summary>
        private static Dictionary<string, string> _activeWindowClasses = null;

        /// <summary>
        /// Caption of the last matching top-level window. The child-window callbacks put it in
        /// their exceptions, so it is set before EnumChildWindows runs.
        /// </summary>
        private static string _windowName = "";

        private static string _className = "";

        /// <summary>
        /// Callback for EnumWindows and EnumChildWindows. Returning true continues the enumeration
        /// and false stops it.
        /// </summary>
        public delegate Boolean WindowEnumProc(IntPtr hwnd, IntPtr lParam);

        #endregion

        #region PInvoke

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool EnumWindows(WindowEnumProc func, int lParam);

        // The hwnd parameter is the handle for the parent window. 
        // Its child windows handles to enumerate, 
        // the func parameter is a function to call with each child 
        // and the lParam parameter is a number to pass to that function. 
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumChildWindows(IntPtr hwnd, WindowEnumProc func, int lParam);

        /// <summary>
        /// Copies at most bufferLen - 1 characters plus a terminating null into buffer.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetClassName(IntPtr hwnd, StringBuilder buffer, int bufferLen);

        // Check to see if a window is enabled
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern Boolean IsWindowEnabled(IntPtr hWnd);

        /// <summary>
        /// The length excludes the terminating null. The GetWindowText helper adds one for it.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hwnd, StringBuilder buffer, int bufferLen);

        #endregion

        #region Static Methods

        /// <summary>
        /// Runs all the tests defined in this class to check the current state of
        /// various application and windows.
        /// </summary>
        public static void RunAllReadinessTests()
        {
            // WARNING - Don't ever run the test to verify the Excel add-in is enabled.
            // This is tempting to include, and I have tried to do so more than once,
            // but it will cause Excel to hang.  The problem is that the Excel add-in
            // needs to put references into Excel to make itself known - if this is done
            // before the com automation can carry that out, then the add-in registration
            // holds an exclusive lock on the assembly, and Excel can never figure out what
            // do with it and hangs at startup.
            TestOfficeWindowsEnabled();
            // Runs after the window checks. A disabled window, print preview, File panel or
            // in-cell edit is reported by an exception before any workbook is bound over COM.
            TestExcelAutomationPossible();
        }

        /// <summary>
        /// Checks to see if Automation for Excel is possible.
        /// </summary>
        public static void TestExcelAutomationPossible()
        {
            // Edit mode and protected view are reported by exceptions that pass both catch blocks
            // to the caller. Only InvalidCastException and NotImplementedException are absorbed
            // here.
            try
            {
                // Reset first so that an edit-mode result from an earlier run does not persist.
                ExcelAutomationPossible = true;
                IRunningObjectTable rot;
                Guid clsidFileMoniker = new Guid("00000303-0000-0000-c000-000000000046");

                // Zero is S_OK. Any other HRESULT skips the scan and leaves
                // ExcelAutomationPossible true.
                int retVal = Ole32.GetRunningObjectTable(out rot);

                if (retVal == 0)
                {
                    // Note: Because of the return value from EnumRunning
                    // this causes the list in the ROT for enumeration to start from the
                    // end and go to the head.
                    IEnumMoniker enumMoniker;
                    rot.EnumRunning(out enumMoniker);

                    IntPtr fetched = IntPtr.Zero;
                    // One entry is fetched per pass into the same array slot. Its reference is
                    // released in the finally before the next Next call.
                    IMoniker[] moniker = new IMoniker[1];

                    enumMoniker.Reset();

                    // Next returns 0 only when it fetched the one requested entry. Any other
                    // value, including the end of the table, ends the loop.
                    while (enumMoniker.Next(1, moniker, fetched) == 0)
                    {
                        try
                        {
                            IBindCtx bindCtx;
                            string displayName;
                            Guid classGUID;
                            moniker[0].GetClassID(out classGUID);

                            // Only monikers whose class ID equals clsidFileMoniker have their
                            // display name treated as a path with an extension to test.
                            if (classGUID == clsidFileMoniker)
                            {
                                // The bind context is needed only by GetDisplayName and is
                                // released straight after.
                                Ole32.CreateBindCtx(0, out bindCtx);
                                moniker[0].GetDisplayName(bindCtx, null, out displayName);
                                Marshal.ReleaseComObject(bindCtx);

                                // The returned 'displayName' does not appear to be
                                // in any particular order.
                                string fileExt = System.IO.Path.GetExtension(displayName);
                                if (_excelFileExtensions.Contains(fileExt))
                                {
                                    Workbook workbook = null;
                                    Application excel = null;
                                    try
                                    {
                                        // Binds to the object named by the path. An object that is
                                        // not a Workbook fails the cast with InvalidCastException,
                                        // which is logged below before the scan moves to the next
                                        // entry.
                                        workbook = (Workbook)Marshal.BindToMoniker(displayName);
                                        excel = workbook.Application;

                                        // Protected view is checked first. An instance in both
                                        // states is reported as protected view and leaves
                                        // ExcelAutomationPossible true.
                                        if (isExcelProtectedViewMode(excel))
                                        {
                                            throw new ExcelInProtectedViewModeException(excel.Caption);
                                        }
                                        if (IsExcelEditMode(excel))
                                        {
                                            ExcelAutomationPossible = false;
                                            // Throwing ends the scan at the first instance found
                                            // in edit mode. Later entries are not checked.
                                            throw new ExcelInEditModeException(excel.Caption);
                                        }
                                    }
                                    finally
                                    {
                                        // Both references are released even when a readiness
                                        // exception is thrown, before it leaves this method.
                                        if (workbook != null)
                                        {
                                            Marshal.ReleaseComObject(workbook);
                                            workbook = null;
                                        }
                                        if (excel != null)
                                        {
                                            Marshal.ReleaseComObject(excel);
                                            excel = null;
                                        }
                                    }
                                }
                            }
                        }
                        catch (NotImplementedException)
                        {
                            // Do not rethrow - can safely ignore if Excel is not running.
                        }
                        catch (InvalidCastException ice)
                        {
                            // This entry is not a workbook: go on with the next one.
                            FENDALIO.Logging.Logger.Default.Error(ice);
                        }
                        finally
                        {
                            // Runs for every fetched entry, including non-file monikers and
                            // entries that threw.
                            Marshal.ReleaseComObject(moniker[0]);
                        }
                    }
                }
            }
            catch (InvalidCastException ice)
            {
                // This will be throw if Excel is not running.
                // Do not rethrow - can safely ignore if Excel is not running.
                FENDALIO.Logging.Logger.Default.Error(ice);
            }
        }

        /// <summary>
        /// Probes for edit mode by switching Interactive off and back on. Excel refuses the change
        /// while a cell is being edited or a dialog is open. When Interactive is already false the
        /// probe is skipped, because the toggle would end by setting it to true.
        /// </summary>
        public static Boolean IsExcelEditMode(Application app)
        {
            Boolean bEditMode = false; //on navigation control, the entry we are in edit state. Or other control we had mouse down and possibly mouse dragging

            if (app.Interactive)
            {
                try
                {
                    // Off first, then on, so a successful probe leaves Interactive at true, the
                    // value it had on entry.
                    app.Interactive = false;
                    app.Interactive = true;
                }
                catch
                {
                    //Excel throws the exception if the user is interacting with excel in edit mode
                    //Excel can invoke a dialog to be displayed to the user, can cause exception to be thrown as well
                    bEditMode = true;
                }
            }
            return bEditMode;
        }

        /// <summary>
        /// Returns true only for major version APP_VERSION or later with at least one protected
        /// view window. On an older version ProtectedViewWindows is never read.
        /// </summary>
        public static Boolean isExcelProtectedViewMode(Application app)
        {
            Boolean bProtectedViewMode = false;

            if (Version(app) >= APP_VERSION && HasProtectedViewWindows(app))
            {
                bProtectedViewMode = true;
            }

            return bProtectedViewMode;
        }

        private static Boolean HasProtectedViewWindows(Application app)
        {
            return app.ProtectedViewWindows != null && app.ProtectedViewWindows.Count > 0;
        }

        /// <summary>
        /// Version is a string such as "16.0". The part before the first dot is parsed, giving 16.
        /// Int32.Parse throws FormatException if that part is not a number.
        /// </summary>
        public static int Version(Microsoft.Office.Interop.Excel.Application app)
        {
            return Int32.Parse(app.Version.Split('.')[0]);  
        }



        /// <summary>
        /// Automatiion method that determines if Office is in an 'enabled' state,
        /// meaning the User can interact with it either by mousing over one of
        /// its own UI components or one of our display items.  If the user is clicked
        /// away in another dialog, menus are collapsed, or whatnot, then Office will
        /// remain 'disabled' until the user clicks back in and re-enables it.
        /// Controls will appear in a dim state if Office is disabled.
        /// Actions taken against a 'disabled' Office will cause an exception
        /// since Excel and Word are COM objects, and COM objects are synchronous.
        /// </summary>
        public static void TestOfficeWindowsEnabled()
        {
            // The class set must be chosen before enumeration starts, because the callback reads
            // _activeWindowClasses. The other Test*WindowsEnabled methods differ only in the set
            // they choose.
            _activeWindowClasses = _officeWindowClasses;
            TestTopLevelWindows();
        }

        /// <summary>
        /// Automatiion method that determines if Office is in an 'enabled' state,
        /// meaning the User can interact with it either by mousing over one of
        /// its own UI components or one of our display items.  If the user is clicked
        /// away in another dialog, menus are collapsed, or whatnot, then Office will
        /// remain 'disabled' until the user clicks back in and re-enables it.
        /// Controls will appear in a dim state if Office is disabled.
        /// Actions taken against a 'disabled' Office will cause an exception
        /// since Excel and Word are COM objects, and COM objects are synchronous.
        /// </summary>
        public static void TestExcelWindowsEnabled()
        {
            _activeWindowClasses = _excelWindowClasses;
            TestTopLevelWindows();
        }

        /// <summary>
        /// Automatiion method that determines if Office is in an 'enabled' state,
        /// meaning the User can interact with it either by mousing over one of
        /// its own UI components or one of our display items.  If the user is clicked
        /// away in another dialog, menus are collapsed, or whatnot, then Office will
        /// remain 'disabled' until the user clicks back in and re-enables it.
        /// Controls will appear in a dim state if Office is disabled.
        /// Actions taken against a 'disabled' Office will cause an exception
        /// since Excel and Word are COM objects, and COM objects are synchronous.
        /// </summary>
        public static void TestWordWindowsEnabled()
        {
            _activeWindowClasses = _wordWindowClasses;
            TestTopLevelWindows();
        }

        /// <summary>
        /// Automatiion method that determines if Office is in an 'enabled' state,
        /// meaning the User can interact with it either by mousing over one of
        /// its own UI components or one of our display items.  If the user is clicked
        /// away in another dialog, menus are collapsed, or whatnot, then Office will
        /// remain 'disabled' until the user clicks back in and re-enables it.
        /// Controls will appear in a dim state if Office is disabled.
        /// Actions taken against a 'disabled' Office will cause an exception
        /// since Excel and Word are COM objects, and COM objects are synchronous.
        /// </summary>
        public static void TestPowerPointWindowsEnabled()
        {
            _activeWindowClasses = _powerPointWindowClasses;
            TestTopLevelWindows();
        }

        private static void TestTopLevelWindows()
        {
            // Cleared so that a caption from an earlier run is never reported.
            _windowName = "";
            _className = "";
            WindowEnumProc OfficeWindowEnumProc = new WindowEnumProc(OnEnumerateTopLevelWindow);
            // The return value is not used. A failed check comes back as an exception thrown from
            // inside a callback, not as a result.
            EnumWindows(OfficeWindowEnumProc, 0);
        }

        /// <summary>
        /// Procedure to handle each child window during enumeration
        /// </summary>
        public static bool OnEnumerateTopLevelWindow(IntPtr hwnd, IntPtr lParam)
        {
            // To find the name of the child window we need to check the class
            // name of the child window.  We then compare that to the list of
            // windows associated with Excel and Word.
            _className = GetClassName(hwnd);
            // The lookup is exact and case-sensitive on the class name.
            if (_activeWindowClasses.ContainsKey(_className))
            {
                // If IsEnabled is false, then the Office window is disabled (probably
                // user is doing something like fiddling around with the dialogs or
                // menu's or something.  Whatever.
                _windowName = GetWindowText(hwnd);
                // A disabled window ends the whole enumeration by throwing. Windows after it are
                // not checked.
                if (!IsWindowEnabled(hwnd))
                {
                    throw new OfficeWindowDisabledException(_windowName);
                }

                WindowEnumProc remoteProc;

                // Only Excel main windows are searched further. Word and PowerPoint windows are
                // judged on the enabled state alone.
                if (_className == "XLMAIN")
                {
                    remoteProc = new WindowEnumProc(OnEnumerateExcelMainChildWindows);
                    EnumChildWindows(hwnd, remoteProc, 0);
                } 
            }

            return true;  // return true to enumerate the rest of them, too!
        }

        /// <summary>
        /// EnumChildWindows also visits grandchildren, so this runs for every descendant of the
        /// main window, not only its direct children.
        /// </summary>
        public static bool OnEnumerateExcelMainChildWindows(IntPtr hwnd, IntPtr lParam)
        {
            WindowEnumProc remoteProc;

            string childClassName = GetClassName(hwnd);

            if (childClassName == "EXCELB") // If exists, we're in Print-Preview mode
            {
                // The flag is set before throwing so a caller that catches the exception can still
                // read which mode was found.
                ExcelPrintPreview = true;
                throw new PrintPreviewModeException(_windowName);
            }

            if (childClassName == "FullpageUIHost") // If exists, we're in the Excel 2010 File Tab panel
            {
                Excel2010FileMenu = true;
                throw new ExcelFileMenuWindowException(_windowName);
            }

            // Edit-mode windows are looked for only among the descendants of XLDESK.
            if ( childClassName == "XLDESK")
            {
                remoteProc = new WindowEnumProc(OnEnumerateExcelDesktopChildWindows);
                EnumChildWindows(hwnd, remoteProc, 0);
            }

            return true;
        }

        public static bool OnEnumerateExcelDesktopChildWindows(IntPtr hwnd, IntPtr lParam)
        {
            string childClassName = GetClassName(hwnd);

            if (childClassName == "EXCELG" || childClassName == "EXCELF") // If either exists, we're in edit-in-cell or edit-in-formula-bar modes respectively
            {
                throw new ExcelInEditModeException(_windowName);
            } 

            return true;
        }

        public static String GetWindowText(IntPtr hwnd)
        {
            // The +1 leaves room for the terminating null. For a 5-character caption the buffer is
            // 6 and 5 characters come back.
            int len = GetWindowTextLength(hwnd) + 1;
            StringBuilder sb = new StringBuilder(len);
            GetWindowText(hwnd, sb, len);
            return sb.ToString();
        }

        public static String GetClassName(IntPtr hwnd)
        {
            // A class name longer than 255 characters comes back truncated.
            StringBuilder sb = new StringBuilder(256);
            GetClassName(hwnd, sb, 256);
            return sb.ToString();
        }

        #endregion
    }
}
