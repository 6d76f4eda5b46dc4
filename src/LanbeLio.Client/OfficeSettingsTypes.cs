/*
 * Declares enums and classes with no members: other code can use them as type names, but the enums
 * define no values and the classes carry no data.
 */
namespace LanbeLio.Client
{
    // The office-settings types of the PresCenter admin contract (IPresCenterAdminBusinessMgr).

    public enum OfficeSettingPageId { }

    public enum SettingId { }

    public abstract class BaseOfficeSettingValue { }

    public class OfficeSetting { }

    public class SettingDate { }

    public class SettingPageInfo { }

    public class UnparsedSetting { }

    public class UserCompanyOfficeSettings { }

    public class UserGroupAuditHistory { }

    public class UserGroupOfficeSettings { }

    public class UserOfficeSettings { }

    public class UserSavedSettingsInfo { }
}
