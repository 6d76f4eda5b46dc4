/*
 * Tests the add-in's window code against windows registered with WinApiHost, which User32 calls
 * such as SendMessage then reach. ExcelWindows builds a small tree shaped like Excel's: an XLMAIN
 * main window, an optional XLDESK with EXCEL7 and EXCEL6 children, and an EXCEL< formula bar,
 * destroyed on dispose. The tests cover finding the host window, message hooks and subclassing,
 * child-window search strategies with wildcards and caching, readiness checks that throw for
 * disabled or busy windows, focus hooks for edit mode, foreground restoration, process scanning
 * and assembly loading. Registry values and the static window callback are put back in finally
 * blocks, so later tests see the original state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LanbeLio.Client.Exceptions;
using LanbeLio.Client.Native;
using LanbeLio.Client.Native.Constants;
using LanbeLio.Client.Regional;
using LanbeLio.Client.Windows;
using Microsoft.Win32;
using WinApiStub;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// Excel's windows as the host stand-in makes them, in the Windows API stand-in's table.
    /// </summary>
    public sealed class ExcelWindows : IDisposable
    {
        /// <summary>
        /// Windows tagged with this process's id count as this process's; the interaction-lock test
        /// uses ProcessId + 1 to make a window belong to another application.
        /// </summary>
        public static readonly int ProcessId = Process.GetCurrentProcess().Id;
        public const string Caption = "Microsoft Excel - Book1";
        public static readonly Rectangle Bounds = new Rectangle(40, 30, 1024, 768);

        public IntPtr Main { get; private set; }
        public IntPtr Desk { get; private set; }
        public IntPtr Excel7 { get; private set; }
        public IntPtr Excel6 { get; private set; }
        public IntPtr FormulaBar { get; private set; }

        /// <summary>
        /// withDesk false leaves out XLDESK and its two children, so a hook that looks for XLDESK
        /// can be shown to fail.
        /// </summary>
        public ExcelWindows(bool withDesk = true)
        {
            Main = WinApiHost.CreateWindow(IntPtr.Zero, "XLMAIN", Caption, Bounds, ProcessId);
            if (withDesk)
            {
                Desk = WinApiHost.CreateWindow(Main, "XLDESK", "", new Rectangle(40, 150, 1024, 620), ProcessId);
                Excel7 = WinApiHost.CreateWindow(Desk, "EXCEL7", "Book1", new Rectangle(40, 150, 1024, 620), ProcessId);
                Excel6 = WinApiHost.CreateWindow(Desk, "EXCEL6", "", new Rectangle(100, 200, 80, 20), ProcessId);
            }
            // The formula bar hangs off Main, not Desk, so only searches from Main reach it.
            FormulaBar = WinApiHost.CreateWindow(Main, "EXCEL<", "", new Rectangle(100, 120, 900, 20), ProcessId);
        }

        public void Dispose()
        {
            // Focus is cleared first so it does not stay on a window that no longer exists.
            WinApiHost.SetFocus(IntPtr.Zero);
            WinApiHost.DestroyWindow(Main);
        }
    }

    [Collection("LanbeLio server")]
    public class WindowsTests
    {
        /// <summary>
        /// 0x0400 is the Windows start of the range for application-defined messages.
        /// </summary>
        private const int WM_USER = 0x0400;

        /// <summary>
        /// Writes the Office version into the add-in's registry key for the action only; finally
        /// restores the old value, or deletes the value if there was none, even when the action
        /// throws.
        /// </summary>
        private static void WithMsoVersion(FENDALIO.SystemConfiguration.MsoVersion version, Action action)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
            {
                object previous = key.GetValue("MsoVersion");
                key.SetValue("MsoVersion", (int)version);
                try
                {
                    action();
                }
                finally
                {
                    if (previous == null)
                    {
                        key.DeleteValue("MsoVersion");
                    }
                    else
                    {
                        key.SetValue("MsoVersion", previous);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the action while the host gives the add-in its main window (as Excel's Application.Hwnd does).
        /// </summary>
        private static void WithHostWindow(IntPtr hWnd, Action action)
        {
            // The callback is static and shared by the whole process, so the previous one is
            // restored in finally.
            OfficeApplicationWindow.GetWindowHandleDelegate previous = OfficeApplicationWindow.GetWindowHandleCallback;
            OfficeApplicationWindow.GetWindowHandleCallback = () => hWnd;
            try
            {
                action();
            }
            finally
            {
                OfficeApplicationWindow.GetWindowHandleCallback = previous;
            }
        }

        [Fact]
        public void OfficeApplicationWindow_FindsTheHostsMainWindowByClass_AndGivesItsRectangle()
        {
            // The start created this main window; both handles must be it, and its rectangle is
            // 800x600 at the origin.
            IntPtr host = AddinStart.HostWindow.Hwnd;

            Assert.Equal(host, OfficeApplicationWindow.Default.ExcelHandle);
            Assert.Equal(host, OfficeApplicationWindow.Default.Handle);
            Assert.Equal(new Rectangle(0, 0, 800, 600), OfficeApplicationWindow.GetWindowRect());
        }

        [Fact]
        public void OfficeApplicationWindow_StaleHandle_FallsBackToTheHostsMainWindow()
        {
            var stale = new ExcelWindows();
            // While the window exists it is used as the host; destroying it afterwards leaves the
            // stored handle stale.
            WithHostWindow(stale.Main, () => Assert.Equal(stale.Main, OfficeApplicationWindow.Default.Handle));
            stale.Dispose();

            // before Office 2013 the handle is kept until it goes stale
            WithMsoVersion(FENDALIO.SystemConfiguration.MsoVersion.Office2010,
                () => Assert.Equal(new Rectangle(0, 0, 800, 600), OfficeApplicationWindow.GetWindowRect()));
        }

        [Fact]
        public void HookWindow_RunsTheProcedureOnTheMessagesOfTheOfficeWindow_UntilDisposed()
        {
            using (var excel = new ExcelWindows())
            {
                var messages = new List<Message>();
                // Records every message; for WM_USER it sets the result to 42 and marks it
                // handled, so SendMessage returns 42, while WM_USER + 1 is left unhandled and
                // returns zero here.
                WndProc proc = (ref Message m, ref bool handled) =>
                {
                    messages.Add(m);
                    if (m.Msg == WM_USER)
                    {
                        m.Result = (IntPtr)42;
                        handled = true;
                    }
                };
                WithHostWindow(excel.Main, () =>
                {
                    using (OfficeApplicationWindow.HookWindow(proc))
                    {
                        Assert.Equal((IntPtr)42, User32.SendMessage(excel.Main, WM_USER, IntPtr.Zero, IntPtr.Zero));
                        Assert.Equal(IntPtr.Zero, User32.SendMessage(excel.Main, WM_USER + 1, (IntPtr)7, IntPtr.Zero));
                    }
                });
                // Sent after the hook is disposed; the list below holds only two messages, so this
                // one never reached the procedure.
                User32.SendMessage(excel.Main, WM_USER, IntPtr.Zero, IntPtr.Zero);

                Assert.Equal(new[] { WM_USER, WM_USER + 1 }, messages.Select(m => m.Msg));
                Assert.All(messages, m => Assert.Equal(excel.Main, m.HWnd));
                // The WParam of 7 reaches the procedure unchanged.
                Assert.Equal((IntPtr)7, messages[1].WParam);
            }
        }

        [Fact]
        public void SubclassedWindow_DroppedWithoutDispose_KeepsGettingTheWindowsMessages()
        {
            using (var excel = new ExcelWindows())
            {
                var received = new List<WindowMessage>();
                // The helper drops its only reference to the SubclassedWindow; after a full
                // collection and finalizers the handler must still fire exactly once.
                Subclass(excel.Main, received);
                GC.Collect();
                GC.WaitForPendingFinalizers();

                User32.SendMessage(excel.Main, WM_USER, IntPtr.Zero, IntPtr.Zero);

                Assert.Equal((WindowMessage)WM_USER, Assert.Single(received));
            }
        }

        /// <summary>
        /// NoInlining keeps the new object confined to the helper's frame, so this test method
        /// holds no reference to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Subclass(IntPtr hWnd, List<WindowMessage> received)
        {
            // Only the event subscription refers to the handler; the subclassed window itself is
            // not stored.
            new SubclassedWindow(hWnd).MessageReceived += (childHwnd, msg) => received.Add(msg);
        }

        [Fact]
        public void DefaultStrategy_FindsAChildByClassAndCaption_AndThrowsWhenAsked()
        {
            using (var excel = new ExcelWindows())
            {
                // Looks for a window of the given class and caption under the given parent; a null
                // caption matches any.
                var strategy = new DefaultWindowRetrieverStrategy();

                Assert.Equal(excel.Excel7, strategy.GetWindow("EXCEL7", "Book1", excel.Desk));
                Assert.Equal(excel.Desk, strategy.GetWindow("XLDESK", null, excel.Main));
                // A caption miss returns IntPtr.Zero; passing true as the fourth argument turns a
                // miss into WindowNotFoundException.
                Assert.Equal(IntPtr.Zero, strategy.GetWindow("EXCEL7", "Book2", excel.Desk));
                // EXCEL7 and EXCEL6 are both under Desk, so this throw shows the default strategy
                // does not treat the asterisk as a wildcard.
                Assert.Throws<WindowNotFoundException>(() => strategy.GetWindow("EXCEL*", null, excel.Desk, true));
            }
        }

        [Fact]
        public void EnumeratingStrategy_FindsADescendant_WithAndWithoutWildcards()
        {
            using (var excel = new ExcelWindows())
            {
                // Searches all descendants: EXCEL6 is found from Main through Desk, "*" matches
                // the rest of a class name, and a null class matches any class.
                var strategy = new EnumeratingWindowRetrieverStrategy();

                Assert.Equal(excel.Excel6, strategy.GetWindow("EXCEL6", null, excel.Main));
                Assert.Equal(excel.Excel7, strategy.GetWindow("EXCEL*", "Book1", excel.Main));
                Assert.Equal(excel.Excel7, strategy.GetWindow(null, "Book1", excel.Main));
                Assert.Equal(excel.FormulaBar, strategy.GetWindow("EXCEL<", null, excel.Main));
                Assert.Equal(IntPtr.Zero, strategy.GetWindow("EXCEL*", "Book2", excel.Main));
                // No EXCELB window exists, so the throwing form fails.
                Assert.Throws<WindowNotFoundException>(() => strategy.GetWindow("EXCELB", null, excel.Main, true));
            }
        }

        [Fact]
        public void CachingStrategy_FindsAChild_AndRepopulatesWhenTheCachedWindowIsGone()
        {
            using (var excel = new ExcelWindows())
            {
                // The first lookups fill the strategy's cache from Main's descendants.
                var strategy = new CachingEnumeratingWindowStrategy();
                Assert.Equal(excel.Excel6, strategy.GetWindow("EXCEL6", null, excel.Main));
                Assert.Equal(excel.Excel7, strategy.GetWindow("EXCEL7", "Book1", excel.Main));

                // Excel recreates its windows, e.g. after a save
                WinApiHost.DestroyWindow(excel.Excel6);
                IntPtr recreated = WinApiHost.CreateWindow(excel.Desk, "EXCEL6", "", new Rectangle(100, 200, 80, 20), ExcelWindows.ProcessId);

                // EXCEL6 was destroyed and recreated, so the cached handle is dead; the strategy
                // must search again and return the new handle.
                Assert.Equal(recreated, strategy.GetWindow("EXCEL6", null, excel.Main));
                Assert.Equal(IntPtr.Zero, strategy.GetWindow("EXCELB", null, excel.Main));
                Assert.Throws<WindowNotFoundException>(() => strategy.GetWindow("EXCELB", null, excel.Main, true));
                // A fresh strategy with an empty cache also throws for a class that is absent.
                Assert.Throws<WindowNotFoundException>(() => new CachingEnumeratingWindowStrategy().GetWindow("EXCELB", null, excel.Main, true));
            }
        }

        [Fact]
        public void CachingStrategy_GetSpecifiedWindow_PicksAmongWindowsOfAClassByTheComparer()
        {
            using (var excel = new ExcelWindows())
            {
                // A second EXCEL7 sits higher, at y 100, than Excel7 at y 150.
                IntPtr upper = WinApiHost.CreateWindow(excel.Desk, "EXCEL7", "Book2", new Rectangle(40, 100, 1024, 300), ExcelWindows.ProcessId);
                var strategy = new CachingEnumeratingWindowStrategy();

                // The comparer decides between windows of one class: with this one the window at y
                // 100 wins, the reversed one picks y 150, a single EXCEL6 is returned whatever the
                // comparer, and an absent class gives IntPtr.Zero.
                Assert.Equal(upper, strategy.GetSpecifiedWindow("EXCEL7", excel.Main, (y, currentY) => currentY.CompareTo(y)));
                Assert.Equal(excel.Excel7, strategy.GetSpecifiedWindow("EXCEL7", excel.Main, (y, currentY) => y.CompareTo(currentY)));
                Assert.Equal(excel.Excel6, strategy.GetSpecifiedWindow("EXCEL6", excel.Main, (y, currentY) => 0));
                Assert.Equal(IntPtr.Zero, strategy.GetSpecifiedWindow("EXCELB", excel.Main, (y, currentY) => 0));
            }
        }

        [Fact]
        public void BulkWindowLoader_FindsEachWindowOnce_WithWildcards()
        {
            using (var excel = new ExcelWindows())
            {
                var found = new Dictionary<string, IntPtr>();
                // Each request's callback stores the window it matched; "any excel" gets Excel6
                // rather than Excel7, which the "Bo*" request already took, so one window is
                // handed to one request only.
                var windows = new List<WindowInfo>
                {
                    new WindowInfo("EXCEL*", "Bo*", h => found["book"] = h),
                    new WindowInfo("EXCEL<", null, h => found["formula bar"] = h),
                    new WindowInfo("EXCEL*", null, h => found["any excel"] = h),
                    new WindowInfo("EXCELB", null, h => found["print preview"] = h)
                };

                new BulkWindowLoader(excel.Main, windows).LoadWindows();

                Assert.Equal(excel.Excel7, found["book"]);
                Assert.Equal(excel.FormulaBar, found["formula bar"]);
                Assert.Equal(excel.Excel6, found["any excel"]);
                Assert.False(found.ContainsKey("print preview"));
                // Found is true for the three matched requests and false for EXCELB, whose
                // callback never ran.
                Assert.Equal(new[] { true, true, true, false }, windows.Select(w => w.Found));
            }
        }

        [Fact]
        public void BulkWindowLoader_ComparesALongCaptionInFull_AfterAShortOne()
        {
            using (var excel = new ExcelWindows())
            {
                // A 32-character caption, checked after the five-character Book2 request, must be
                // compared in full to match.
                const string longCaption = "Quarterly report for all regions";
                IntPtr report = WinApiHost.CreateWindow(excel.Desk, "EXCEL7", longCaption, new Rectangle(40, 150, 1024, 620), ExcelWindows.ProcessId);
                IntPtr found = IntPtr.Zero;
                var windows = new List<WindowInfo>
                {
                    new WindowInfo("EXCEL7", "Book2", h => { }),
                    new WindowInfo("EXCEL7", longCaption, h => found = h)
                };

                new BulkWindowLoader(excel.Main, windows).LoadWindows();

                Assert.Equal(report, found);
            }
        }

        [Fact]
        public void WindowFinder_FindsAllDescendantsMatching()
        {
            using (var excel = new ExcelWindows())
            {
                var finder = new WindowFinder();

                // Descendants come back in tree order: Desk's children in creation order, then the
                // formula bar under Main.
                Assert.Equal(new[] { excel.Excel7, excel.Excel6, excel.FormulaBar },
                    finder.FindWindows(excel.Main, h => User32.GetClassName(h).StartsWith("EXCEL")));
                Assert.Equal(excel.Excel6, finder.FindFirstWindow(excel.Main, h => User32.GetClassName(h) == "EXCEL6"));
                Assert.Equal(IntPtr.Zero, finder.FindFirstWindow(excel.Main, h => false));
            }
        }

        [Fact]
        public void TestOfficeWindowsEnabled_DisabledExcel_RaisesOfficeWindowDisabledExceptionWithTheLocalizedMessage()
        {
            using (var excel = new ExcelWindows())
            {
                // With every window enabled the check returns without throwing.
                OfficeReadinessTests.TestOfficeWindowsEnabled();

                WinApiHost.SetEnabled(excel.Main, false);
                // Disabling Main makes the check throw, with the localized text formatted with the
                // window caption.
                var e = Assert.Throws<OfficeWindowDisabledException>(() => OfficeReadinessTests.TestOfficeWindowsEnabled());

                // An unknown key would give an empty string, and the message comparison below
                // would then prove little.
                Assert.NotEqual("", LocalString.Get("Office_Readiness_Dialog_Box"));
                Assert.Equal(string.Format(LocalString.Get("Office_Readiness_Dialog_Box"), ExcelWindows.Caption), e.Message);
            }

            // a disabled PowerPoint 2003
            IntPtr powerPoint = WinApiHost.CreateWindow(IntPtr.Zero, "PP11FrameClass", "Microsoft PowerPoint", new Rectangle(0, 0, 400, 300), ExcelWindows.ProcessId);
            // Created after the Excel windows are gone, so this disabled window alone must make
            // the check throw.
            try
            {
                WinApiHost.SetEnabled(powerPoint, false);
                Assert.Throws<OfficeWindowDisabledException>(() => OfficeReadinessTests.TestOfficeWindowsEnabled());
            }
            finally
            {
                WinApiHost.DestroyWindow(powerPoint);
            }
        }

        /// <summary>
        /// Each row adds a window of the given class under Desk or Main; TestExcelWindowsEnabled
        /// must throw the listed type, an OfficeReadinessException whose message names the Excel
        /// caption.
        /// </summary>
        [Theory]
        [InlineData("EXCELF", true, typeof(ExcelInEditModeException))]
        [InlineData("EXCELG", true, typeof(ExcelInEditModeException))]
        [InlineData("EXCELB", false, typeof(PrintPreviewModeException))]
        [InlineData("FullpageUIHost", false, typeof(ExcelFileMenuWindowException))]
        public void TestOfficeWindowsEnabled_ExcelStateWindows_RaiseTheirReadinessException(string className, bool inDesk, Type exceptionType)
        {
            using (var excel = new ExcelWindows())
            {
                WinApiHost.CreateWindow(inDesk ? excel.Desk : excel.Main, className, "", new Rectangle(0, 0, 10, 10), ExcelWindows.ProcessId);

                var e = Assert.Throws(exceptionType, () => OfficeReadinessTests.TestExcelWindowsEnabled());

                Assert.IsAssignableFrom<OfficeReadinessException>(e);
                Assert.Contains(ExcelWindows.Caption, e.Message);
            }
        }

        [Fact]
        public void IsExcelEditMode_AndProtectedViewMode_OnTheHostsApplication()
        {
            using (var mainWindow = new ExcelHost.MainWindow())
            {
                try
                {
                    var application = new ExcelHost.ExcelApplication(mainWindow);
                    mainWindow.Show();
                    // DoEvents lets the form process its show messages before the first checks.
                    Application.DoEvents();

                    Assert.False(OfficeReadinessTests.IsExcelEditMode(application));
                    Assert.False(OfficeReadinessTests.isExcelProtectedViewMode(application));

                    // the user clicks in the cell editor
                    mainWindow.Activate();
                    // Focusing the first control, the cell editor, puts the host into cell
                    // editing, which IsExcelEditMode must then report while the application stays
                    // interactive.
                    mainWindow.Controls[0].Focus();
                    Application.DoEvents();

                    Assert.True(mainWindow.IsEditingCell);
                    Assert.True(OfficeReadinessTests.IsExcelEditMode(application));
                    Assert.True(application.Interactive);
                }
                finally
                {
                    // Removes the window's entry by handle before the using disposes the form.
                    WinApiHost.DestroyWindow(mainWindow.Hwnd);
                }
            }
        }

        [Fact]
        public void CellEditControlHook_FocusOnEXCEL6_IsEditMode_UntilTheFocusLeaves()
        {
            using (var excel = new ExcelWindows())
            {
                int gotFocus = 0;
                int lostFocus = 0;
                // The hook finds EXCEL6 under XLDESK; focus on EXCEL6 means edit mode and raises
                // GotFocus, and moving focus to EXCEL7 ends it and raises LostFocus.
                using (var hook = new ExcelCellEditControlWindowHook(excel.Main))
                {
                    hook.GotFocus += (s, e) => gotFocus++;
                    hook.LostFocus += (s, e) => lostFocus++;

                    WinApiHost.SetFocus(excel.Excel6);
                    Assert.True(hook.IsExcelInEditMode);
                    Assert.Equal(1, gotFocus);

                    WinApiHost.SetFocus(excel.Excel7);
                    Assert.False(hook.IsExcelInEditMode);
                    Assert.Equal(1, lostFocus);
                }

                // After disposal, focusing EXCEL6 again raises no GotFocus, so the count stays 1.
                WinApiHost.SetFocus(excel.Excel6);
                Assert.Equal(1, gotFocus);
            }
        }

        [Fact]
        public void FormulaEditBoxHook_FocusOnTheFormulaBar_IsEditMode()
        {
            using (var excel = new ExcelWindows())
            using (var hook = new ExcelFormulaEditBoxWindowHook(excel.Main))
            {
                int gotFocus = 0;
                hook.GotFocus += (s, e) => gotFocus++;

                // Focus on the formula bar, class EXCEL<, counts as edit mode.
                WinApiHost.SetFocus(excel.FormulaBar);

                Assert.True(hook.IsExcelInEditMode);
                Assert.Equal(1, gotFocus);
            }
        }

        [Fact]
        public void CellEditControlHook_WithoutXLDESK_Throws()
        {
            using (var excel = new ExcelWindows(withDesk: false))
            {
                // Without XLDESK the constructor throws ApplicationException with this exact
                // message.
                var e = Assert.Throws<ApplicationException>(() => new ExcelCellEditControlWindowHook(excel.Main));
                Assert.Equal("Could not find Excel subclassed window.", e.Message);
            }
        }

        [Fact]
        public void ExcelInteractionLock_BringsBackTheForegroundWindowItFound()
        {
            using (var excel = new ExcelWindows())
            {
                // #32770 is the Windows dialog class; the id of ProcessId + 1 makes this window
                // belong to another process.
                IntPtr dialog = WinApiHost.CreateWindow(IntPtr.Zero, "#32770", "Another application", new Rectangle(0, 0, 200, 100), ExcelWindows.ProcessId + 1);
                try
                {
                    WinApiHost.SetFocus(excel.Excel7);
                    // The lock records Excel's main window as foreground; when disposed, it brings
                    // that window back even though the dialog took the foreground meanwhile.
                    using (new ExcelInteractionLock(true))
                    {
                        WinApiHost.SetFocus(dialog);
                        Assert.Equal(dialog, User32.GetForegroundWindow());
                    }

                    Assert.Equal(excel.Main, User32.GetForegroundWindow());
                    // FindWindow with no class or caption also gives Main rather than the dialog.
                    Assert.Equal(excel.Main, User32.FindWindow(null, null));
                }
                finally
                {
                    WinApiHost.DestroyWindow(dialog);
                }
            }
        }

        [Fact]
        public void ExcelProcessScanner_SeesAnExcelStartedAfterIt_AndRestoreEndsIt()
        {
            // Copying the sleep binary under the name EXCEL makes the started processes carry that
            // name, and the argument 60 keeps each alive for a minute.
            string folder = Path.Combine(Path.GetTempPath(), "ExcelProcessScanner-" + Guid.NewGuid().ToString("N"));
            string excel = Path.Combine(folder, "EXCEL");
            Directory.CreateDirectory(folder);
            File.Copy("/bin/sleep", excel);
            var running = new List<Process> { Process.Start(excel, "60"), Process.Start(excel, "60") };
            try
            {
                // The two processes started before the scanner is built do not count as new.
                var scanner = new ExcelProcessScanner();
                Assert.False(scanner.IsNewProcessesCreated);

                running.Add(Process.Start(excel, "60"));
                Assert.True(scanner.IsNewProcessesCreated);
                // Restore ends the process started after the scanner, which exits within five
                // seconds, and leaves the earlier ones running.
                Assert.True(scanner.Restore());
                Assert.True(running[2].WaitForExit(5000));
                Assert.False(running[0].HasExited);
            }
            finally
            {
                // Runs even when an assert fails: surviving processes are killed and the folder
                // removed.
                running.Where(p => !p.HasExited).ToList().ForEach(p => p.Kill());
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AssemblyLoader_LoadManaged_LoadsAnAssemblyFromTheAddinsFolder()
        {
            // LoadManaged resolves names in the folder of AssemblyLoader's own assembly, loads the
            // file into the current domain, returns its FileInfo, and throws FileNotFoundException
            // for a missing file.
            string addinFolder = Path.GetDirectoryName(typeof(AssemblyLoader).Assembly.Location);

            FileInfo loaded = AssemblyLoader.LoadManaged("WinApi.Stub.dll");

            Assert.Equal(Path.Combine(addinFolder, "WinApi.Stub.dll"), loaded.FullName);
            Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => !a.IsDynamic && a.Location == loaded.FullName);
            Assert.Throws<FileNotFoundException>(() => AssemblyLoader.LoadManaged("NotThere.dll"));
        }

        [Fact]
        public void AssemblyLoader_LoadNative_LoadsOnce()
        {
            var handle = AssemblyLoader.LoadNative("libwinapi.so");

            Assert.False(handle.IsInvalid);
            // The second call returns the same handle object, so the library is loaded once; an
            // absent library throws FileNotFoundException.
            Assert.Same(handle, AssemblyLoader.LoadNative("libwinapi.so"));
            Assert.Throws<FileNotFoundException>(() => AssemblyLoader.LoadNative("MELMEFENWin32.dll"));
        }
    }
}
