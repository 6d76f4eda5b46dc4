/*
 * Reads and writes the user's default group id on the shared RegistryOfficeSettings.Default
 * object; the class holds no state of its own.
 */
using System;

namespace LanbeLio.Client.Groups
{
    [Serializable]
    public class UserPreferenceDataMgr : IUserPreferenceDataMgr
    {
        public int GetUserDefaultGroupId(int defaultValue)
        {
            return FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.UserDefaultGroupId;
        }

        public void SetUserDefaultGroupId(int value)
        {
            FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.UserDefaultGroupId = value;
        }
    }
}
