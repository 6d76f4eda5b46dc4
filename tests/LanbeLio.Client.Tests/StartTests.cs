using CommonServiceLocator;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.InternalServices.Interfaces;
using LanbeLio.Client.IO;
using LanbeLio.Client.Settings.Events;
using Microsoft.Practices.Prism.Events;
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
            Assert.Same(Logger.Default, ServiceLocator.Current.GetInstance<ILogger>());
            Assert.NotNull(ServiceLocator.Current.GetInstance<IEventAggregator>());
            Assert.NotNull(ServiceLocator.Current.GetInstance<IAuthenticationService>());
            Assert.NotNull(ServiceLocator.Current.GetInstance<IUserInteractionService>());
            Assert.IsType<FileDialogService>(ServiceLocator.Current.GetInstance<IFileDialogService>());

            string log = AddinStart.ReadLog();
            Assert.Contains("Module ClientModule: Initialized", log);
            Assert.Contains("Module OfficeUIModule: Initialized", log);
        }

        [Fact]
        public void AnEventPublishedThroughTheAggregatorReachesItsSubscriber()
        {
            object received = null;
            var settingsSaved = ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SettingsSavedEvent>();
            settingsSaved.Subscribe(payload => received = payload);

            settingsSaved.Publish("saved");

            Assert.Equal("saved", received);
        }

        [Fact]
        public void ThePasswordIsKeptEncryptedInTheRegistry()
        {
            string before = RegistryOfficeSettings.Default.Password;
            try
            {
                RegistryOfficeSettings.Default.Password = "S3cret!";

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
                {
                    string stored = (string)key.GetValue("Password");
                    Assert.NotEqual("S3cret!", stored);
                    Assert.Equal(stored, RegistryOfficeSettings.Default.EncryptedPassword);
                }
                Assert.Equal("S3cret!", RegistryOfficeSettings.Default.Password);
            }
            finally
            {
                RegistryOfficeSettings.Default.Password = before;
            }
        }
    }
}
