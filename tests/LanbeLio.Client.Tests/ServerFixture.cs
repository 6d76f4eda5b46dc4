using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonServiceLocator;
using FENDALIO.UIHelper;
using FENDALIO.Utilities.Helper;
using MELMEFENAddin;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// Starts the LanbeLio server stand-in (stubs/LanbeLioServer, built with `dotnet build stubs/LanbeLioServer -c Release`,
    /// its certificate made by make-cert.sh) unless something already listens on its port, and stops it at the end;
    /// starts the add-in as the host does, and points the add-in's settings at the stand-in.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string Root = "localhost:8443";
        public const int Port = 8443;

        private static readonly StringBuilder s_serverLog = new StringBuilder();

        private readonly Process _server;

        public ServerFixture()
        {
            // A server already listening on the port is used as it is. _server then stays null and
            // Dispose leaves that server running.
            if (!IsListening(Port))
            {
                string folder = Path.Combine(RepositoryRoot(), "stubs", "LanbeLioServer");
                string dll = Path.Combine(folder, "bin", "Release", "net10.0", "LanbeLioServer.dll");
                var start = new ProcessStartInfo("dotnet", string.Format("\"{0}\" --urls https://{1} --certdir \"{2}\"", dll, Root, Path.Combine(folder, "cert")))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = folder
                };
                _server = Process.Start(start);
                // Output events come in on other threads while ServerLogs reads the builder, so
                // both sides lock it.
                _server.OutputDataReceived += (sender, e) =>
                {
                    lock (s_serverLog)
                    {
                        s_serverLog.AppendLine(e.Data);
                    }
                };
                // Stderr is still read so the child cannot block on a full pipe; its lines are
                // discarded.
                _server.ErrorDataReceived += (sender, e) => { };
                _server.BeginOutputReadLine();
                _server.BeginErrorReadLine();
                var stopwatch = Stopwatch.StartNew();
                // Polls every 200 ms. The loop fails at once if the process has exited, and
                // otherwise after 60 s.
                while (!IsListening(Port))
                {
                    if (_server.HasExited || stopwatch.Elapsed > TimeSpan.FromSeconds(60))
                    {
                        throw new InvalidOperationException("The LanbeLio server stand-in did not start: " + dll);
                    }
                    Thread.Sleep(200);
                }
            }
            // The add-in is started whether or not this fixture started the server.
            AddinStart.EnsureStarted();
        }

        public void Dispose()
        {
            if (_server != null && !_server.HasExited)
            {
                _server.Kill();
                _server.WaitForExit(10000);
            }
        }

        /// <summary>
        /// Waits for the stand-in to log a line that holds <paramref name="text"/>; false when it does not within 10 s.
        /// </summary>
        public static bool ServerLogs(string text)
        {
            var stopwatch = Stopwatch.StartNew();
            while (stopwatch.Elapsed < TimeSpan.FromSeconds(10))
            {
                lock (s_serverLog)
                {
                    // The log is never cleared, so a line logged during an earlier test also
                    // matches.
                    if (s_serverLog.ToString().Contains(text))
                    {
                        return true;
                    }
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Points the add-in at the stand-in as the user <paramref name="username"/> with <paramref name="password"/>.
        /// </summary>
        public static void UseServer(string username, string password, string root = Root)
        {
            // Each call points ServiceLocator back to the locator captured at start, in case a
            // test replaced it.
            ServiceLocator.SetLocatorProvider(() => AddinStart.Locator);
            RegistryOfficeSettings.Default.XMLRoot = root;
            RegistryOfficeSettings.Default.URLRoot = root;
            RegistryOfficeSettings.Default.Username = username;
            RegistryOfficeSettings.Default.Password = password;
        }

        /// <summary>
        /// A localhost address where nothing listens.
        /// </summary>
        public static string ClosedRoot()
        {
            // Port 0 lets the system choose a free port. Once the listener stops, nothing listens
            // there until another process takes the port.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "localhost:" + port;
        }

        private static bool IsListening(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    // A refused connection throws SocketException, which counts as not listening.
                    client.Connect("localhost", port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static string RepositoryRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder until a folder holding stubs/LanbeLioServer is
            // found.
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "LanbeLioServer")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    /// <summary>
    /// Test classes join with [Collection("LanbeLio server")]. xUnit then builds one ServerFixture
    /// and shares it across them.
    /// </summary>
    [CollectionDefinition("LanbeLio server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// The add-in started once for the test run as the host starts it: Connect.OnConnection and OnStartupComplete on a
    /// UI thread that has the host's main window, with that thread's message loop running.
    /// </summary>
    public static class AddinStart
    {
        private static readonly object _lock = new object();
        private static ExcelHost.MainWindow _officeWindow;

        /// <summary>
        /// The service locator that the start set up.
        /// </summary>
        public static IServiceLocator Locator { get; private set; }

        /// <summary>
        /// The tags that the integration tests run at the start were given (settings for Excel, written before the start).
        /// </summary>
        public static object IntegrationTestTags { get; private set; }

        /// <summary>
        /// The host's main window (XLMAIN).
        /// </summary>
        public static ExcelHost.MainWindow HostWindow
        {
            get { return _officeWindow; }
        }

        public static void EnsureStarted()
        {
            lock (_lock)
            {
                // The add-in starts only once. Once the window exists, a later call returns even
                // if that start failed.
                if (_officeWindow != null)
                {
                    return;
                }
                Exception error = null;
                var started = new ManualResetEvent(false);
                var ui = new Thread(() =>
                {
                    try
                    {
                        _officeWindow = new ExcelHost.MainWindow();
                        // OnConnection and OnStartupComplete take the custom array by ref, so a
                        // variable is needed.
                        Array custom = new object[0];
                        var connect = new Connect();
                        connect.OnConnection(new ExcelHost.ExcelApplication(_officeWindow), Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom);
                        Locator = ServiceLocator.Current;
                        // The settings file must exist before OnStartupComplete so the integration
                        // tests run then. It is deleted afterwards so later starts do not run
                        // them.
                        string settings = Path.Combine(RegistryOfficeSettings.Default.UserDataSettingsDirectory, "integrationTestSettings.xml");
                        IntegrationTestsLoaderTests.WriteSettings(settings, true, "Excel");
                        connect.OnStartupComplete(ref custom);
                        File.Delete(settings);
                        IntegrationTestTags = AppDomain.CurrentDomain.GetData(LanbeLio.Client.IntegrationTestsHarness.NunitRunner.RunMarker);
                        // The marker is cleared once its value is kept in IntegrationTestTags.
                        AppDomain.CurrentDomain.SetData(LanbeLio.Client.IntegrationTestsHarness.NunitRunner.RunMarker, null);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    // started is set on failure too, so EnsureStarted never waits forever. The
                    // message loop runs in either case.
                    started.Set();
                    Application.Run();
                });
                // STA is needed for the forms and the host objects. As a background thread, the
                // loop does not keep the test process alive.
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                started.WaitOne();
                if (error != null)
                {
                    throw new InvalidOperationException("The add-in did not start.", error);
                }
            }
        }

        /// <summary>
        /// The add-in's log, read while the add-in may write it.
        /// </summary>
        public static string ReadLog()
        {
            // FileShare.ReadWrite allows opening while the logger writes. OpenOrCreate makes a
            // missing log read as empty.
            using (var reader = new StreamReader(new FileStream(FENDALIO.Logging.Logger.Default.LogFilePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Runs <paramref name="func"/> on the add-in's UI thread.
        /// </summary>
        public static T OnUiThread<T>(Func<T> func)
        {
            return MainUiThreadInvoker.Default.Invoke(func);
        }

        /// <summary>
        /// Waits for a form of the add-in's UI thread that <paramref name="match"/> picks, then runs <paramref name="action"/> on it there.
        /// </summary>
        public static T WithOpenForm<T>(Func<Form, bool> match, Func<Form, T> action)
        {
            var stopwatch = Stopwatch.StartNew();
            while (stopwatch.Elapsed < TimeSpan.FromSeconds(30))
            {
                var result = OnUiThread(() =>
                {
                    // OpenForms is read on the UI thread that owns the forms, and hidden forms are
                    // skipped.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                    // The flag tells "no form" apart from an action that returns default(T).
                    return form == null ? Tuple.Create(false, default(T)) : Tuple.Create(true, action(form));
                });
                if (result.Item1)
                {
                    return result.Item2;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("No such form opened.");
        }
    }
}
