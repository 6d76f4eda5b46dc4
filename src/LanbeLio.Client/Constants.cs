using System;
using FENDALIO.UIHelper.Helpers;
using FENDALIO.Utilities.Helper;
using FENDALIO.SystemConfiguration;

namespace LanbeLio.Client
{
    /// <summary>
    /// Holds the client's shared names and enums. Public consts are copied into every assembly that
    /// references them at build time, so changing one needs those assemblies rebuilt. The static
    /// readonly fields are read once, when the class is first used; a later change to TEMP is not
    /// seen, and TEMP_DIR is null if TEMP is not set.
    /// </summary>
    public class Constants
    {
        #region Constants

        /// <summary>
        /// The &amp; marks the next letter, D, as the menu's access key. A literal ampersand in the
        /// caption would have to be written as &amp;&amp;.
        /// </summary>
        public const string LANBELIO_MENU_CAPTION = "Market &Data";

        public const string CIQKEYS_ExecuteUndo = "CIQKEYS_ExecuteUndo";

        ///<summary>
        ///Id of UI settings record to be stored in settings file.
        ///</summary>
        public const string UI_SETTINGS_ID = "GeneralUISettings";

        /// <summary>
        /// MELMEFEN User Agent string.
        /// </summary>
        public const string UserAgent = "MELMEFEN Office Plug-In";

        /// <summary>
        /// The name of the local settings cache file for the mso plugin
        /// </summary>
        public const string SETTINGS_XML_NAME = "Settings.xml";

        /// <summary>
        /// The name of the local cache file that stores the last saved contents of an FB / CB form
        /// </summary>
        public const string SAVED_FORM_PROPERTIES_XML_NAME = "formProperties.xml";

        /// <summary>
        /// Local file name of the XML file that contains IntegrationTestSettings for Integration Test automation scenarios
        /// </summary>
        public const string INTEGRATION_TEST_SETTINGS_XML_NAME = "integrationTestSettings.xml";

        /// <summary>
        /// The name of the local expense cache file
        /// </summary>
        public const string EXPENSE_TXT_NAME = "expense.txt";

        /// <summary>
        /// The name of the local "fast user switching" flag file
        /// </summary>
        public const string FAST_USER_SWITCHING_NAME = "fast.xml";

        /// <summary>
        /// The name of the merged formulas cache file.
        /// </summary>
        public const string MERGED_FORMULAS_XML_NAME = "mergedformulas.xml";

        /// <summary>
        /// The name of the public formulas cache file.
        /// </summary>
        public const string PUBLIC_FORMULAS_XML_NAME = "formulas.xml";

        /// <summary>
        /// The name of the proprietary formulas cache file.
        /// </summary>
        public const string PROP_FORMULAS_XML_NAME = "propformulas.xml";

        /// <summary>
        /// The name of the menu file.
        /// </summary>
        public const string MENU_XML_NAME = "menu.xml";

        /// <summary>
        /// The name of the stored clipboard chain (marshalled object) used in InstallHealth
        /// </summary>
        public const string CLIPBOARD_CHAIN_REPAIR_BIN_NAME = "clipboardChain.bin";

        /// <summary>
        /// The name of the AppData folder for the base MELMEFENPlugin (old version - Exel only)
        /// </summary>
        public const string OLD_APPDATA_DIR = @"LanbeLio\Excel Plug-in";

        /// <summary>
        /// The default PermanentUserData subfolder -- used for locking the application data folder to a particular user
        /// </summary>
        public const string OFFICE_PERMANENTUSERDATALOCAL_DIR = "PermanentUserData";
        
        /// <summary>
        /// The name of the outlook AppData folder for the base MELMEFENPlugin in .... /Application Data/LanbeLio/Outlook Add-in
        /// </summary>
        public const string OUTLOOK_APPDATA_DIR = @"LanbeLio\Outlook Add-in";

        /// <summary>
        /// The AppData folder for the base MELMEFENPlugin.
        /// we are using FormulaBuilder so that we don't need to upgrade old installs -- there is no movement of data between releases
        /// </summary>       
        public static readonly string OFFICE_APPDATA_DIR = string.Concat(UserData.UserLocalAppDataDirectory , @"\Formula Builder");

        /// <summary>
        /// The TEMP folder of the current environment.
        /// </summary>
        public static readonly string TEMP_DIR = Environment.GetEnvironmentVariable("TEMP");

        /// <summary>
        /// Default folder name of Settings subfolder.
        /// </summary>
        public const string SETTINGS_DIR_NAME = "Settings";

