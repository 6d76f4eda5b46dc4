/*
 * Keeps one IExpenseCodeProvider behind a process-wide instance that callers reach through Default
 * once Initialize has run. The constructor loads the provider's codes and subscribes to the login
 * manager's login and logout events, passing each on to the provider's OnLogin and OnLogout. Reads
 * and writes of the current code and of the code list go straight to the provider. The only logic
 * of its own is the list layout built by GetProperExpenseCodeList, and Uninitialize asks the
 * provider to save its codes.
 */
namespace LanbeLio.Client
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using FENDALIO.Utilities;
    using FENDALIO.Utilities.Helper;
    using System.Management;
    using Microsoft.Win32;
    using FENDALIO.Logging;
    using System.Windows.Controls;
    using System.Windows.Documents;

    public class ExpenseCodeManager
    {
        #region Static

        private static ExpenseCodeManager _default;

        public static void Initialize(IExpenseCodeProvider provider)
        {
            // Each call builds a new instance, and each new instance adds its own login and logout
            // subscriptions in its constructor.
            ExpenseCodeManager._default = new ExpenseCodeManager(provider);
        }

        #endregion

        #region Singleton Instance

        public static ExpenseCodeManager Default
        {
            get 
            {
                // Default throws InvalidOperationException until Initialize has stored an
                // instance.
                if (_default != null)
                {
                    return _default;
                }
                else
                {
                    throw new InvalidOperationException("Cannot use ExpenseCodeManager before initialization");
                }
            }
        }

        #endregion

        #region Constructor

        private IExpenseCodeProvider _provider;

        private ExpenseCodeManager(IExpenseCodeProvider provider)
        {
            this._provider = provider;
            // Codes are loaded before the event subscriptions, so the provider has its list before
            // this instance forwards any OnLogin call.
            this._provider.LoadExpenseCodes();

            LoginManagerFactory.GetLoginManager().LoginSuccessful += new EventHandler(ExpenseCodeManager_LoginSuccessful);
            LoginManagerFactory.GetLoginManager().LogoutComplete += new EventHandler(ExpenseCodeManager_LogoutComplete);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Returns the provider's answer unchanged; nothing is set or prompted for here.
        /// </summary>
        public bool EnsureExpenseCodeIfRequired()
        {
            return this._provider.HasExpenseCodeIfRequired();
        }

        void ExpenseCodeManager_LogoutComplete(object sender, EventArgs e)
        {
            this._provider.OnLogout();
        }

        void ExpenseCodeManager_LoginSuccessful(object sender, EventArgs e)
        {
            this._provider.OnLogin();
        }

        #endregion

        #region Public Accessors

        public string GetExpenseCode()
        {
            return this._provider.CurrentExpenseCode;
        }

        public void SetExpenseCode(string newExpenseCode)
        {
            this._provider.CurrentExpenseCode = newExpenseCode;
        }

        public void SetExpenseCodeToDefault()
        {
            // The default is routed through SetExpenseCode, so it takes the same path as any other
            // new code.
            string newDefaultExpenseCode = this._provider.GetDefaultExpenseCode();
            this.SetExpenseCode(newDefaultExpenseCode);
        }

        public void ClearCurrentExpenseCode()
        {
            this._provider.ClearExpenseCode();
        }

        public void AddExpenseCode(string code)
        {
            this._provider.AddExpenseCode(code);
        }

        #endregion

        #region Expense Code List

        public IEnumerable<string> ExpenseCodes
        {
            get { return this._provider.ExpenseCodes; }
        }

        public IEnumerable<string> GetProperExpenseCodeList()
        {
            // With seven codes G,B,E,A,F,C,D the result is G,B,E,A,F, the separator, then A
            // through G sorted: 13 entries, and the first five appear twice. With fewer than five
            // codes the list comes back as is, with no separator. ExpenseCodes is enumerated again
            // by Count, Take and OrderBy.
            if (this.ExpenseCodes.Count() >= 5)
            {
                return this.ExpenseCodes.Take<string>(5).Concat(new[] { this.Separator }).Concat(this.ExpenseCodes.OrderBy(x => x));
            }
            else
            {
                return this.ExpenseCodes;
            }
        }

        public void Save(IEnumerable<string> newList)
        {
            this._provider.SaveExpenseCodes(newList);
        }

        public void Reload()
        {
            this._provider.LoadExpenseCodes();
        }

        /// <summary>
        /// 15 chars
        /// </summary>
        public string Separator
        {
            // Fifteen hyphens, placed as a list entry between the first five codes and the sorted
            // full list.
            get { return "---------------"; }
        }

        public void Uninitialize()
        {
            // Uses the parameterless save, unlike Save, which hands the provider a new list.
            this._provider.SaveExpenseCodes();
        }
        #endregion
    }
}
