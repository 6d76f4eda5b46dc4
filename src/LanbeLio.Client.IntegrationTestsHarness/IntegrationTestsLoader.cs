/*
 * Decides once per process whether integration tests should run and, if so, starts them. A lazily
 * created singleton reads the XML settings file from the user data settings directory in its
 * constructor. RunTestsIfConfigured then loads the harness assembly by reflection, creates the
 * runner type by name and hands it the settings. Failures are logged rather than thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml.Serialization;
using System.Threading;
using System.Web.Services.Description;
using System.Reflection.Emit;
using System.Windows.Controls.Primitives;
using LanbeLio.Client;
using LanbeLio.Client.IO;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities.Enums;
using FENDALIO.SystemConfiguration;
using VBA =Microsoft.Office.Interop.Excel;

namespace LanbeLio.Client.IntegrationTestsHarness {

  public class IntegrationTestsLoader {

    private const string c_testRunnerClassTypeName = "LanbeLio.Client.IntegrationTestsHarness.NunitRunner";

    private string _integrationTestSettingsFile;
    private bool _isInIntegrationTestsMode;
    private IntegrationTestSettings _integrationTestSettings;

    /// <summary>
    /// With isThreadSafe set to true only one thread runs the constructor, so the settings file is
    /// read at most once.
    /// </summary>
    private static readonly Lazy<IntegrationTestsLoader> _default = new Lazy<IntegrationTestsLoader>(
      () => { return new IntegrationTestsLoader(); }, isThreadSafe: true);

    public static IntegrationTestsLoader Default { get { return _default.Value; } }

    private IntegrationTestsLoader() {
      _isInIntegrationTestsMode = false;
      // The mode stays false when the file is missing or unreadable; otherwise the file's own flag
      // decides.
      if (TryReadIntegrationTestSettings(out _integrationTestSettings)) {
        _isInIntegrationTestsMode = _integrationTestSettings.IsIntegrationTestsEnabled;
      }
    }

    public string IntegrationTestSettingsFile {
      get {
        // The path is built on first access and then cached; a null or empty field triggers the
        // build.
        if (string.IsNullOrEmpty(_integrationTestSettingsFile)) {
          _integrationTestSettingsFile = Path.Combine(RegistryOfficeSettings.Default.UserDataSettingsDirectory,
                                                      Constants.INTEGRATION_TEST_SETTINGS_XML_NAME);
        }
        return _integrationTestSettingsFile;
      }
    }

    public bool IsInIntegrationTestsMode { get { return _isInIntegrationTestsMode; } }

    public void RunTestsIfConfigured() {
      if (IsInIntegrationTestsMode) {
        try {
          TraceLogger.Instance.Get(TraceCategory.Debug).TraceEvent(TraceEventType.Verbose, (int)LogEventId.VerboseDebugLogIds.CatchAllTraceFatal, "IsInIntegrationTestsMode");
          // Tests run only inside the office application named in the settings; any other plugin
          // skips them silently.
          if (RegistryOfficeSettings.Default.PluginType == _integrationTestSettings.OfficeApplication) {
            // load the assembly
            var integrationTestAssembly = Assembly.LoadFrom(FileFinder.Find(_integrationTestSettings.IntegrationTestHarnessAssembly.FullName).FullName);
            // GetType returns null instead of throwing when the type is absent, hence the null
            // check below.
            var testRunnerType = integrationTestAssembly.GetType(c_testRunnerClassTypeName);
            TraceLogger.Instance.Get(TraceCategory.Debug).TraceEvent(TraceEventType.Verbose, (int)LogEventId.VerboseDebugLogIds.CatchAllTraceFatal, "Check if testRunnerType is Null");
            if (testRunnerType != null) {
              IIntegrationTestsRunner integrationTestsRunner = (IIntegrationTestsRunner)integrationTestAssembly.CreateInstance(testRunnerType.FullName);
              TraceLogger.Instance.Get(TraceCategory.Debug).TraceEvent(TraceEventType.Verbose, (int)LogEventId.VerboseDebugLogIds.CatchAllTraceFatal, "Now begin run Integration Tests....");
              integrationTestsRunner.Run(_integrationTestSettings);
            }
          }
        }
        catch (Exception exception) {
          Logger.Default.Error(exception);
        }
      }
    }

    public bool TryReadIntegrationTestSettings(out IntegrationTestSettings settings) {
      bool isSuccessful = false;
      settings = null;

      if (File.Exists(IntegrationTestSettingsFile)) {
        try {
          var serializer = new XmlSerializer(typeof(IntegrationTestSettings));
          using (var fileStream = new FileStream(IntegrationTestSettingsFile, FileMode.Open, FileAccess.Read, FileShare.Read)) {
            IntegrationTestSettings tempSettings = (IntegrationTestSettings)serializer.Deserialize(fileStream);
            // The barrier orders the writes to the deserialized object before it is published
            // through the out parameter.
            Thread.MemoryBarrier();
            settings = tempSettings;
            isSuccessful = true;
          }
        }
        catch (Exception exception) {
          Logger.Default.Error(exception);
          try {
            // A file that fails to deserialize is renamed with a .save suffix, so the next start
            // finds no file and stays out of test mode. Any failure of the rename itself is
            // ignored.
            File.Move(IntegrationTestSettingsFile, IntegrationTestSettingsFile + ".save");
          }
          catch (Exception) {
          }
        }
      }
      return isSuccessful;
    }
  }
}