        /// <summary>
        /// Name of meta data folder.
        /// </summary>
        public const string META_DATA_DIR_NAME = "MetaData";

        /// <summary>
        /// Name of Custom Workbooks folder.
        /// </summary>
        public const string CUSTOM_WORKBOOKS_DIR_NAME = "CustomWorkbooks";

        /// <summary>
        /// Name of subfolder to cache temp images to.
        /// </summary>
        public const string TEMP_IMAGE_DIR_NAME = "TempImage";

        /// <summary>
        /// The temp folder where chart templates will be written to before publishing.
        /// </summary>
        public const string TEMP_CHART_TEMPLATES_DIR_NAME = "TempChartTemplates";

        /// <summary>
        /// Name of FB form cache folder
        /// </summary>
        public const string FORMULA_BUILDER_DIR_NAME = "FormulaBuilder";

        /// <summary>
        /// Name of CB form cache folder
        /// </summary>
        public const string CHART_BUILDER_DIR_NAME = "ChartBuilder";

        /// <summary>
        /// Name of the metric tree folder
        /// </summary>
        public const string METRIC_TREES_DIR_NAME = "MetricTrees";

        /// <summary>
        /// Name of the content library folder.
        /// </summary>
        public const string CONTENT_LIBRARY_DIR_NAME = "ContentLibrary";

        /// <summary>
        /// Version("7.0") leaves Build and Revision at -1, so it compares below "7.0.0". A check
        /// such as installed &gt;= this is true for 7.0.0 and for 7.0. This field is not readonly,
        /// so any code can reassign it for the whole process.
        /// </summary>
        public static System.Version EXCEL_OFFICE_PLUGIN_TRANSITION_VERSION = new System.Version("7.0");

        public const MsoVersion MINIMUM_SUPPORTED_OFFICE_VERSION = MsoVersion.mso11;

        /// <summary>
        /// Registry location for storing state information.
        /// </summary>
        public const string APPDATA_ROOT_KEY = @"Software\LanbeLio";

        /// <summary>
        /// Registry name for storing state information for the client.  This is the legacy info DB regkey name
        /// for this machine.  On startup the plugin will migrate data to AppData from the registry.
        /// </summary>
        public const string OFFICE_APPDATA_KEY_NAME = @"Office Plug-in";

        /// <summary>
        /// Registry location for storing general state information for the client and is critical to keep it the same across versions of the plugin
        /// <fyi>The key name has been changed to "Office Plug-in" for MELMEFEN 4.3 release.</fyi>
        /// </summary>
        public const string OFFICE_APPDATA_FULL_KEY = @"Software\LanbeLio\Office Plug-in";

        /// <summary>
        /// Registry name for storing state information for outlook.
        /// </summary>
        public const string OUTLOOK_APPDATA_KEY_NAME = "Outlook Add-in";

        /// <summary>
        /// Registry location for storing outlook state information in (has to be a different location in reg than for the Excel Add-In).
        /// Here we encode to Software\LanbeLio\Outlook Add-in.
        /// </summary>
        public const string OUTLOOK_APPDATA_FULL_KEY = @"Software\LanbeLio\Outlook Add-in";

        /// <summary>
        /// The installation-related[IIS feed url and sync client] values for the client (stored in HK_LM)
        /// Here we encode the full reg path to key: Software\LanbeLio\Setup.  
        /// Here we encode the full reg path to key: Software\LanbeLio\Outlook Add-in Setup.  
        /// </summary>
        public const string OFFICE_SETUP_KEY = @"Software\LanbeLio\Setup";
        /// <summary>
        /// Kept separate from OFFICE_SETUP_KEY, so Outlook and Office setup values are stored under
        /// different keys and cannot overwrite each other.
        /// </summary>
        public const string OUTLOOK_SETUP_KEY = @"Software\LanbeLio\Outlook Add-in Setup";

        /// <summary>
        /// The name of the key-value pair for templates regkey entry -- UNUSED.  
        /// </summary>
        public const string TEMPLATES_KEYVALUE_NAME = "templatesdir";

        /// <summary>
        /// The name of the key-value pair for temp image regkey entry
        /// </summary>
        public const string TEMPIMAGEDIR_KEYVALUE_NAME = "tempimagedir";

        /// <summary>
        /// The name of the key-value pair for app path for registry entry
        /// </summary>
        public const string INSTALL_PATH_KEYVALUE_NAME = "InstallPath";

        /// <summary>
        /// The name of the key-value pair for "IsQuickKeyEnabled" registry entry
        /// </summary>
        public const string REGISTRYKEY_ISQUICKKEYENABLED = "IsQuickKeyEnabledReadOnly";

