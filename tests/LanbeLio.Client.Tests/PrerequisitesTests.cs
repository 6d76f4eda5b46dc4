/*
 * Writes Install values under the Sync Framework setup keys in HKEY_LOCAL_MACHINE and checks that
 * Prerequisites detects the framework and its database part. Each setup key counts as installed
 * when its own Install value is 1 or when its language subkey's value is 1. xUnit creates a new
 * instance for every test and calls Dispose afterwards, so each test starts with no Sync Framework
 * keys.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// The Sync Framework detection over Mono's registry (a 64-bit process reads the X64 keys).
    /// </summary>
    public class PrerequisitesTests : IDisposable
    {
        private const string SetupKey = @"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup";

        public void Dispose()
        {
            // This removes the whole Sync Framework tree after each test; false stops the call
            // throwing when a test created no keys.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Microsoft Sync Framework", false);
        }

        private static void SetInstall(string subKey, int value)
        {
            // CreateSubKey also creates any missing parent keys, so a nested language subkey can
            // be written directly.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SetupKey + @"\" + subKey))
            {
                key.SetValue("Install", value);
            }
        }

        [Fact]
        public void SyncFramework_IsDetected_WhenInstalled()
        {
            SetInstall("SynchronizationX64", 1);
            SetInstall("SyncServicesADOX64", 1);

            Assert.True(Prerequisites.Detect_MSSyncFW());
            Assert.True(Prerequisites.Detect_MSSyncFWDB());
        }

        [Fact]
        public void SyncFramework_IsNotDetected_WhenAbsent()
        {
            Assert.False(Prerequisites.Detect_MSSyncFW());
            Assert.False(Prerequisites.Detect_MSSyncFWDB());
        }

        [Fact]
        public void SyncFramework_IsDetected_FromTheLanguageKey_WhenTheMainKeySaysNotInstalled()
        {
            SetInstall("SynchronizationX64", 0);
            // The main key says 0 but its language subkey says 1, and this is still expected to
            // count as installed.
            SetInstall(@"SynchronizationX64\1033", 1);
            SetInstall("SyncServicesADOX64", 0);
            SetInstall(@"SyncServicesADOX64\1033", 1);

            Assert.True(Prerequisites.Detect_MSSyncFW());
            Assert.True(Prerequisites.Detect_MSSyncFWDB());
        }

        [Fact]
        public void SyncFramework_IsNotDetected_WhenNoKeySaysInstalled()
        {
            // The framework key has no language subkey at all, and the database key has one set to
            // 0, so neither route reports an install.
            SetInstall("SynchronizationX64", 0);
            SetInstall("SyncServicesADOX64", 0);
            SetInstall(@"SyncServicesADOX64\1033", 0);

            Assert.False(Prerequisites.Detect_MSSyncFW());
            Assert.False(Prerequisites.Detect_MSSyncFWDB());
        }
    }
}
