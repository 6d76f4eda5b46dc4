/*
 * Reads and writes the add-in's per-user settings as values of one registry key under
 * HKEY_CURRENT_USER. Each getter calls Get, which opens the key, reads one value and converts it
 * to the property's type. Get returns the property's default when the key or value is absent.
 * Setters call Set, which creates the key if needed. Nothing is cached, so every access reaches
 * the registry. Flags are stored as 1 or 0, the password is encrypted, and folder settings are
 * created on disk when read.
 */
using System;
using System.IO;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities.Enums;
using LanbeLio.Client;
using Microsoft.Win32;

namespace FENDALIO.Utilities.Helper
{
    /// <summary>
    /// The add-in's settings in the registry, under HKCU\<see cref="Constants.OFFICE_APPDATA_FULL_KEY"/>;
    /// a value that is absent gives its default.
    /// </summary>
    public class RegistryOfficeSettings
    {
        private static readonly RegistryOfficeSettings _default = new RegistryOfficeSettings();

        public static RegistryOfficeSettings Default
        {
            get { return _default; }
        }

        public string Username
        {
            get { return Get("Username", ""); }
            set { Set("Username", value); }
        }

        /// <summary>
        /// The password, kept encrypted in the registry.
        /// </summary>
        public string Password
        {
            get
            {
                string encrypted = EncryptedPassword;
                // An empty stored value yields "" without calling Decrypt.
                return encrypted.Length == 0 ? "" : EncryptDecrypt.Decrypt(encrypted);
            }
            // Null or empty is stored as an empty string, which the getter maps back to "". Any
            // other value is encrypted before it is stored.
            set { Set("Password", string.IsNullOrEmpty(value) ? "" : EncryptDecrypt.Encrypt(value)); }
        }

        public string EncryptedPassword
        {
            get { return Get("Password", ""); }
        }

        public string XMLRoot
        {
            // When unset this is host and port with no scheme, localhost:8443.
            get { return Get("XMLRoot", "localhost:8443"); }
            set { Set("XMLRoot", value); }
        }

        public string URLRoot
        {
            get { return Get("URLRoot", "localhost:8443"); }
            set { Set("URLRoot", value); }
        }

        /// <summary>
        /// The product version (ProdVers, e.g. 5310) that the server links carry.
        /// </summary>
        public string Version
        {
            get { return Get("Version", "5310"); }
        }

        public ProxyStatusCode ProxyStatusHttp
        {
            // The stored integer is cast without checks, so a number outside ProxyStatusCode comes
            // back as an undeclared enum value. An absent value gives noProxy (0).
            get { return (ProxyStatusCode)Get("ProxyStatusHttp", (int)ProxyStatusCode.noProxy); }
        }

        public string ProxyHostHttp
        {
            get { return Get("ProxyHostHttp", ""); }
        }

        public string ProxyPortHttp
        {
            get { return Get("ProxyPortHttp", ""); }
        }

        public string ProxyUsernameHttp
        {
            get { return Get("ProxyUsernameHttp", ""); }
        }

        public string ProxyPasswordHttp
        {
            get { return Get("ProxyPasswordHttp", ""); }
        }

        public string ProxyDomainHttp
        {
            get { return Get("ProxyDomainHttp", ""); }
        }

        public ProxyStatusCode ProxyStatusSsl
        {
            get { return (ProxyStatusCode)Get("ProxyStatusSsl", (int)ProxyStatusCode.noProxy); }
        }

        public string ProxyHostSsl
        {
            get { return Get("ProxyHostSsl", ""); }
        }

        public string ProxyPortSsl
        {
            get { return Get("ProxyPortSsl", ""); }
        }

        public string ProxyUsernameSsl
        {
            get { return Get("ProxyUsernameSsl", ""); }
        }

        public string ProxyPasswordSsl
        {
            get { return Get("ProxyPasswordSsl", ""); }
        }

        public string ProxyDomainSsl
        {
            get { return Get("ProxyDomainSsl", ""); }
        }

        public OfficeApplicationId PluginType
        {
            get { return (OfficeApplicationId)Get("PluginType", (int)OfficeApplicationId.Excel); }
        }