        /// <summary>
        /// The name of the key to the folder where user profiles are stored
        /// </summary>
        public const string PROFILE_LIST_KEY_SUBPATH = @"Software\Microsoft\Windows NT\CurrentVersion\ProfileList";

        /// <summary>
        /// The name of the key root of the uninstall process.
        /// </summary>
        public const string WIN_UNINSTALL_KEY_SUBPATH = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>
        /// The name of the key for all the Microsoft Apps installed on machine
        /// </summary>
        public const string OFFICE_KEY_SUBPATH = @"Software\Microsoft\Office";

        /// <summary>
        /// The name of the class name for Ribbon Manager
        /// Here we encode to MELMEFENExcelPluginNet.RibbonManager
        /// </summary>
        public const string OFFICE_RIBBON_MGR_CLASS_NAME = "MELMEFENExcelPluginNet.RibbonManager";

        /// <summary>
        /// The name of the class name for Ribbon Manager for outlook
        /// Here we encode to MELMEFENOutlookPluginNet.RibbonManager
        /// </summary>
        public const string OUTLOOK_RIBBON_MGR_CLASS_NAME = "MELMEFENOutlookPluginNet.RibbonManager";

        /// <summary>
        /// The uri for client support (email)
        /// </summary>
        public const string CONTACT_CLIENT_SUPPORT_URL = "mailto:support@plugin-vendor.example";

        public const string PLUGIN_LOCATION_LOOKUP_CLASS = "MELMEFENAddin.Connect";

        public const string PIM_TEMP_DIR_NAME = "CIQTEMP";

        /// <summary>
        /// The name of the folder where the holidays file is stored
        /// </summary>
        public const string HOLIDAYS_DIR_NAME = "holidays";

        /// <summary>
        /// The regkey for the SyncFramework key where we have utilities to virtualize the MELMEFEN MapInfo cache.
        /// </summary>
        public const string SYNC_FRAMEWORK_KEY_SUBPATH = @"Software\Microsoft\Microsoft Sync Framework\";

        /// <summary>
        /// Name of the MELMEFEN MapInfo sync process. We use this to start the process in a virtualized context.
        /// </summary>
        public const string SYNC_PROCESS_NAME = "empowerSync";

        /// <summary>
        /// progid for MapsAPI
        /// </summary>
        public const string EMPOWER_PROGID = "empowerE.AddinModule";

        /// <summary>
        ///  KeyValue settings.  DIRNAME for installer data.
        /// </summary>
        public const string OLD_APPDATA_ROOT_KEY = @"Software\LanbeLio";

        /// <summary>
        ///  Registry key name for old (Excel only) version of Excel Plug-in
        /// </summary>
        public const string OLD_OFFICE_APPDATA_KEY_NAME = "Excel Add-in";

        /// <summary>
        /// Registry location for storing general state information for old (Excel only) version of the Excel Plug-In. 
        /// Here we encode to Software\LanbeLio\Excel Add-in.
        /// </summary>
        public const string OLD_OFFICE_APPDATA_FULL_KEY = @"Software\LanbeLio\Excel Add-in";

        /// <summary>
        /// These user-facing messages are consts, so their text is built into every referencing
        /// assembly at compile time.
        /// </summary>
        public const string IN_EDIT_MODE_CREATE_CHART = "Please exit edit mode before trying to build a chart.";

        public const string IN_EDIT_MODE_COPY_LINK = "Please leave edit mode before trying to copy a link.";

        public const string IN_EDIT_MODE_UPLOAD_DATA = "Please leave edit mode before trying to upload data.";

        public const string IN_EDIT_MODE_REFRESH_DATA = "Please leave edit mode before trying to refresh data.";

        public const string IN_EDIT_MODE_SCREEN = "Please leave edit mode before trying to run a screen.";

        public const string IN_EDIT_MODE_EXPORT_SHORTCUTS = "Please leave edit mode before trying to export a list of shortcuts.";

        public const string IN_EDIT_MODE_NEW_WORKBOOK = "Please leave edit mode before trying to create a new workbook.";

        public const string IN_EDIT_MODE_CUSTOMIZE_WORKBOOK = "Please leave edit mode before trying to edit the custom template.";

        public const string IN_EDIT_MODE_APPLY_COLOR_PALETTE = "Please leave edit mode before trying to apply the custom color palette.";

        public const string IN_EDIT_MODE_SEARCH = "Please leave edit mode before starting a search.";

        public const string IN_EDIT_MODE_EXPENSE_CODE = "Please leave edit mode before entering an expense code.";

