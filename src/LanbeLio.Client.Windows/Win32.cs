/*
 * Finds Win32 child windows by class name and caption, where a trailing "*" in a class pattern,
 * and in some paths in a caption pattern, means prefix match. Lookups go through interchangeable
 * strategies: a direct FindWindowEx call, a descendant enumeration that stops at the first match,
 * or a per-parent cache that is rebuilt when a lookup misses or returns a destroyed handle.
 * BulkWindowLoader resolves a list of patterns in one enumeration pass and hands each match to a
 * callback. ExcelInteractionLock finds running Excel instances through workbooks in the Running
 * Object Table and makes them non-interactive until Dispose, which also puts back the foreground
 * window. Subclassed hooks on Excel's cell-edit and formula windows turn focus messages into
 * edit-mode events, and ExcelProcessScanner compares EXCEL process ids against a snapshot to spot,
 * and by default kill, instances started later.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using LanbeLio.Client.Native;
using LanbeLio.Client.Exceptions;
using Microsoft.Office.Interop.Excel;
using FENDALIO.Logging;
using _Application = Microsoft.Office.Interop.Excel.Application;
using Rectangle = System.Drawing.Rectangle;

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// One search pattern for BulkWindowLoader: a null ClassName or Caption places no constraint on
    /// that attribute, and a value ending in "*" matches by prefix.
    /// </summary>
    public class WindowInfo
    {
        public string ClassName { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Invoked with the matching handle, once per LoadWindows call at most, since Found is set
        /// right after it runs.
        /// </summary>
        public Action<IntPtr> OnFound { get; set; }
        public bool Found { get; set; }

        public WindowInfo(string className, string caption, Action<IntPtr> onFound)
        {
            ClassName = className;
            Caption = caption;
            OnFound = onFound;
        }
    }

    /// <summary>
    /// Resolves several WindowInfo patterns in a single EnumChildWindows pass over the parent's
    /// descendants, rather than one enumeration per pattern.
    /// </summary>
    public class BulkWindowLoader
    {
        private List<WindowInfo> _windowsToFind;
        /// <summary>
        /// Taken from the list when the loader is built; FindWindows stops the enumeration early
        /// once this many patterns have matched.
        /// </summary>
        private int _windowsToFindCount;
        private int _foundWindowsCount;
        private IntPtr _parentWindow;

        public BulkWindowLoader(IntPtr parentWindow, List<WindowInfo> windowsToFind)
        {
            _windowsToFind = windowsToFind;
            _parentWindow = parentWindow;
            _windowsToFindCount = windowsToFind.Count;
        }

        /// <summary>
        /// Clears every Found flag and the counter first, so the same loader can be run again after
        /// windows have been recreated.
        /// </summary>
        public void LoadWindows()
        {
            _foundWindowsCount = 0;
            _windowsToFind.ForEach(windowInfo => windowInfo.Found = false);
            User32.EnumChildWindows(_parentWindow, FindWindows, IntPtr.Zero);
        }

        /// <summary>
        /// Enumeration callback: it assigns the window to the first still-unfound pattern it
        /// satisfies, in list order, and returns false to stop the enumeration only when all
        /// patterns are resolved.
        /// </summary>
        private bool FindWindows(IntPtr hWnd, IntPtr lParam)
        {
            var currentClassName = User32.GetClassName(hWnd);
            // The caption is read lazily and at most once per window, only if some pattern needs
            // it.
            string currentCaption = null;
            foreach (var windowInfo in this._windowsToFind)
            {
                if (windowInfo.Found) continue;
                if (windowInfo.ClassName != null)
                {
                    // Example: "EXCEL*" reduces to the prefix "EXCEL" and accepts "EXCEL6" or
                    // "EXCEL7"; a bare "*" reduces to an empty prefix and accepts any class.
                    if (windowInfo.ClassName.EndsWith("*"))
                    {
                        if (!currentClassName.StartsWith(windowInfo.ClassName.Substring(0, windowInfo.ClassName.Length - 1)))
                            continue;
                    }
                    else if (windowInfo.ClassName != currentClassName)
                        continue;
                }
                if (windowInfo.Caption != null)
                {
                    if (currentCaption == null)
                        currentCaption = User32.GetWindowText(hWnd);
                    if (windowInfo.Caption.EndsWith("*"))
                    {
                        if (!currentCaption.StartsWith(windowInfo.Caption.Substring(0, windowInfo.Caption.Length - 1))) continue;
                    }
                    else if (windowInfo.Caption != currentCaption)
                        continue;
                }
                // The callback runs before Found is set, so an exception from it leaves the
                // pattern unfound and propagates out of the enumeration callback.
                windowInfo.OnFound(hWnd);
                windowInfo.Found = true;
                // Once the counter reaches the count taken at construction, returning false ends
                // the enumeration with no further windows visited.
                if (++_foundWindowsCount == _windowsToFindCount) return false;
                // Break keeps one window from satisfying more than one pattern in the same
                // callback; later patterns wait for other windows.
                break;
            }
            return true;
        }
    }

    /// <summary>
    /// Uses a single FindWindowEx call starting after no sibling, so it returns the first direct
    /// child of the parent that matches; no wildcard handling applies here.
    /// </summary>
    public class DefaultWindowRetrieverStrategy : IWindowRetrieverStrategy
    {
        public IntPtr GetWindow(string className, string caption, IntPtr parent, bool throwOnNotFound = false)
        {
            var window = User32.FindWindowEx(parent, IntPtr.Zero, className, caption);
            if (window == IntPtr.Zero && throwOnNotFound)
                throw new WindowNotFoundException(String.Format("No window found for class \"{0}\", caption \"{1}\"", className, caption));
            return window;
        }
    }

    /// <summary>
    /// Searches all descendants of the parent via WindowFinder and returns the first one the
    /// criteria accept, in enumeration order.
    /// </summary>
    public class EnumeratingWindowRetrieverStrategy : IWindowRetrieverStrategy
    {
        public IntPtr GetWindow(string className, string captionName, IntPtr parent, bool throwOnNotFound = false)
        {
            // A zero parent is replaced with the current process's main window handle, so the
            // search is scoped to this process's own window.
            if (parent == IntPtr.Zero)
            {
                parent = Process.GetCurrentProcess().MainWindowHandle;
            }

            WindowFinder windowFinder = new WindowFinder();
            Func<IntPtr, bool> findWindowCriteria = (hwnd) =>
                {
                    // A null or empty class name accepts any class; a trailing "*" matches by
                    // prefix, as in BulkWindowLoader.
                    if (!String.IsNullOrEmpty(className))
                    {
                        var currentClassName = User32.GetClassName(hwnd);
                        if (className.EndsWith("*"))
                        {
                            if (!currentClassName.StartsWith(className.Substring(0, className.Length - 1))) return false;
                        }
                        else if (currentClassName != className)
                        {
                            return false;
                        }
                    }
                    // Captions only match exactly here, with no wildcard; the read length is the
                    // expected caption's length plus 10 characters.
                    if (!String.IsNullOrEmpty(captionName) &&
                        User32.GetWindowText(hwnd, captionName.Length + 10) != captionName)
                    {
                        return false;
                    }
                    return true;
                };

            IntPtr window = windowFinder.FindFirstWindow(parent, findWindowCriteria);
            if (throwOnNotFound && window == IntPtr.Zero)
                throw new WindowNotFoundException(String.Format("No window found for class \"{0}\", caption \"{1}\"", className, captionName));
            return window;
        }
    }

    /// <summary>
    /// This class is not thread-safe and should be accessed from only one thread.  At time of writing, this was
    /// the main UI thread
    /// </summary>
    public class CachingEnumeratingWindowStrategy : IWindowRetrieverStrategy
    {
        /// <summary>
        /// One cached set of lookup tables per parent handle, built by PopulateWindows and replaced
        /// whenever that parent is re-enumerated.
        /// </summary>
        private Dictionary<IntPtr, StoredWindows> _allWindows = new Dictionary<IntPtr, StoredWindows>();
        /// <summary>
        /// Holds the tables being filled during PopulateWindows, because EnumCallback is a plain
        /// method callback and receives no state through lParam; this shared field is why only one
        /// thread may use the instance.
        /// </summary>
        private StoredWindows _windowsToPopulate;

        /// <summary>
        /// Looks up the cached tables and re-enumerates the parent at most once per call. Example:
        /// a handle cached before a window was recreated fails IsWindow, so the tables are rebuilt
        /// and the lookup retried, and that retry may throw when throwOnNotFound is set.
        /// </summary>
        public IntPtr GetWindow(string className, string captionName, IntPtr parent, bool throwOnNotFound = false)
        {
            if (parent == IntPtr.Zero) //default to shell window if none specified
            {
                parent = Process.GetCurrentProcess().MainWindowHandle;
            }

            // Records that the tables were built fresh in this call, so a miss against them is
            // final rather than triggering a second rebuild.
            var needToRepopulateMap = false;
            StoredWindows storedWindows; //retrieve all existing windows for this parent if they exist
            if (!_allWindows.TryGetValue(parent, out storedWindows))
            {
                storedWindows = PopulateWindows(parent);
                needToRepopulateMap = true;
            }
            // The first lookup never throws, so a miss can still lead to a rebuild before the
            // caller's throwOnNotFound is honoured.
            var windowResult = GetWindow(className, captionName, storedWindows, false);
            //if window doesn't exist or is disposed, we should blow away the cached list and retry
            if (windowResult == IntPtr.Zero || !User32.IsWindow(windowResult))
            {
                // The retried result is returned as is, without a second IsWindow check.
                if (!needToRepopulateMap) //if we already populated the map in this call, don't do it again
                {
                    //windows probably got recreated after a save; so update the cache and retry.
                    storedWindows = PopulateWindows(parent);
                    return GetWindow(className, captionName, storedWindows, throwOnNotFound);
                }
                else
                {
                    if (throwOnNotFound)
                        throw new WindowNotFoundException(String.Format("No window found for class \"{0}\", caption \"{1}\"", className, captionName));
                    return windowResult;
                }
            }
            else
            {
                return windowResult;
            }
        }

        /// <summary>
        /// Picks among windows of one class by vertical position using the comparer; unlike
        /// GetWindow it reuses an existing cache without checking that the handles are still valid.
        /// </summary>
        public IntPtr GetSpecifiedWindow(string className, IntPtr parent, Func<int, int, int> comparer)
        {
            if (parent == IntPtr.Zero) //default to shell window if none specified
            {
                parent = Process.GetCurrentProcess().MainWindowHandle;
            }

            StoredWindows storedWindows; //retrieve all existing windows for this parent if they exist
            if (!_allWindows.TryGetValue(parent, out storedWindows))
            {
                storedWindows = PopulateWindows(parent);
            }
            return GetWindow(className, storedWindows, comparer);
        }

        /// <summary>
        /// Collects every handle whose exact class matches, with no wildcard, one per distinct
        /// caption, since WindowsByClassAndCaption keeps the first window for each class and
        /// caption pair.
        /// </summary>
        private IntPtr GetWindow(string className, StoredWindows storedWindows, Func<int, int, int> comparer)
        {
            IntPtr result = IntPtr.Zero;
            try
            {
                List<IntPtr> windows =
                    storedWindows.WindowsByClassAndCaption.Where(window => window.Key.Item1.Equals(className))
                        .Select(window => window.Value)
                        .ToList();

                if (windows.Any())
                {
                    // A single candidate is returned without reading any rectangles.
                    if (windows.Count == 1)
                    {
                        result = windows.First();
                    }
                    else
                    {
                        //not terribly elegant, but we make a copy of the Dictiionary of windows, mapping
                        //each window handle to it's bounding rectangle.
                        List<Tuple<IntPtr, Rectangle>> windowsToRectangles = windows.Select(
                            (window) => new Tuple<IntPtr, Rectangle>(window, User32.GetWindowRectangle(window))).ToList();

                        //this allows us to compare based on a specified comparison function; so pick the
                        //topmost window as source of truth, and then see if any other window is higher than that
                        //window. If so, update the source of truth to that window
                        var currentWindow = windowsToRectangles.First();
                        // The candidate replaces the current choice only when
                        // comparer(candidate.Y, current.Y) is positive. Example: with (a, b) => b
                        // - a, a candidate at Y 100 against a current at Y 300 gives 200, so the
                        // window nearer the top wins; ties keep the earlier window.
                        foreach (var windowToRectangle in windowsToRectangles)
                        {
                           
                            int comparisonResult = comparer(windowToRectangle.Item2.Y, currentWindow.Item2.Y);
                            if (!windowToRectangle.Equals(currentWindow) && comparisonResult > 0 )//this is the best we can do
                            {
                                currentWindow = windowToRectangle;
                            }
                        }
                        result = currentWindow.Item1;
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                return IntPtr.Zero;
            }
            return result;
        }

        /// <summary>
        /// Chooses the index by which arguments are given: an empty caption uses the class table,
        /// an empty class uses the caption table, and both together use the pair table; each
        /// returns the first window enumerated for that key.
        /// </summary>
        private IntPtr GetWindow(string className, string captionName, StoredWindows storedWindows, bool throwOnNotFound)
        {
            try
            {
                if (String.IsNullOrEmpty(captionName))
                    return storedWindows.WindowsByClass[className];
                if (String.IsNullOrEmpty(className))
                    return storedWindows.WindowsByCaption[captionName];
                return storedWindows.WindowsByClassAndCaption[new Tuple<string, string>(className, captionName)];
            }
            catch (KeyNotFoundException)
            {
                if (throwOnNotFound)
                    throw new WindowNotFoundException(String.Format("No window found for class \"{0}\", caption \"{1}\"", className, captionName));
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// The new tables are registered in _allWindows before enumeration starts, so callers see
        /// the fresh, possibly empty, set even when no children are found.
        /// </summary>
        private StoredWindows PopulateWindows(IntPtr parent)
        {
            _allWindows.Remove(parent); //remove any existing entry
            _windowsToPopulate = new StoredWindows();  //update existing windows cache
            _allWindows[parent] = _windowsToPopulate;
            // EnumChildWindows visits all descendants synchronously and calls EnumCallback for
            // each before returning, so _windowsToPopulate is complete afterwards.
            User32.EnumChildWindows(parent, EnumCallback, IntPtr.Zero);
            return _windowsToPopulate;
        }

        /// <summary>
        /// Indexes each descendant under its caption, its class and the pair of both; windows with
        /// no text are indexed under an empty caption. Returning true lets the enumeration visit
        /// every window.
        /// </summary>
        private bool EnumCallback(IntPtr hWnd, IntPtr lParam)
        {
            var caption = User32.GetWindowText(hWnd);
            var className = User32.GetClassName(hWnd);

            if (!_windowsToPopulate.WindowsByCaption.ContainsKey(caption)) //only add first occurrence.  
                _windowsToPopulate.WindowsByCaption[caption] = hWnd;
            if (!_windowsToPopulate.WindowsByClass.ContainsKey(className)) //only add first occurrence.  
                _windowsToPopulate.WindowsByClass[className] = hWnd;
            var windowKey = new Tuple<string, string>(className, caption);
            if (!_windowsToPopulate.WindowsByClassAndCaption.ContainsKey(windowKey))
                _windowsToPopulate.WindowsByClassAndCaption[windowKey] = hWnd;
            return true;
        }

        /// <summary>
        /// Three lookup tables over the same enumeration; each keeps the first handle seen for a
        /// key, so later windows sharing a caption or class are reachable only through the pair
        /// table or not at all.
        /// </summary>
        private class StoredWindows
        {
            public Dictionary<string, IntPtr> WindowsByCaption { get; set; }
            public Dictionary<string, IntPtr> WindowsByClass { get; set; }
            public Dictionary<Tuple<string, string>, IntPtr> WindowsByClassAndCaption { get; set; }

            public StoredWindows()
            {
                WindowsByCaption = new Dictionary<string, IntPtr>();
                WindowsByClass = new Dictionary<string, IntPtr>();
                WindowsByClassAndCaption = new Dictionary<Tuple<string, string>, IntPtr>();
            }
        }
    }

    /// <summary>
    /// use with "using(ExcelInteractionLock) to ensure mutex locking of excel sessions
    /// </summary>
    public class ExcelInteractionLock : IDisposable
    {
        /// <summary>
        /// When false, the constructor and Dispose do nothing.
        /// </summary>
        private bool _performLocking;
        /// <summary>
        /// Window that was in the foreground when the lock was taken; Dispose brings it back after
        /// Excel becomes interactive again.
        /// </summary>
        private IntPtr _expectedForegroundWindow = IntPtr.Zero;

        /// <summary>
        /// Excel Application objects keyed by main window handle; entries are owned here and
        /// released in Dispose.
        /// </summary>
        private Dictionary<int, Application> _activeApplicationCache = new Dictionary<int, Application>();

        /// <summary>
        /// Captures the foreground window, collects interactive Excel instances, then switches them
        /// to non-interactive. If locking fails, Dispose turns back on the instances already
        /// collected and releases them before the exception is rethrown.
        /// </summary>
        public ExcelInteractionLock(bool performLocking)
        {
            _performLocking = performLocking;
            if (_performLocking)
            {
                _expectedForegroundWindow = User32.GetForegroundWindow();
                BuildActiveExcelApplicationCache();
                try
                {
                    LockActiveApplications();
                }
                catch
                {
                    //the applications locked so far are given back
                    Dispose();
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Walks the Running Object Table and, for each file moniker whose display name has an
        /// Excel workbook extension, binds to the workbook to reach its Excel Application.
        /// </summary>
        private void BuildActiveExcelApplicationCache()
        {
            IRunningObjectTable runningObjectTable;
            if (Ole32.GetRunningObjectTable(out runningObjectTable) == 0)
            {
                Guid clsid = new Guid("00000303-0000-0000-c000-000000000046"); // file moniker
                IEnumMoniker enumerator;
                IntPtr countFetched = IntPtr.Zero;
                IMoniker[] moniker = new IMoniker[1];

                runningObjectTable.EnumRunning(out enumerator);
                enumerator.Reset();

                // Each moniker is fetched one at a time into the single-element array and released
                // in the finally block after it is examined.
                while (enumerator.Next(1, moniker, countFetched) == 0)
                {
                    try
                    {
                        IBindCtx ctx;
                        string displayName;
                        Guid classId;

                        moniker[0].GetClassID(out classId);
                        if (classId == clsid)
                        {
                            Ole32.CreateBindCtx(0, out ctx);
                            moniker[0].GetDisplayName(ctx, null, out displayName);
                            Marshal.ReleaseComObject(ctx);

                            // The display name of a file moniker is the file path, so its
                            // extension decides whether the entry is treated as a workbook.
                            var extension = Path.GetExtension(displayName);
                            if (_excelFileExtensions.Contains(extension))
                            {
                                Workbook workbook = null;
                                _Application excelApplication = null;
                                try
                                {
                                    workbook = (Workbook)Marshal.BindToMoniker(displayName);
                                    excelApplication = workbook.Application;

                                    // Only instances that currently accept user input are cached,
                                    // so Dispose re-enables only what this lock disabled.
                                    if (excelApplication.Interactive)
                                    {
                                        // Several open workbooks in one Excel instance share its
                                        // Hwnd, so the instance is cached once and duplicates are
                                        // released below.
                                        if (!_activeApplicationCache.ContainsKey(excelApplication.Hwnd))
                                        {
                                            _activeApplicationCache.Add(excelApplication.Hwnd, excelApplication);
                                            // Clearing the local variable hands ownership to the
                                            // cache, which keeps the finally block from releasing
                                            // the cached object.
                                            excelApplication = null;
                                        }                                        
                                    }
                                }
                                
                                finally
                                {
                                    if (workbook != null)
                                    {
                                        Marshal.ReleaseComObject(workbook);
                                        workbook = null;
                                    }
                                    if (excelApplication != null)
                                    {
                                        Marshal.ReleaseComObject(excelApplication);
                                    }
                                }


                            }
                        }
                    }
                    catch (NotImplementedException ex)
                    {
                        //silent fail
                    }
                    finally
                    {
                        // Every fetched moniker is released here whether or not it was an Excel
                        // file or the work above threw.
                        Marshal.ReleaseComObject(moniker[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Sets each cached instance non-interactive, stopping at the first instance that cannot be
        /// locked; the constructor then restores all cached instances through Dispose.
        /// </summary>
        private void LockActiveApplications()
        {
            foreach (Application application in _activeApplicationCache.Values)
            {
                try
                {
                    // An instance with no active window has no selected sheets to check, so it is
                    // only made non-interactive.
                    if (application.ActiveWindow == null)
                    {
                        application.Interactive = false;
                        continue; //nothing more to do for this one
                    }
                    // More than one selected sheet causes ExcelGroupedSheetsException, which is
                    // rethrown unchanged by the catch below.
                    if (application.ActiveWindow.SelectedSheets.Count > 1) //grouped sheets
                        throw new ExcelGroupedSheetsException(application.Caption);
                    
                    application.Interactive = false;
                }
                catch (ExcelGroupedSheetsException)
                {
                    throw;
                }
                catch
                {
                    // Any other failure while reading the window or setting Interactive is
                    // reported as ExcelInEditModeException, carrying the instance's caption.
                    throw new ExcelInEditModeException(application.Caption);
                }
            }
        }

        /// <summary>
        /// Turns each cached instance back to interactive, logging rather than throwing on failure,
        /// releases it, and empties the cache so a repeated Dispose has no instances left to touch.
        /// </summary>
        public void Dispose()
        {
            if (_performLocking)
            {
                try
                {
                    foreach (Application application in _activeApplicationCache.Values)
                    {
                        try
                        {
                            application.Interactive = true;
                        }
                        catch (Exception ex)
                        {
                            Logger.Default.Error(ex);
                        }
                        // The COM object is released even when restoring Interactive failed.
                        Marshal.ReleaseComObject(application);
                    }
                    _activeApplicationCache.Clear();
                }
                catch (Exception ex)
                {
                    Logger.Default.Error(ex);
                }
                finally
                {
                    // Runs in finally, so the foreground window is restored even if releasing the
                    // Excel objects threw.
                    if (_expectedForegroundWindow != IntPtr.Zero)
                    {
                        Thread.Sleep(500);
                        // A zero insert-after handle is HWND_TOP, and the NOMOVE and NOSIZE flags
                        // keep position and size, so the saved window only moves to the top of the
                        // Z order before it is made the foreground window.
                        User32.SetWindowPos(_expectedForegroundWindow, IntPtr.Zero, 0, 0, 0, 0, Native.Constants.SetWindowPosFlags.SWP_NOMOVE | Native.Constants.SetWindowPosFlags.SWP_NOSIZE);
                        User32.SetForegroundWindow(_expectedForegroundWindow);
                    }
                }

            }

        }

        /// <summary>
        /// Extensions compared against Path.GetExtension of each running file moniker.
        /// </summary>
        private static List<string> _excelFileExtensions = new List<string> { ".xlsx", ".xlsm", ".xls", ".xlsb" };
    }

    /// <summary>
    /// Subclasses one Excel child window found by the derived FindWindowHandle and reports its
    /// focus changes as edit-mode transitions through GotFocus and LostFocus.
    /// </summary>
    public abstract class ExcelEditModeSubclassedWindow : SubclassedWindow
    {
        /// <summary>
        /// Set only by OnEditModeChange, so it changes only on a real transition.
        /// </summary>
        public bool IsExcelInEditMode { get; private set; }
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        private readonly IntPtr _xlApplicationHwnd;

        protected IntPtr ExcelApplicationHwnd
        {
            get { return _xlApplicationHwnd; }
        }

        protected abstract IntPtr FindWindowHandle();

        /// <summary>
        /// The handle is stored before InitObservation runs, because InitObservation calls the
        /// derived FindWindowHandle before any derived constructor body, and the overrides read
        /// ExcelApplicationHwnd.
        /// </summary>
        protected ExcelEditModeSubclassedWindow(IntPtr xlApplicationHwnd)
        {
            _xlApplicationHwnd = xlApplicationHwnd;
            InitObservation();
        }

        /// <summary>
        /// Throws ApplicationException when the derived lookup returns zero, so a hook object never
        /// exists without a handle assigned.
        /// </summary>
        protected internal void InitObservation()
        {
            IntPtr hwnd = FindWindowHandle();
            if (hwnd == IntPtr.Zero)
            {
                throw new ApplicationException("Could not find Excel subclassed window.");
            }
            AssignHandle(hwnd);
        }
        
        /// <summary>
        /// Edge-triggered: a focus message matching the current state raises nothing. Example: two
        /// focus gains in a row raise GotFocus once.
        /// </summary>
        protected void OnEditModeChange(bool enabled)
        {
            if (!IsExcelInEditMode && enabled)
            {
                IsExcelInEditMode = true;
                RaiseEvent(GotFocus);
            }
            else if (IsExcelInEditMode && !enabled)
            {
                IsExcelInEditMode = false;
                RaiseEvent(LostFocus);
            }
        }
        
        /// <summary>
        /// Invokes each subscriber separately and discards its exception, so one failing handler
        /// does not stop the rest.
        /// </summary>
        protected void RaiseEvent(Delegate eventHandler)
        {
            if (eventHandler == null) return;
            var eventValues = eventHandler.GetInvocationList();
            foreach (var e in eventValues)
            {
                try
                {
                    e.DynamicInvoke(this, EventArgs.Empty);

                }
                catch
                {
                    //silent fail
                }
            }
        }
        
        /// <summary>
        /// Exceptions from the state change are logged, so every message is still passed on to
        /// base.WinProc and none is consumed here.
        /// </summary>
        protected override int WinProc(IntPtr hWnd, IntPtr msg, IntPtr wParam, IntPtr lParam, IntPtr uIdSubclass, IntPtr dwRefData)
        {
            try
            {
                if (msg == (IntPtr)0x07) //SET FOCUS
                {
                    OnEditModeChange(true);
                }
                else if (msg == (IntPtr)0x08) //KILL FOCUS
                {
                    OnEditModeChange(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
                //silent fail
            }

            return base.WinProc(hWnd, msg, wParam, lParam, uIdSubclass, dwRefData);
        }
    }

    /// <summary>
    /// Hooks the window of class EXCEL6 under the XLDESK child of the Excel main window.
    /// </summary>
    public sealed class ExcelCellEditControlWindowHook : ExcelEditModeSubclassedWindow
    {
        public ExcelCellEditControlWindowHook(IntPtr xlApplicationHwnd)
            : base(xlApplicationHwnd)
        {
        }

        protected override IntPtr FindWindowHandle()
        {

            // A missing XLDESK leaves the result zero, which makes InitObservation throw.
            var xlDeskWindow = User32.FindWindowEx(ExcelApplicationHwnd, IntPtr.Zero, "XLDESK", string.Empty);
            var cellEditWindow = IntPtr.Zero;
            if (xlDeskWindow != IntPtr.Zero)
            {
                cellEditWindow = User32.FindWindowEx(xlDeskWindow, IntPtr.Zero, "EXCEL6", string.Empty);
            }
            return cellEditWindow;
        }
    }

    /// <summary>
    /// Hooks the direct child of the Excel main window whose class is "EXCEL&lt;".
    /// </summary>
    public sealed class ExcelFormulaEditBoxWindowHook : ExcelEditModeSubclassedWindow
    {
        public ExcelFormulaEditBoxWindowHook(IntPtr xlApplicationHwnd)
            : base(xlApplicationHwnd)
        {
        }

        protected override IntPtr FindWindowHandle()
        {
            return User32.FindWindowEx(ExcelApplicationHwnd, IntPtr.Zero, "EXCEL<", string.Empty);
        }
    }

    /// <summary>
    /// Snapshots the ids of running processes named EXCEL when constructed, so later queries can
    /// tell which Excel processes started afterwards.
    /// </summary>
    public class ExcelProcessScanner
    {
        private const string PROCESS_NAME = "EXCEL";
        private readonly List<int> _procList;

        public ExcelProcessScanner()
        {
            // Process.ProcessName has no ".exe" suffix, and the comparison with PROCESS_NAME is
            // exact.
            _procList = (from proc in Process.GetProcesses()
                         where proc.ProcessName == PROCESS_NAME
                         select proc.Id).ToList();
        }

        /// <summary>
        /// Used by Restore when no action is given, so by default every EXCEL process not in the
        /// snapshot is killed.
        /// </summary>
        private static readonly Action<Process> _defaultAction = (proc) => proc.Kill();

        /// <summary>
        /// Applies the action to each EXCEL process whose id is not in the snapshot and returns
        /// whether there was any such process, whatever the action did.
        /// </summary>
        public bool Restore(Action<Process> action = null)
        {
            var processQuery = from proc in Process.GetProcesses()
                               where proc.ProcessName == PROCESS_NAME
                               && !_procList.Contains(proc.Id)
                               select proc;
            var processes = processQuery.ToList();

            processes.ForEach(action ?? _defaultAction);
            return processes.Any();
        }
        /// <summary>
        /// Count of EXCEL processes in the construction-time snapshot, not the current count.
        /// </summary>
        public int ProcCount
        {
            get { return _procList.Count; }
        }

        /// <summary>
        /// Counts the EXCEL processes running now, independent of any snapshot.
        /// </summary>
        public static int ProcCountCalculated
        {
            get
            {
                var processQuery = from proc in Process.GetProcesses()
                                   where proc.ProcessName == PROCESS_NAME
                                   select proc;
                return processQuery.Count();
            }
        }

        /// <summary>
        /// Same query as Restore, but reports whether new EXCEL processes exist without acting on
        /// them.
        /// </summary>
        public bool IsNewProcessesCreated
        {
            get
            {
                var processQuery = from proc in Process.GetProcesses()
                                   where proc.ProcessName == PROCESS_NAME
                                    && !_procList.Contains(proc.Id)
                                   select proc.Id;
                var processIds = processQuery.ToList();

                return processIds.Count > 0;
            }
        }
    }

    /// <summary>
    /// Runs EnumChildWindows with a caller-supplied predicate, holding the search state in fields,
    /// so one instance must not run two searches at once.
    /// </summary>
    public class WindowFinder
    {
        private List<IntPtr> _findWindowsResults;
        private IntPtr _findSingleWindowResult;
        private Func<IntPtr, bool> _findWindowsCriteria;

        public IList<IntPtr> FindWindows(IntPtr parent, Func<IntPtr, bool> criteria)
        {
            _findWindowsResults = new List<IntPtr>();
            _findWindowsCriteria = criteria;
            // The method group resolves to the private callback overload by signature; it collects
            // every descendant the criteria accept, in enumeration order.
            User32.EnumChildWindows(parent, FindWindows, IntPtr.Zero);
            return _findWindowsResults;
        }

        public IntPtr FindFirstWindow(IntPtr parent, Func<IntPtr, bool> criteria)
        {
            _findWindowsResults = new List<IntPtr>();
            _findSingleWindowResult = IntPtr.Zero;
            _findWindowsCriteria = criteria;
            // FindSingleWindow returns false at the first accepted window, which stops the
            // enumeration; zero is returned if none matches.
            User32.EnumChildWindows(parent, FindSingleWindow, IntPtr.Zero);
            return _findSingleWindowResult;
        }

        /// <summary>
        /// Returning true keeps the enumeration going so every descendant is tested.
        /// </summary>
        private bool FindWindows(IntPtr hwnd, IntPtr lparam)
        {
            if (_findWindowsCriteria(hwnd))
            {
                _findWindowsResults.Add(hwnd);
            }
            return true;
        }

        private bool FindSingleWindow(IntPtr hwnd, IntPtr lparam)
        {
            if (_findWindowsCriteria(hwnd))
            {
                _findSingleWindowResult = hwnd;
                return false;
            }
            return true;
        }
    }
}
