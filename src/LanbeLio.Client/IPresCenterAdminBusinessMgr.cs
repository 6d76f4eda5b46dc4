using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using FENDALIO.Logging;
using LanbeLio.Client.Groups;
using FENDALIO.Settings;
using System.Windows;
using FENDALIO.Utilities.Helper;
using LanbeLio.Caching;

namespace LanbeLio.Client {
  /// <summary>
  /// Service contract for administering office settings at group, company and user level, and the
  /// groups and users they apply to.
  /// </summary>
  public interface IPresCenterAdminBusinessMgr {
    OfficeUserGroupCollection GetActiveGroupsForAdmin(IUserPreferenceDataMgr userPreferenceMgr, int userId);
    OfficeUserGroupCollection GetActiveUserGroupsForUserCompany(IUserPreferenceDataMgr userPreferenceMgr);
    List<OfficeUser> GetActiveUsersForUserCompany();
    /// <summary>
    /// groupId is marked as the cache key for this call.
    /// </summary>
    List<OfficeUser> GetActiveUsersForPresCenterGroup([CacheKey] int groupId);
    List<OfficeUser> GetActiveUsersWithUserGroupsForUserCompany();
    List<OfficeUser> GetActiveAdminsForUserCompany();
    List<OfficeUser> GetActiveArchitectsForUserCompany();
    void SaveActiveUsersForGroup(int groupId, List<int> userIds);
    OfficeUserGroup SaveUserGroup(string groupName, List<int> adminUserIds, List<int> initialUsers, int importSettingsFromGroupId);
    void SaveUsersToUserGroups(List<int> userIds, List<int> groupIds);
    void RemoveUsersFromUserGroups(List<int> userIds, List<int> groupIds);
    void UpdateUserGroup(int groupId, string groupName, List<int> adminUserIds, List<int> users);
    void DeleteUserGroup(List<int> groupIds);

    /// <summary>
    /// this is to initialize the combo box where you select which published save state you want to restore
    /// </summary>
    /// <param name="groupId">group id</param>
    List<SettingDate> GetPublishDateForUserGroup(int groupId);
    /// <summary>
    /// These overloads differ only in the trailing argument: an int selects the pageId overload and
    /// a bool selects includeDefaults.
    /// </summary>
    UserGroupOfficeSettings GetSettingsForUserGroup(int groupId, bool isPublished, int releaseId);
    UserGroupOfficeSettings GetSettingsForUserGroup(int groupId, bool isPublished, int releaseId, bool includeDefaults);
    UserGroupOfficeSettings GetSettingsForUserGroup(int groupId, bool isPublished, int releaseId, int pageId);
    /// <summary>
    /// pageIds may be omitted, in which case null is passed.
    /// </summary>
    void SaveSettingsForUserGroup(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int groupId, bool isPublished, List<int> pageIds = null);
    void PublishSettingsForUserGroup(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int groupId, List<int> pageIds);
    void ResetDefaults(int groupId, OfficeSettingPageId settingPageId);
    void Revert(int groupId);
    /// <summary>
    /// Cached globally, keyed on releaseId. Both cached members here share the module id
    /// Charting_GetExcelTemplates.
    /// </summary>
    [Cached(CacheScope.Global, CacheModuleId.Charting_GetExcelTemplates)]
    SerializableDictionary<SettingId, OfficeSetting> GetSettingsRefData([CacheKey] int releaseId);
    /// <summary>
    /// Has no CacheKey parameter, so one global entry serves every caller.
    /// </summary>
    [Cached(CacheScope.Global, CacheModuleId.Charting_GetExcelTemplates)]
    SerializableDictionary<OfficeSettingPageId, SettingPageInfo> GetSettingPages();
    List<UserGroupAuditHistory> GetAuditsForUserGroup(int groupId);

    OfficeUserGroupCollection GetGroupsForUser(IUserPreferenceDataMgr userPreferenceMgr, int userId);
    // handling company settings
    UserCompanyOfficeSettings GetAllSettingsForCompany(int userCompanyId, bool isPublished, int releaseId);
    UserCompanyOfficeSettings GetSettingsForCompany(int userCompanyId, bool isPublished, int releaseId, bool includeDefaults);
    void SaveSettingsForCompany(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int userCompanyId, bool isPublished, List<int> pageIds = null);
    void PublishSettingsForCompany(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int userCompanyId, List<int> pageIds);
    void ResetCompanyDefaults(int userCompanyId, OfficeSettingPageId settingPageId);

    // Handling user settings
    List<UserSavedSettingsInfo> GetUserSettingHistory(int groupId, int userId);
    // saving the session dirty settings for later recall by the user
    void SaveSettingsForUser(IEnumerable<UnparsedSetting> dirtySettings, int groupId, bool isAutoBackup, string settingsName);
    // this is used by SavedStateUctr. When the user has fetched a list of their saved settings
    // and wants to load a particular one into the session dirty settings
    UserOfficeSettings GetSettingsForUser(int userSettingsId, int groupId, int userId, int releaseId);
    // this initializes the restore defaults combo box in the menu
    UserOfficeSettings GetSettingsForUser(int userId, int groupId, int releaseId);
    /// <summary>
    /// The two preceding overloads take only ints, in different orders: (userSettingsId, groupId,
    /// userId, releaseId) and (userId, groupId, releaseId). The argument count and order decide
    /// which settings are fetched.
    /// </summary>
    UserOfficeSettings GetSettingsForUser(UserOfficeSettings currentSettings, int groupId, int releaseId);
    UserOfficeSettings GetPublishedSettingsForUser(UserOfficeSettings currentSettings, int groupId, int releaseId, List<int> requestedSections);

    // Eliminate requests from server piecemeal
    void Cache();

    void DeactivateUserSavedSettings(int settingsId);
  }
}