        public const string IN_EDIT_MODE_UNLINK = "Please leave edit mode before trying to unlink this cell.";

        /// <summary>
        /// Error codes that are not listed on the new Microsoft Office web site.
        /// </summary>
        public const uint TYPE_E_INVALIDRANGE = 0x800A03EC;

        /// <summary>
        /// These are uint because they exceed int.MaxValue. Exception.HResult is an int, so compare
        /// with unchecked((uint)ex.HResult) == TYPE_E_BADINDEX, or cast this value to int first.
        /// </summary>
        public const uint TYPE_E_BADINDEX = 0x8002000B;

        /// <summary>
        /// The two corrupted-chart codes are a pair. A check for a corrupted chart should match
        /// either value.
        /// </summary>
        public const uint TYPE_E_CORRUPTEDCHARTOFFICE2K7 = 0x81DE018A;
        public const uint TYPE_E_CORRUPTEDCHARTOFFICE2K10 = 0x84040C6C; 

        /// <summary>
        /// use mi proxy setting if not using direct access
        /// </summary>
        public const string DoNotUseMIProxy = "doNotUseMIProxy";
        /// <summary>
        /// These are compared as whole strings. A case-insensitive Contains("useMIProxy") also
        /// matches "doNotUseMIProxy", so match on equality.
        /// </summary>
        public const string UseMIProxy = "useMIProxy";
        public const string DisableProxy = "disableProxy";

        /// <summary>
        /// Same member order and values as RefreshScope (0, 1, 2). A cast between the two enums
        /// gives the matching member only while both keep this order.
        /// </summary>
        public enum DataScopeOptions
        {
            Selection = 0,

            Worksheet,

            Workbook
        }

        /// <summary>
        /// AddOrUpdate is 0, so an unset field or default(DynamicSettingOperationType) means
        /// AddOrUpdate, not Delete.
        /// </summary>
        public enum DynamicSettingOperationType
        {
            AddOrUpdate = 0,

            AddNotUpdate,
            
            Delete
        }

        /// <summary>
        /// Refresh scope.
        /// </summary>
        public enum RefreshScope
        {
            /// <summary>
            /// Mirrors DataScopeOptions value for value. Keep the two in step if either changes.
            /// </summary>
            Selection = 0,

            Worksheet,

            Workbook
        }

        /// <summary>
        /// DataTypeIds returned from general-purpose (non-schedule object)
        /// data service.
        /// </summary>
        public enum DataTypeId
        {
            /// <summary>
            /// The numbers start at 1, so default(DataTypeId), which is 0, is not a named member.
            /// The values are fixed explicitly; renumbering changes which member a received id maps
            /// to.
            /// </summary>
            Integer = 1,
            Numeric = 2,
            VarChar = 3,
            Bit = 4,
            Date = 5,
            DateTime = 6,
            Time = 7,
            /// <summary>
            /// Error is one of the ids, so an error result has to be checked before a value is read
            /// as its data type.
            /// </summary>
            Error = 8
        }

        /// <summary>
        /// Enumeration describing different refresh types
        /// (normal includes ranges)
        /// </summary>
        [Flags]
        public enum RefreshType
        {
            /// <summary>
            /// Test for None with == RefreshType.None. HasFlag(RefreshType.None) is true for every
            /// value, because x &amp; 0 == 0.
            /// </summary>
            None = 0,

            /// <summary>
            /// plain cells and ranges
            /// </summary>
            Normal = (1 << 0),

            /// <summary>
            /// plain ranges
            /// </summary>
            Range = (1 << 1),

            /// <summary>
            /// composite 3
            /// </summary>
            NormalAndRange = Normal | Range,

            /// <summary>
            /// ranges with formatting
            /// </summary>
            RangeV = (1 << 2),

            /// <summary>
            /// ranges and cells upload
            /// </summary>
            Upload = (1 << 3),

            /// <summary>
            /// Composite 7
            /// </summary>
            AllNonUpload = Normal | Range | RangeV
        };

        //Enum of Search Tree Item Types
        public enum SearchableTreeItemTypes
        {            
            /// <summary>
            /// Starts at 1, so 0 (the default) is not a valid item type.
            /// </summary>
            SearchableTreeItem = 1,
            Country = 2
        }

        /// <summary>
        /// The vendor ids are fixed and not contiguous. Enum.IsDefined or a switch is needed to
        /// reject other numbers, and 0 is not a member.
        /// </summary>
        public enum EstimatesDataVendorIds
        {
            MELMEFEN = 1,
            Reuters = 10,
            Thomson = 314
        }
        #endregion
    }
}
