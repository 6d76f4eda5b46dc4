/*
 * Reads and stores the user's default group id, with a caller-supplied fallback.
 */
namespace LanbeLio.Client {
    public interface IUserPreferenceDataMgr {
        int GetUserDefaultGroupId(int defaultValue);
        void SetUserDefaultGroupId(int value);
    }
}
