/*
 * Drives the reference-data, permission, menu and expense-code managers through their shared
 * Default instances against the server that ServerFixture selects, with each test starting logged
 * out over its own empty cache folder. Field initializers snapshot the global settings, SAML
 * tokens and cache-folder registry value. The constructor then repoints the cache folder and logs
 * out, and Dispose logs out and writes every snapshot back. Tests log in through PermissionsOf or
 * EnsureLogin, or force a failed login with LoginFails, before asking the managers for data. The
 * asserts check both the managers' answers and the files written to the cache folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.Menus;
using LanbeLio.Client.Permissions;
using LanbeLio.Client.SAML;
using LanbeLio.Client.Services;
using LanbeLio.Excel.External;
using Microsoft.Win32;
using ProtoBuf;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// Reference data (plug-in utilities, functionality permissions, menus) and expense codes, through the managers
    /// that the start initialized, against the LanbeLio server stand-in. The cache folder (FormulaBuilderMetadata)
    /// is a fresh folder of each test.
    /// </summary>
    [Collection("LanbeLio server")]
    public class RefDataTests : IDisposable
    {
        /// <summary>
        /// This is the permissions cache file, kept inside the per-test metadata folder, which the
        /// tests read, overwrite and check for.
        /// </summary>
        private const string PermissionsFileName = "functionalitypermissionrefdata.bin";
        /// <summary>
        /// Registry value under the Office app-data key that names the cache folder; the
        /// constructor points it at _metadata.
        /// </summary>
        private const string MetadataValueName = "FormulaBuilderMetadata";

        // the token endpoint and the client of users.xml, as the stand-in gives them in the plug-in utilities
        private static readonly string AccessTokenUrl = "https://" + ServerFixture.Root + "/MELMEFENDotNet/oauth/token";
        /// <summary>
        /// Base64 of the UTF-8 client id and secret joined by a colon, the form of an HTTP Basic
        /// authorization value; the plug-in utilities must return exactly this string.
        /// </summary>
        private static readonly string AccessTokenHeader = Convert.ToBase64String(Encoding.UTF8.GetBytes("MELMEFENExcel:excel-plugin-secret"));

        private readonly BaseLoginManager _manager = LoginManagerFactory.GetLoginManager();
        /// <summary>
        /// _permissions is the shared Default instance, so its flags and event subscribers outlive
        /// a test unless Dispose and CountCapabilitiesChanged undo them.
        /// </summary>
        private readonly OfficeItemPermissionManager _permissions = OfficeItemPermissionManager.Default;
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID gives every test its own empty
        /// cache folder under the temp path.
        /// </summary>
        private readonly string _metadata = Path.Combine(Path.GetTempPath(), @"RefDataTests\" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Field initializers run before the constructor body, so these fields capture the global
        /// state before the test changes it. A null here means the registry value did not exist,
        /// and Dispose then deletes it instead of writing it.
        /// </summary>
        private readonly object _metadataBefore = GetRegistryValue(MetadataValueName);
        private readonly string[] _serverBefore =
        {
            RegistryOfficeSettings.Default.XMLRoot, RegistryOfficeSettings.Default.URLRoot,
            RegistryOfficeSettings.Default.Username, RegistryOfficeSettings.Default.Password
        };
        private readonly bool _samlUserBefore = RegistryOfficeSettings.Default.SP_IS_SAML_USER;
        private readonly bool _validUserBefore = CoreSettings.Instance.IsValidMELMEFENUser;
        private readonly bool _loggedInBefore = CoreSettings.Instance.IsMELMEFENLoggedIn;
        private readonly string _accessTokenUrlBefore = SAMLTokens.Default.SP_SAML_Excel_AT_URL;
        private readonly string _accessTokenHeaderBefore = SAMLTokens.Default.SP_SAML_Excel_AT_AuthorizationHeader;
        private readonly bool _capabilitiesChangedBefore = OfficeItemPermissionManager.Default.CapabilitiesChanged;
        private readonly bool _authorizationFailureBefore = OfficeItemPermissionManager.Default.AuthorizationFailureDetected;

        public RefDataTests()
        {
            // The folder must exist before the managers are pointed at it, because tests write
            // cache files into it directly.
            Directory.CreateDirectory(_metadata);
            SetRegistryValue(MetadataValueName, _metadata);
            // The order ends every earlier session before the test begins: choose the account,
            // drop cookies and SAML tokens, turn SAML off, then log out.
            ServerFixture.UseServer("alice", "Alice#2024");
            CookieJar.Dump();
            SAMLTokens.Default.ClearTokens();
            _manager.IsSAMLUser = false;
            _manager.Logout(true);
        }

        public void Dispose()
        {
            // The session ends before any snapshot is restored, so the restored values are the
            // last ones written.
            _manager.Logout(true);
            _manager.IsSAMLUser = _samlUserBefore;
            RegistryOfficeSettings.Default.SP_IS_SAML_USER = _samlUserBefore;
            SAMLTokens.Default.ClearTokens();
            SAMLTokens.Default.SP_SAML_Excel_AT_URL = _accessTokenUrlBefore;
            SAMLTokens.Default.SP_SAML_Excel_AT_AuthorizationHeader = _accessTokenHeaderBefore;
            CoreSettings.Instance.IsValidMELMEFENUser = _validUserBefore;
            CoreSettings.Instance.IsMELMEFENLoggedIn = _loggedInBefore;
            // Save persists the restored login flags to the settings store, not just to memory.
            CoreSettings.Instance.Save();
            _permissions.AuthorizationFailureDetected = _authorizationFailureBefore;
            _permissions.CapabilitiesChanged = _capabilitiesChangedBefore;
            RegistryOfficeSettings.Default.XMLRoot = _serverBefore[0];
            RegistryOfficeSettings.Default.URLRoot = _serverBefore[1];
            RegistryOfficeSettings.Default.Username = _serverBefore[2];
            RegistryOfficeSettings.Default.Password = _serverBefore[3];
            // A null snapshot deletes the value rather than writing it, and the recursive delete
            // removes every cache file the test left.
            SetRegistryValue(MetadataValueName, _metadataBefore);
            Directory.Delete(_metadata, true);
        }

        // plug-in utilities

        [Fact]
        public void PluginUtilitiesComeFromTheServer()
        {
            // Login must succeed first, because the same request throws without it, as the next
            // test shows.
            Assert.True(_manager.EnsureLogin());

            XmlDocument utilities = RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.PluginUtilities, RefDataManager.DataRefreshMode.CheckValid);

            // Both values are read from fixed element paths under the Response root of the
            // returned document.
            Assert.Equal(AccessTokenUrl, utilities.SelectSingleNode("/Response/SP_SAML_Excel_AT_URL").InnerText);
            Assert.Equal(AccessTokenHeader, utilities.SelectSingleNode("/Response/SP_SAML_Excel_AT_AuthorizationHeader").InnerText);
        }

        [Fact]
        public void PluginUtilitiesNeedALoggedInUser()
        {
            LoginFails();

            // With no session the request throws InvalidOperationException instead of returning
            // null, unlike the menu request in UserNotLoggedInWithNoMenusCachedGetsNone.
            Assert.Throws<InvalidOperationException>(() =>
                RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.PluginUtilities, RefDataManager.DataRefreshMode.CheckValid));
        }

        [Theory]
        [InlineData("carol", "Carol#2024", true)]
        [InlineData("alice", "Alice#2024", false)]
        public void OnlyASamlLoginReadsTheAccessTokenUrlAndHeaderFromThePluginUtilities(string username, string password, bool saml)
        {
            ServerFixture.UseServer(username, password);
            // Both token fields are cleared first, so any value seen afterwards was written by
            // this login. The carol account logs in as SAML and alice does not, and the non-SAML
            // login must leave both fields null.
            SAMLTokens.Default.SP_SAML_Excel_AT_URL = null;
            SAMLTokens.Default.SP_SAML_Excel_AT_AuthorizationHeader = null;

            Assert.True(_manager.EnsureLogin());

            Assert.Equal(saml, _manager.IsSAMLUser);
            Assert.Equal(saml ? AccessTokenUrl : null, SAMLTokens.Default.SP_SAML_Excel_AT_URL);
            Assert.Equal(saml ? AccessTokenHeader : null, SAMLTokens.Default.SP_SAML_Excel_AT_AuthorizationHeader);
        }

        // functionality permissions

        [Fact]
        public void PermissionsOfALoggedInUserComeFromTheServerAndAreWrittenToDisk()
        {
            int changed = CountCapabilitiesChanged(() => PermissionsOf("alice", "Alice#2024"));

            // Exactly one CapabilitiesChanged event is expected when an empty folder first
            // receives permissions.
            Assert.Equal(1, changed);
            Assert.True(_permissions.CapabilitiesChanged);
            Assert.True(_permissions.UserHasCapabilityFlagSetTo1(OfficeCapability.EnhancedUsageTrackingEnabled));
            // The DTS checks follow the stored EstimatesCapabilitiesDTS set {1, 2}, which holds 2
            // but not 3. CheckFP(3) is true because 3 lies in the functionality permissions 0
            // through 17.
            Assert.True(_permissions.CheckDTS(2));
            Assert.False(_permissions.CheckDTS(3));
            Assert.True(_permissions.CheckFP(3));
            OfficePermissions onDisk = ReadPermissionsFile();
            // Sets are compared after sorting, so their order in the file does not matter;
            // Enumerable.Range(0, 18) yields 0 through 17.
            Assert.Equal(Enumerable.Range(0, 18), onDisk.FunctionalityPermissions.OrderBy(i => i));
            Assert.Equal(new[] { (int)OfficeCapability.EnhancedUsageTrackingEnabled }, onDisk.Capabilities);
            Assert.Equal(new[] { 1, 2 }, onDisk.EstimatesCapabilitiesDTS.OrderBy(i => i));
        }

        [Fact]
        public void PermissionsLikeTheOnesOnDiskChangeNothing()
        {
            PermissionsOf("alice", "Alice#2024");
            DateTime written = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // A known write time is stamped on the file, so the last assert can tell whether
            // Refresh rewrote it.
            File.SetLastWriteTimeUtc(PermissionsFile, written);

            // Refreshing to identical permissions must raise no event, clear the changed flag and
            // leave the file untouched.
            int changed = CountCapabilitiesChanged(() => _permissions.Refresh());

            Assert.Equal(0, changed);
            Assert.False(_permissions.CapabilitiesChanged);
            Assert.Equal(written, File.GetLastWriteTimeUtc(PermissionsFile));
        }

        [Fact]
        public void AnotherUsersPermissionsReplaceTheOnesOnDisk()
        {
            PermissionsOf("alice", "Alice#2024");
            // Logging out between the two users makes PermissionsOf perform a real second login as
            // bob.
            _manager.Logout(true);

            int changed = CountCapabilitiesChanged(() => PermissionsOf("bob", "Bob#2024"));

            Assert.Equal(1, changed);
            Assert.True(_permissions.UserHasPermission(OfficeFunctionalityItem.Charting));
            Assert.False(_permissions.UserHasPermission(OfficeFunctionalityItem.Screening));
            // bob's set {0, 1, 4} replaces alice's 0 through 17 entirely rather than merging with
            // it, and his capability list is empty.
            Assert.Equal(new[] { 0, 1, 4 }, ReadPermissionsFile().FunctionalityPermissions.OrderBy(i => i));
            Assert.Empty(ReadPermissionsFile().Capabilities);
        }

        [Fact]
        public void PermissionsTheServerRefusesAreAnAuthorizationFailure()
        {
            Assert.True(_manager.EnsureLogin());
            // Changing the stored password after the login makes the server refuse the permission
            // request that Refresh sends.
            RegistryOfficeSettings.Default.Password = "Alice#2023";
            // The flag is cleared first, so the assert proves that Refresh is what set it.
            _permissions.AuthorizationFailureDetected = false;

            _permissions.Refresh();

            Assert.True(_permissions.AuthorizationFailureDetected);
            // After a refusal, no permissions are held in memory and no cache file is written.
            Assert.Null(RefDataManager.Default.GetRefData<OfficePermissions>(RefDataType.OfficeItemPermissions));
            Assert.False(File.Exists(PermissionsFile));
        }

        [Fact]
        public void UserNotLoggedInGetsThePermissionsOnDisk()
        {
            // A real login comes first, so the result shows the disk file replacing the server
            // set: ExcelData, held here, is gone after the refresh.
            PermissionsOf("alice", "Alice#2024");
            Assert.True(_permissions.UserHasExcelDataPermission());
            _manager.Logout(true);
            var onDisk = new OfficePermissions();
            onDisk.AddFunctionalityPermissions(OfficeFunctionalityItem.Charting);
            onDisk.Capabilities.Add((int)OfficeCapability.EnhancedUsageTrackingEnabled);
            // This overwrites the cache with a hand-made set holding only Charting and one
            // capability, in the protobuf format the manager reads.
            using (FileStream file = File.Create(PermissionsFile))
            {
                Serializer.Serialize(file, onDisk);
            }
            LoginFails();

            _permissions.Refresh();

            // AlwaysOn is expected even though the file does not list it.
            Assert.True(_permissions.UserHasAll(OfficeFunctionalityItem.AlwaysOn, OfficeFunctionalityItem.Charting));
            Assert.False(_permissions.UserHasPermission(OfficeFunctionalityItem.ExcelData));
            Assert.False(_permissions.UserHasExcelDataPermission());
            Assert.True(_permissions.UserHasCapabilityFlagSetTo1(OfficeCapability.EnhancedUsageTrackingEnabled));
        }

        [Fact]
        public void UserNotLoggedInWithNoPermissionsOnDiskGetsTheDefaults()
        {
            LoginFails();

            _permissions.Refresh();

            // With no login and no file, the 18 DefaultItems are granted, the three items below
            // are not, and nothing is written to disk.
            Assert.True(_permissions.UserHasAll(DefaultItems));
            Assert.True(_permissions.UserHasNone(OfficeFunctionalityItem.ShortcutKeys, OfficeFunctionalityItem.CapMailingList, OfficeFunctionalityItem.ExcelPluginLogin));
            Assert.False(_permissions.UserHasCapabilityFlagSetTo1(OfficeCapability.EnhancedUsageTrackingEnabled));
            Assert.False(File.Exists(PermissionsFile));
        }

        [Fact]
        public void UnreadablePermissionsOnDiskAreDeletedAndTheDefaultsUsed()
        {
            // These bytes do not deserialize as OfficePermissions. Refresh must delete the file
            // and fall back to the defaults without throwing.
            File.WriteAllBytes(PermissionsFile, new byte[] { 0x0F, 0xFF, 0xFF });
            LoginFails();

            _permissions.Refresh();

            Assert.False(File.Exists(PermissionsFile));
            Assert.True(_permissions.UserHasAll(DefaultItems));
        }

        // permission rules, over bob's permissions (AlwaysOn, ExcelData, Charting)

        [Fact]
        public void UserHasAllOnlyWhenEveryItemIsPermitted()
        {
            PermissionsOf("bob", "Bob#2024");

            Assert.True(_permissions.UserHasAll(OfficeFunctionalityItem.ExcelData, OfficeFunctionalityItem.Charting));
            Assert.False(_permissions.UserHasAll(OfficeFunctionalityItem.ExcelData, OfficeFunctionalityItem.Screening));
            // An empty list counts as all permitted, while a null array throws
            // ArgumentNullException.
            Assert.True(_permissions.UserHasAll());
            Assert.Throws<ArgumentNullException>(() => _permissions.UserHasAll(null));
        }

        [Fact]
        public void UserHasAnyWhenOneItemIsPermitted()
        {
            PermissionsOf("bob", "Bob#2024");

            Assert.True(_permissions.UserHasAny(OfficeFunctionalityItem.Screening, OfficeFunctionalityItem.Charting));
            Assert.False(_permissions.UserHasAny(OfficeFunctionalityItem.Screening, OfficeFunctionalityItem.XLTemplates));
            // With no items there is nothing to match, so UserHasAny is false, the opposite of
            // UserHasAll.
            Assert.False(_permissions.UserHasAny());
            Assert.Throws<ArgumentNullException>(() => _permissions.UserHasAny(null));
        }

        [Fact]
        public void UserHasNoneOnlyWhenNoItemIsPermitted()
        {
            PermissionsOf("bob", "Bob#2024");

            Assert.True(_permissions.UserHasNone(OfficeFunctionalityItem.Screening, OfficeFunctionalityItem.XLTemplates));
            Assert.False(_permissions.UserHasNone(OfficeFunctionalityItem.Screening, OfficeFunctionalityItem.Charting));
            // UserHasNone over no items is true, matching UserHasAll and opposite to UserHasAny.
            Assert.True(_permissions.UserHasNone());
            Assert.Throws<ArgumentNullException>(() => _permissions.UserHasNone(null));
        }

        [Fact]
        public void CapabilityPairIsEnabledWithTheCapabilityAndWithoutTheAntiCapability()
        {
            PermissionsOf("bob", "Bob#2024");

            // A pair is enabled only when the first item is permitted and the second is not.
            // Charting without Screening gives true; both permitted, or the first item missing,
            // gives false.
            Assert.True(_permissions.CheckCapabilityPairEnabled(OfficeFunctionalityItem.Charting, OfficeFunctionalityItem.Screening));
            Assert.False(_permissions.CheckCapabilityPairEnabled(OfficeFunctionalityItem.Charting, OfficeFunctionalityItem.ExcelData));
            Assert.False(_permissions.CheckCapabilityPairEnabled(OfficeFunctionalityItem.Screening, OfficeFunctionalityItem.XLTemplates));
            Assert.False(_permissions.CheckCapabilityPairEnabled(OfficeFunctionalityItem.Screening, OfficeFunctionalityItem.Charting));
        }

        // menus

        [Fact]
        public void MenusComeFromTheServerAndAreCachedOnDisk()
        {
            Assert.True(_manager.EnsureLogin());
            RefDataManager.Default.ForceRefresh(RefDataType.Menu);

            MenuManager.Default.SetRuleSet(0, true);

            // Items come back in the order the server sends them, not sorted.
            Assert.Equal(new[] { "USD", "EUR", "JPY", "REP" }, Values(MenuManager.Default.GetItemsForControl(ControlId.MELMEFENCurrencyTypes)));
            Assert.Equal(new[] { "FY", "FQ", "FH", "LTM" }, Values(MenuManager.Default.GetItemsForControl(ControlId.MELMEFENTimePeriods)));
            var cached = new XmlDocument();
            // The fetched menu XML is also saved in the cache folder, where rule set 0 holds three
            // Control elements.
            cached.LoadXml(File.ReadAllText(Path.Combine(_metadata, Constants.MENU_XML_NAME)));
            Assert.Equal(3, cached.SelectNodes("//MenuSet[@id='0']/Control").Count);
        }

        [Fact]
        public void RuleSetRemovesItsItems()
        {
            Assert.True(_manager.EnsureLogin());
            RefDataManager.Default.ForceRefresh(RefDataType.Menu);
            MenuManager.Default.SetRuleSet(0, true);
            // Items are loaded under rule set 0 first, so the asserts below check a switch away
            // from an already loaded set.
            MenuManager.Default.GetItemsForControl(ControlId.MELMEFENCurrencyTypes);
            try
            {
                // Rule set 1 removes JPY from the currencies and FH and LTM from the time periods,
                // and it gives the period-type control FY and CY.
                MenuManager.Default.SetRuleSet(1);

                Assert.Equal(new[] { "USD", "EUR", "REP" }, Values(MenuManager.Default.GetItemsForControl(ControlId.MELMEFENCurrencyTypes)));
                Assert.Equal(new[] { "FY", "FQ" }, Values(MenuManager.Default.GetItemsForControl(ControlId.MELMEFENTimePeriods)));
                Assert.Equal(new[] { "FY", "CY" }, Values(MenuManager.Default.GetItemsForControl(ControlId.MELMEFENPeriodType)));

                // an older load of rule set 0 that finishes late does not stop the switch back to it
                MenuManager.Default.GetData(0, RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.Menu));
                MenuManager.Default.SetRuleSet(0);
                Assert.Equal(new[] { "USD", "EUR", "JPY", "REP" }, Values(MenuManager.Default.GetItemsForControl(ControlId.MELMEFENCurrencyTypes)));
            }
            finally
            {
                // This restores rule set 0 on the shared MenuManager even if an assert fails, so
                // later tests do not start under rule set 1.
                MenuManager.Default.SetRuleSet(0);
            }
        }

        [Fact]
        public void ControlWithoutAMenuHasNoItems()
        {
            Assert.True(_manager.EnsureLogin());
            RefDataManager.Default.ForceRefresh(RefDataType.Menu);

            MenuManager.Default.SetRuleSet(0, true);

            // A control with no menu yields null, not an empty collection.
            Assert.Null(MenuManager.Default.GetItemsForControl(ControlId.SecurityType));
        }

        [Fact]
        public void UserNotLoggedInGetsTheMenusCachedOnDisk()
        {
            // The cached menu holds only CHF under control id 11, and the assert reads it back as
            // the currency list. That proves the menus came from this file.
            File.WriteAllText(Path.Combine(_metadata, Constants.MENU_XML_NAME),
                @"<Response><MenuSet id=""0""><Control id=""11""><Item id=""7"" display=""Swiss Franc"" sortorder=""1"">CHF</Item></Control></MenuSet></Response>");
            LoginFails();
            // The forced refresh runs after the failed login, so only the disk copy can supply the
            // menus.
            RefDataManager.Default.ForceRefresh(RefDataType.Menu);

            MenuManager.Default.SetRuleSet(0, true);

            Assert.Equal(new[] { "CHF" }, Values(MenuManager.Default.GetItemsForControl(ControlId.MELMEFENCurrencyTypes)));
        }

        [Fact]
        public void UserNotLoggedInWithNoMenusCachedGetsNone()
        {
            LoginFails();

            // With no login and no cached file, the menu request returns null, whereas the plug-in
            // utilities throw in the same state.
            Assert.Null(RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.Menu, RefDataManager.DataRefreshMode.Force));
        }

        // expense codes

        [Theory]
        [InlineData("EXP-1 EXP-2 EXP-3", "EXP-300 EXP-3 EXP-2 EXP-1")]
        [InlineData("EXP-1 EXP-2 EXP-3 EXP-4 EXP-5 EXP-6",
                    "EXP-300 EXP-6 EXP-5 EXP-4 EXP-3 --------------- EXP-1 EXP-2 EXP-3 EXP-300 EXP-4 EXP-5 EXP-6")]
        public void ExpenseCodesAreKeptMostRecentFirstAndAfterANewStart(string added, string properList)
        {
            // The test starts from an empty saved list, so earlier tests leave no codes behind.
            ExpenseCodeManager.Default.Save(new string[0]);
            try
            {
                foreach (string code in added.Split(' '))
                {
                    ExpenseCodeManager.Default.AddExpenseCode(code);
                }
                // Setting EXP-300 makes it the current code and puts it at the front of the recent
                // list.
                ExpenseCodeManager.Default.SetExpenseCode("EXP-300");

                Assert.Equal("EXP-300", ExpenseCodeManager.Default.GetExpenseCode());
                // With four codes the list is simply most recent first. With seven it shows the
                // five most recent, a dashed separator, then all seven in ordinal string order,
                // where EXP-300 sorts between EXP-3 and EXP-4.
                Assert.Equal(properList.Split(' '), ExpenseCodeManager.Default.GetProperExpenseCodeList());

                // the host disconnects the add-in, and a new start reads the codes again
                string[] recentFirst = ExpenseCodeManager.Default.ExpenseCodes.ToArray();
                Array custom = new object[0];
                // A host-shutdown disconnection must keep the codes, so that the fresh Initialize
                // reads back the same recent-first order.
                new MELMEFENAddin.Connect().OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                ExpenseCodeManager.Initialize(new ExcelExpenseCodeProvider());
                Assert.Equal(recentFirst, ExpenseCodeManager.Default.ExpenseCodes);
            }
            finally
            {
                // Clearing and saving an empty list in finally stops a failed run from leaking
                // codes into other tests.
                ExpenseCodeManager.Default.ClearCurrentExpenseCode();
                ExpenseCodeManager.Default.Save(new string[0]);
            }
        }

        [Fact]
        public void AnExpenseCodeIsRequiredOnlyWhereThePermissionsMakeItMandatory()
        {
            // No current code is set, so the result rests only on each user's permissions. alice's
            // permissions do not require a code, while dave's do until EXP-7 is set.
            ExpenseCodeManager.Default.ClearCurrentExpenseCode();
            PermissionsOf("alice", "Alice#2024");
            Assert.True(ExpenseCodeManager.Default.EnsureExpenseCodeIfRequired());
            _manager.Logout(true);

            PermissionsOf("dave", "Dave#2024");
            Assert.False(ExpenseCodeManager.Default.EnsureExpenseCodeIfRequired());
            ExpenseCodeManager.Default.SetExpenseCode("EXP-7");
            Assert.True(ExpenseCodeManager.Default.EnsureExpenseCodeIfRequired());

            _manager.Logout(true);
            // Logging out clears the current expense code.
            Assert.Null(ExpenseCodeManager.Default.GetExpenseCode());
        }

        /// <summary>
        /// These are the 18 items a user gets with no login and no cache file, as the
        /// default-permission tests expect.
        /// </summary>
        private static readonly OfficeFunctionalityItem[] DefaultItems =
        {
            OfficeFunctionalityItem.AlwaysOn, OfficeFunctionalityItem.ExcelData, OfficeFunctionalityItem.XLTemplates,
            OfficeFunctionalityItem.Screening, OfficeFunctionalityItem.Charting, OfficeFunctionalityItem.PresCenterCopyPaste,
            OfficeFunctionalityItem.PropData, OfficeFunctionalityItem.FinancialsSearch, OfficeFunctionalityItem.ExpenseCode,
            OfficeFunctionalityItem.PlatformLinks, OfficeFunctionalityItem.UpdateNotification, OfficeFunctionalityItem.FormulaLookup,
            OfficeFunctionalityItem.ContentLibrary, OfficeFunctionalityItem.TableOfContents, OfficeFunctionalityItem.ShortcutKeysSettingsForm,
            OfficeFunctionalityItem.PPTTemplate, OfficeFunctionalityItem.PopupSettingsForm, OfficeFunctionalityItem.PresCenterGroups
        };

        private string PermissionsFile
        {
            get { return Path.Combine(_metadata, PermissionsFileName); }
        }

        /// <summary>
        /// Logs in as <paramref name="username"/> and refreshes the permissions from the server.
        /// </summary>
        private void PermissionsOf(string username, string password)
        {
            // Login must succeed before Refresh, which loads the permissions of the session just
            // opened.
            ServerFixture.UseServer(username, password);
            Assert.True(_manager.EnsureLogin());
            _permissions.Refresh();
        }

        /// <summary>
        /// A login with a wrong password: the user is then neither logged in nor valid.
        /// </summary>
        private void LoginFails()
        {
            // A wrong stored password makes EnsureLogin fail, and the extra assert checks that no
            // earlier session still counts as logged in.
            RegistryOfficeSettings.Default.Password = "Alice#2023";
            Assert.False(_manager.EnsureLogin());
            Assert.False(CoreSettings.Instance.IsMELMEFENLoggedIn);
        }

        private int CountCapabilitiesChanged(Action action)
        {
            int changed = 0;
            EventHandler count = (sender, e) => changed++;
            // The handler is removed in finally, so it never stays attached to the shared manager,
            // even when the action throws.
            _permissions.CapabilitiesChangedEvent += count;
            try
            {
                action();
            }
            finally
            {
                _permissions.CapabilitiesChangedEvent -= count;
            }
            return changed;
        }

        private OfficePermissions ReadPermissionsFile()
        {
            using (FileStream file = File.OpenRead(PermissionsFile))
            {
                // The cache file is read with the same protobuf-net serializer the tests use to
                // write it.
                return Serializer.Deserialize<OfficePermissions>(file);
            }
        }

        private static string[] Values(MenuItemCollection items)
        {
            // Collection order is kept, so the asserts check the order as well as the values.
            return items.Cast<MenuItem>().Select(item => item.Value).ToArray();
        }

        private static object GetRegistryValue(string name)
        {
            // CreateSubKey opens the key or creates it, so reading never fails on a missing key,
            // and a missing value comes back as null.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
            {
                return key.GetValue(name);
            }
        }

        private static void SetRegistryValue(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
            {
                // A null value, saved when nothing existed before, is deleted; false stops
                // DeleteValue throwing if the value is already gone.
                if (value == null)
                {
                    key.DeleteValue(name, false);
                }
                else
                {
                    key.SetValue(name, value);
                }
            }
        }
    }
}
