/*
 * Tests the loader that reads the integration-test settings file and, when the file enables tests
 * for this Office application, loads the named harness assembly and runs its runner. NunitRunner
 * stands in for that runner inside this test assembly and only stores the tags it receives in
 * AppDomain data, where the tests look for them. Every test writes the settings file at the path
 * the default loader uses, and builds a fresh loader where the settings must be read anew. Dispose
 * deletes the file, its ".save" copy and the marker so the next test starts clean.
 */
using System;
using System.IO;
using LanbeLio.Client.IntegrationTestsHarness;
using Xunit;

namespace LanbeLio.Client.IntegrationTestsHarness
{
    /// <summary>
    /// The runner class that IntegrationTestsLoader looks for in the harness assembly (here, the test assembly).
    /// </summary>
    public class NunitRunner : IIntegrationTestsRunner
    {
        /// <summary>
        /// Key for AppDomain data. A non-null value shows the loader ran this runner, and the value
        /// is the tags it passed.
        /// </summary>
        public const string RunMarker = "LanbeLio.Tests.NunitRunner.Tags";

        public void Run(IntegrationTestSettings settings)
        {
            AppDomain.CurrentDomain.SetData(RunMarker, settings.Tags);
        }
    }
}

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// In the server's collection, so that the start (AddinStart) creates the default loader first.
    /// </summary>
    [Collection("LanbeLio server")]
    public class IntegrationTestsLoaderTests : IDisposable
    {
        /// <summary>
        /// Taken from the default loader, so the tests write exactly the file the loader reads.
        /// </summary>
        private readonly string _file = IntegrationTestsLoader.Default.IntegrationTestSettingsFile;

        public void Dispose()
        {
            // File.Delete does not throw when the file is missing, so Dispose also works after
            // tests that deleted or moved the file.
            File.Delete(_file);
            File.Delete(_file + ".save");
            AppDomain.CurrentDomain.SetData(NunitRunner.RunMarker, null);
        }

        private void WriteSettings(bool enabled, string application)
        {
            WriteSettings(_file, enabled, application);
        }

        /// <summary>
        /// Integration-test settings with this test assembly as the harness and the tag "smoke".
        /// </summary>
        internal static void WriteSettings(string file, bool enabled, string application)
        {
            // The harness assembly is this test assembly, so the loader finds NunitRunner here.
            // The tag "smoke" is what the run test expects to see come back.
            File.WriteAllText(file,
                "<IntegrationTestSettings>" +
                "<IsIntegrationTestsEnabled>" + (enabled ? "true" : "false") + "</IsIntegrationTestsEnabled>" +
                "<OfficeApplication>" + application + "</OfficeApplication>" +
                "<OfficeVersion>Office2016</OfficeVersion>" +
                "<Tags>smoke</Tags>" +
                "<IntegrationTestHarnessAssembly>" + typeof(NunitRunner).Assembly.Location + "</IntegrationTestHarnessAssembly>" +
                "</IntegrationTestSettings>");
        }

        private static IntegrationTestsLoader NewLoader()
        {
            // the loader reads its settings once, when it is created
            return (IntegrationTestsLoader)Activator.CreateInstance(typeof(IntegrationTestsLoader), nonPublic: true);
        }

        [Fact]
        public void DisabledSettings_AreRead_AndLeaveIntegrationTestsModeOff()
        {
            WriteSettings(false, "Excel");

            IntegrationTestSettings settings;
            // The read succeeds even when tests are disabled; the disabled flag then keeps a new
            // loader out of integration-tests mode.
            Assert.True(IntegrationTestsLoader.Default.TryReadIntegrationTestSettings(out settings));
            Assert.False(settings.IsIntegrationTestsEnabled);
            Assert.False(NewLoader().IsInIntegrationTestsMode);
        }

        [Fact]
        public void MissingFile_GivesNoSettings()
        {
            File.Delete(_file);

            IntegrationTestSettings settings;
            Assert.False(IntegrationTestsLoader.Default.TryReadIntegrationTestSettings(out settings));
            Assert.Null(settings);
        }

        [Fact]
        public void BrokenFile_GivesNoSettings_AndIsMovedAside()
        {
            // The XML is cut off mid-element, so reading fails. The loader then renames the file
            // to ".save" rather than leaving it in place.
            File.WriteAllText(_file, "<IntegrationTestSettings><IsIntegrationTestsEnabled>maybe");

            IntegrationTestSettings settings;
            Assert.False(IntegrationTestsLoader.Default.TryReadIntegrationTestSettings(out settings));

            Assert.Null(settings);
            Assert.False(File.Exists(_file));
            Assert.True(File.Exists(_file + ".save"));
        }

        [Fact]
        public void EnabledForThisOfficeApplication_LoadsTheRunnerAndRunsIt()
        {
            WriteSettings(true, "Excel");
            IntegrationTestsLoader loader = NewLoader();

            Assert.True(loader.IsInIntegrationTestsMode);
            // The marker holding "smoke" proves the settings' tags reached NunitRunner.Run in this
            // process. The Word test below shows the same settings for another application run
            // nothing.
            loader.RunTestsIfConfigured();

            Assert.Equal("smoke", AppDomain.CurrentDomain.GetData(NunitRunner.RunMarker));
        }

        [Fact]
        public void EnabledForAnotherOfficeApplication_RunsNothing()
        {
            WriteSettings(true, "Word");
            IntegrationTestsLoader loader = NewLoader();

            loader.RunTestsIfConfigured();

            Assert.Null(AppDomain.CurrentDomain.GetData(NunitRunner.RunMarker));
        }
    }
}
