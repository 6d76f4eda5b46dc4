using System.ComponentModel;
using System.IO;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    /// <summary>
    /// Items stored in a folder: each item is a file named after its key, holding its value as text.
    /// </summary>
    public static class StorageFolderUtilities
    {
        /// <summary>
        /// Gives the value stored under the key in the folder, or the type's default when there is none.
        /// </summary>
        public static T GetStoreItemValue<T>(string folder, string key)
        {
            string itemPath = Path.Combine(folder, key);
            if (!File.Exists(itemPath))
                return default(T);
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(File.ReadAllText(itemPath));
        }
    }
}
