// Stand-in for Excel, the host, for this project's runs: loads the add-in and calls it as Excel does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Extensibility;
using WinApiStub;
using Forms = System.Windows.Forms;

namespace ExcelHost
{
    /// <summary>
    /// Excel's part: creates the add-in whose ProgID is MELMEFENAddin.Connect, connects it, runs the main window
    /// until it is closed, then disconnects it. Argument: the add-in's path (default: LanbeLio.Client.dll beside the host).
    /// </summary>
    public static class Program
    {
        private const string AddinProgId = "MELMEFENAddin.Connect";

        [STAThread]
        public static void Main(string[] args)
        {
            string addinPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanbeLio.Client.dll");
            var addin = (IDTExtensibility2)Activator.CreateInstance(FindProgId(Assembly.LoadFrom(addinPath), AddinProgId));

            using (var mainWindow = new MainWindow())
            {
                var application = new ExcelApplication(mainWindow);
                Array custom = new object[0];

                addin.OnConnection(application, ext_ConnectMode.ext_cm_Startup, null, ref custom);
                addin.OnAddInsUpdate(ref custom);
                addin.OnStartupComplete(ref custom);

                Forms.Application.Run(mainWindow);

                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                WinApiHost.DestroyWindow(mainWindow.Hwnd);
            }
        }

        private static Type FindProgId(Assembly assembly, string progId)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            return types.First(t => t != null && ((ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute)))?.Value == progId);
        }
    }
}
