/*
 * Exposes the add-in to Excel as a COM class and relays the host's IDTExtensibility2 calls to an
 * AddinEvents instance, except OnAddInsUpdate and OnBeginShutdown, which do nothing. The
 * constructor attaches three static handlers: Start on Connection, Started on StartupComplete and
 * Stop on Disconnection. Start records how to get Excel's window handle, then, unless a
 * prerequisite is missing, runs the bootstrapper and sets up settings, networking, login, expense
 * codes and reference data. Started and Stop check the same prerequisite, so they only touch
 * services that Start has set up.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Extensibility;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.UIHelper;
using IqAddinLib;
using LanbeLio.Client;
using LanbeLio.Client.IntegrationTestsHarness;
using LanbeLio.Client.Net;
using LanbeLio.Client.Permissions;
using LanbeLio.Client.SAML;
using LanbeLio.Client.Windows;

namespace MELMEFENAddin
{
    /// <summary>
    /// The add-in's entry class, which Excel creates by its ProgID (<see cref="Constants.PLUGIN_LOCATION_LOOKUP_CLASS"/>).
    /// Forwards the host's calls to <see cref="AddinEvents"/> and starts the add-in's services when Excel connects it.
    /// </summary>
    [ComVisible(true)]
    [Guid("6C3F5E2A-8B1D-4E7F-9A25-3D4C8B71E0F6")]
    [ProgId(Constants.PLUGIN_LOCATION_LOOKUP_CLASS)]
    public class Connect : IDTExtensibility2
    {
        private readonly AddinEvents _events = new AddinEvents();

        public Connect()
        {
            _events.Connection += Start;
            _events.StartupComplete += Started;
            _events.Disconnection += Stop;
        }

        public void InitializeSelf(IMelmefenAddinHost pHost)
        {
            _events.OnInitializeSelf(pHost);
        }

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            _events.OnConnection(application, connectMode, addInInst, ref custom);
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
            _events.OnDisconnection(removeMode, ref custom);
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
            _events.OnStartupComplete(ref custom);
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        private static void Start(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // Excel calls on its UI thread: that thread becomes the add-in's UI thread.
            GC.KeepAlive(MainUiThreadInvoker.Default);
            var excel = (Microsoft.Office.Interop.Excel.Application)application;
            // The lambda reads Hwnd on every call rather than once, so callers get Excel's handle
            // at that moment.
            OfficeApplicationWindow.GetWindowHandleCallback = () => new IntPtr(excel.Hwnd);
            if (Prerequisites.IsPrerequisiteMissing())
            {
                // Returning here skips all setup and the connect log message, though the
                // window-handle callback above is already set.
                return;
            }
            new PrismBootstrapperBase().Run();
            CoreSettings.Instance.EnsureLoaded();
            HttpWebRequestUtilities.ConfigureServicePointMgr();
            HttpWebRequestUtilities.SetupSOAPLogging();
            LoginManagerFactory.Initialize(new ExcelLoginManager());
            ExpenseCodeManager.Initialize(new ExcelExpenseCodeProvider());
            // Each reference-data kind maps to its provider, and the dictionary holds three
            // entries.
            RefDataManager.Initialize(new Dictionary<RefDataType, IRefData>
            {
                { RefDataType.PluginUtilities, new PluginUtilitiesRefData() },
                { RefDataType.OfficeItemPermissions, new FunctionalityPermissionRefData() },
                { RefDataType.Menu, new MenuRefData() }
            });
            // With ext_cm_Startup, this logs "LanbeLio add-in connected (ext_cm_Startup)." because
            // enums print by name.
            Logger.Default.Info("LanbeLio add-in connected (" + connectMode + ").");
        }

        private static void Started(ref Array custom)
        {
            if (Prerequisites.IsPrerequisiteMissing())
            {
                return;
            }
            // This uses the login manager that Start passed to LoginManagerFactory, so it depends
            // on Start having completed its setup.
            LoginManagerFactory.GetLoginManager().CheckFirstLogin();
            IntegrationTestsLoader.Default.RunTestsIfConfigured();
        }

        private static void Stop(ext_DisconnectMode removeMode, ref Array custom)
        {
            // This mirrors Start's early return: these services are shut down only when Start
            // would have set them up, while the disconnect is logged either way.
            if (!Prerequisites.IsPrerequisiteMissing())
            {
                SAMLAccessTokenUpdateManager.Default.Shutdown();
                ExpenseCodeManager.Default.Uninitialize();
            }
            Logger.Default.Info("LanbeLio add-in disconnected (" + removeMode + ").");
        }
    }
}
