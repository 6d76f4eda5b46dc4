/*
 * A do-nothing IExpenseCodeProvider exposed as one shared instance through Instance; the private
 * constructor stops other code from creating more. It reports no current or default code (null)
 * and an empty code list. HasExpenseCodeIfRequired returns true, so the requirement always counts
 * as met, and the setters, add, load, save, clear and login/logout hooks discard their input.
 */
using System.Collections.Generic;

namespace LanbeLio.Client
{
    public class DefaultExpenseCodeProvider : IExpenseCodeProvider
    {
        static readonly IExpenseCodeProvider _default = new DefaultExpenseCodeProvider();
        DefaultExpenseCodeProvider()
        {
        }

        public static IExpenseCodeProvider Instance
        {
            get { return _default; }
        }

        public string CurrentExpenseCode
        {
            get { return null; }
            set {}
        }

        public bool HasExpenseCodeIfRequired()
        {
            return true;
        }

        public bool CheckExpenseCodeCapabilities
        {
            get { return false; }
            set {}
        }

        public void ClearExpenseCode()
        {
        }

        public string GetDefaultExpenseCode()
        {
            return null;
        }

        public void AddExpenseCode(string code)
        {
        }

        public IEnumerable<string> ExpenseCodes
        {
            // A new empty array is returned on each read.
            get { return new string[0]; }
        }

        public void LoadExpenseCodes()
        {
        }

        public void SaveExpenseCodes()
        {
        }

        public void SaveExpenseCodes(IEnumerable<string> newList)
        {
        }

        public void OnLogin()
        {
        }

        public void OnLogout()
        {
        }
    }
}
