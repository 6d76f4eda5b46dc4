using System;
using System.Security;
using Microsoft.Win32;

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// This class is merely a collection of static methods (sorry) used to simplify working with
    /// the registry.
    /// </summary>
    public class RegistryUtilities
    {
        /// <summary>
        /// Creates a whole tree (0..N) of registry keys if any of them are not already found.
        /// Be sure to put the leading '\' when specifying the KeyPath parameter.
        /// This method will return a RegistryKey corresponding to the 
        /// end of the chain specified by the KeyPath parameter.  If one did
        /// not exist, then a new key is created and returned to the caller.
        /// </summary>
        [Obsolete("The normal RegistryKey class does this already.  Just use RegistryKey.CreateSubKey(string).")]
        public static RegistryKey CreateRegistryTree(RegistryKey UserHive, String KeyPath)
        {
            // Each segment is checked under the prefix built so far and created only if absent.
            // Keys that already exist along the path are left untouched.
            String[] parts = KeyPath.Split('\\');
            int nLen = parts.Length;
            String key= "";

            for (int k = 0; k < nLen; k++)
            {
                using (RegistryKey existing = UserHive.OpenSubKey(key + "\\" + parts[k]))
                {
                    if (existing == null)
                    {
                        // The parent is reopened writable because CreateSubKey needs write access
                        // on it. Each created key is closed at once, since only the final key is
                        // returned.
                        using (RegistryKey parent = UserHive.OpenSubKey(key, true))
                        {
                            parent.CreateSubKey(parts[k]).Close();
                        }
                    }
                }
                key += parts[k] + "\\";
            }
            // Returned writable. The caller owns the key and must dispose it.
            return UserHive.OpenSubKey(KeyPath, true);
        }
    }
}
