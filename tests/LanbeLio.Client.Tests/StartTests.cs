/*
 * Checks what the add-in's start leaves behind: services in the container, both modules
 * initialized, the prerequisite registry value, the configured integration-test tags, and trace
 * events reaching the log. The constructor points CommonServiceLocator at the start's locator, so
 * ServiceLocator.Current resolves from that container.
 */
using System.Linq;
using CommonServiceLocator;
using FENDALIO.Logging;
using LanbeLio.Client.InternalServices.Interfaces;
using LanbeLio.Client.IO;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Win32;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// The add-in's start, as the host runs it (Connect.OnConnection).
    /// </summary>
    [Collection("LanbeLio server")]
    public class StartTests
    {
        public StartTests()
        {
            ServiceLocator.SetLocatorProvider(() => AddinStart.Locator);
        }

        [Fact]
        public void TheStartRegistersTheServicesAndInitializesBothModules()
        {
            // The logger must resolve to the very instance Logger.Default, not just any ILogger.
            Assert.Same(Logger.Default, ServiceLocator.Current.GetInstance<ILogger>());
            Assert.NotNull(ServiceLocator.Current.GetInstance<IEventAggregator>());
            Assert.NotNull(ServiceLocator.Current.GetInstance<IAuthenticationService>());
            Assert.NotNull(ServiceLocator.Current.GetInstance<IUserInteractionService>());
            Assert.IsType<FileDialogService>(ServiceLocator.Current.GetInstance<IFileDialogService>());

            // Equal compares the sequences in order, so the catalog must list ClientModule before
            // OfficeUIModule, both initialized.
            Assert.Equal(new[] { "ClientModule: Initialized", "OfficeUIModule: Initialized" },
                ServiceLocator.Current.GetInstance<IModuleCatalog>().Modules.Select(m => m.ModuleName + ": " + m.State));
        }

        [Fact]
        public void TheStartChecksThePrerequisitesAndRunsTheConfiguredIntegrationTests()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
            {
                Assert.NotNull(key.GetValue("IsPrerequisiteInstalled"));
            }
            Assert.Equal("smoke", AddinStart.IntegrationTestTags);
        }

        [Fact]
        public void TraceEventsWithArgumentsReachTheLog()
        {
            string marker = System.Guid.NewGuid().ToString("N");

            // The format string and its argument must be combined before logging: the log must
            // hold the text with the marker in place of {0}.
            TraceLogger.Instance.Get(TraceCategory.Error).TraceEvent(System.Diagnostics.TraceEventType.Error, 143, "RefData call {0} returned null", marker);

            Assert.Contains("RefData call " + marker + " returned null", AddinStart.ReadLog());
        }
    }
}
