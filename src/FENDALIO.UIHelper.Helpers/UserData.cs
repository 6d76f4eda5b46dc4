using System;

namespace FENDALIO.UIHelper.Helpers
{
    public static class UserData
    {
        /// <summary>
        /// The user's local application data folder.
        /// </summary>
        public static string UserLocalAppDataDirectory
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); }
        }
    }
}