        public MsoVersion MsoVersion
        {
            get { return (MsoVersion)Get("MsoVersion", (int)MsoVersion.Office2016); }
        }

        public bool IsFirstLogin
        {
            // An absent value reads as true, because the default is 1; any non-zero stored number
            // also counts as true.
            get { return Get("IsFirstLogin", 1) != 0; }
            set { Set("IsFirstLogin", value ? 1 : 0); }
        }

        public bool SP_IS_SAML_USER
        {
            get { return Get("SP_IS_SAML_USER", 0) != 0; }
            set { Set("SP_IS_SAML_USER", value ? 1 : 0); }
        }

        public bool CommLog
        {
            get { return Get("CommLog", 0) != 0; }
        }

        public bool DebugSoap
        {
            get { return Get("DebugSoap", 0) != 0; }
        }

        public int DefaultConnectionLimit
        {
            get { return Get("DefaultConnectionLimit", 10); }
        }

        public string ProcessName
        {
            get { return Get("ProcessName", "EXCEL"); }
        }

        public int MELMEFENExcelReleaseId
        {
            get { return Get("MELMEFENExcelReleaseId", 0); }
        }

        /// <summary>
        /// The folder of the formula builder's metadata.
        /// </summary>
        public string FormulaBuilderMetadata
        {
            get { return Folder("FormulaBuilderMetadata", Constants.META_DATA_DIR_NAME); }
        }

        /// <summary>
        /// The folder of the user's settings files.
        /// </summary>
        public string UserDataSettingsDirectory
        {
            get { return Folder("UserDataSettingsDirectory", Constants.SETTINGS_DIR_NAME); }
        }

        public int UserDefaultGroupId
        {
            get { return Get("UserDefaultGroupId", 0); }
            set { Set("UserDefaultGroupId", value); }
        }

        /// <summary>
        /// The expense codes the user has used, most recent first.
        /// </summary>
        public string[] ExpenseCodes
        {
            // Set stores a string array as a multi-string value, and Get returns it unchanged
            // because the stored type already matches. An absent value gives an empty array, not
            // null.
            get { return Get("ExpenseCodes", new string[0]); }
            set { Set("ExpenseCodes", value); }
        }

        public bool IsPrerequisiteInstalled
        {
            get { return Get("IsPrerequisiteInstalled", 0) != 0; }
            set { Set("IsPrerequisiteInstalled", value ? 1 : 0); }
        }

        /// <summary>
        /// The full name of the assembly <paramref name="assemblyName"/> built and signed as this one is.
        /// </summary>
        public string CreateStrongAssemblyName(string assemblyName)
        {
            // Starts from this assembly's name and changes only the simple name, so version,
            // culture and public key token are kept; passing "Foo" gives "Foo, Version=…,
            // Culture=…, PublicKeyToken=…".
            var name = typeof(RegistryOfficeSettings).Assembly.GetName();
            name.Name = assemblyName;
            return name.FullName;
        }

        private static string Folder(string valueName, string defaultDirName)
        {
            // Reads the configured folder, falling back to a subfolder of the office app-data
            // folder, then creates it if missing and returns its full path. Reading such a setting
            // can therefore create a directory, or throw on an invalid path.
            return Directory.CreateDirectory(Get(valueName, Path.Combine(Constants.OFFICE_APPDATA_DIR, defaultDirName))).FullName;
        }

        private static T Get<T>(string valueName, T defaultValue)
        {
            // OpenSubKey opens the key read-only and returns null when it does not exist, which is
            // handled like an absent value.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
            {
                object value = key == null ? null : key.GetValue(valueName);
                // A stored DWORD (int) or string is converted to T. A value that cannot convert,
                // such as text in an int setting, throws instead of giving the default.
                return value == null ? defaultValue : (T)Convert.ChangeType(value, typeof(T));
            }
        }

        private static void Set(string valueName, object value)
        {
            // CreateSubKey opens the key for writing, first creating it and any missing parents.
            // SetValue picks the registry type from the .NET type, so ints become DWORDs and
            // strings plain strings.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
            {
                key.SetValue(valueName, value);
            }
        }
    }
}
