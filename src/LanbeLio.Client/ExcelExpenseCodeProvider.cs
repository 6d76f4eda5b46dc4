using System.Collections.Generic;
using System.Linq;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.Permissions;
using LanbeLio.Excel.External;

namespace LanbeLio.Client
{
    /// <summary>
    /// The expense-code provider of the Excel add-in: keeps the current expense code, and the codes used, most recent
    /// first, in the registry settings.
    /// </summary>
    public class ExcelExpenseCodeProvider : IExpenseCodeProvider
    {
        private string _currentExpenseCode;
        private RecentSet<string> _expenseCodes = new RecentSet<string>();

        /// <summary>
        /// The code that the login and the requests send; a code that is set goes first in the list.
        /// </summary>
        public string CurrentExpenseCode
        {
            get { return _currentExpenseCode; }
            set
            {
                _currentExpenseCode = value;
                if (!string.IsNullOrEmpty(value))
                {
                    _expenseCodes.Add(value);
                }
            }
        }

        public IEnumerable<string> ExpenseCodes
        {
            get { return _expenseCodes; }
        }

        /// <summary>
        /// False only when the user's permissions make the expense code mandatory and none is set.
        /// </summary>
        public bool HasExpenseCodeIfRequired()
        {
            return !string.IsNullOrEmpty(_currentExpenseCode)
                || !OfficeItemPermissionManager.Default.UserHasPermission(OfficeFunctionalityItem.CapMandatoryExpenseCode);
        }

        /// <summary>
        /// The most recent code, or null.
        /// </summary>
        public string GetDefaultExpenseCode()
        {
            return _expenseCodes.FirstOrDefault();
        }

        public void ClearExpenseCode()
        {
            _currentExpenseCode = null;
        }

        public void AddExpenseCode(string code)
        {
            _expenseCodes.Add(code);
        }

        public void LoadExpenseCodes()
        {
            _expenseCodes = new RecentSet<string>(RegistryOfficeSettings.Default.ExpenseCodes);
        }

        public void SaveExpenseCodes()
        {
            RegistryOfficeSettings.Default.ExpenseCodes = _expenseCodes.ToArray();
        }

        public void SaveExpenseCodes(IEnumerable<string> newList)
        {
            _expenseCodes = new RecentSet<string>(newList);
            SaveExpenseCodes();
        }

        /// <summary>
        /// Nothing to do: the login has sent the current code.
        /// </summary>
        public void OnLogin()
        {
        }

        /// <summary>
        /// The code set for the session ends with it.
        /// </summary>
        public void OnLogout()
        {
            ClearExpenseCode();
        }
    }
}
