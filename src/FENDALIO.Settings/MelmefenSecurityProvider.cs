/*
 * Exposes the add-in's settings folder and reads the settings of two proxies, each a URI, user
 * name and password, from items stored in that folder. Each property calls its reader on every
 * access and keeps no value itself, so a changed item shows on the next read.
 */
using System;
using FENDALIO.Utilities.Helper;
using WELRINIX.Clients.Office.Common.Storage.Folder;

namespace FENDALIO.Settings
{
    /// <summary>
    /// The office settings folder and the proxy settings stored in it.
    /// </summary>
    public class MelmefenSecurityProvider
    {
        /// <summary>
        /// The add-in's settings folder: the core settings file and the stored items.
        /// </summary>
        public string OfficeSettingsFolder
        {
            // The path comes from the registry setting and falls back to a default;
            // RegistryOfficeSettings creates the folder if it is missing.
            get { return RegistryOfficeSettings.Default.UserDataSettingsDirectory; }
        }

        public Uri MelmefenProxyUri
        {
            get { return StorageFolderUtilities.GetStoreItemValue<Uri>(OfficeSettingsFolder, "melmefenProxyUri"); }
        }

        public string MelmefenProxyUsername
        {
            get { return StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "melmefenProxyUsername"); }
        }

        public string MelmefenProxyPassword
        {
            get { return StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "melmefenProxyPassword"); }
        }

        public Uri ProxyUri
        {
            get { return StorageFolderUtilities.GetStoreItemValue<Uri>(OfficeSettingsFolder, "proxyUri"); }
        }

        public string ProxyUsername
        {
            // Only this user name turns an absent or null item into an empty string; the other
            // properties can return null.
            get { return StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "proxyUsername") ?? String.Empty; }
        }

        public string ProxyPassword
        {
            get { return StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "proxyPassword"); }
        }
    }
}
