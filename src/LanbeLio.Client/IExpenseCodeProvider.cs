/*
 * Defines expense code handling: a current code, a list that can be loaded, extended and saved,
 * and hooks called on login and logout.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using LanbeLio.Client;

namespace LanbeLio.Client {
  public interface IExpenseCodeProvider {
    String CurrentExpenseCode { get; set; }
    Boolean HasExpenseCodeIfRequired();
    IEnumerable<String> ExpenseCodes { get; }
    String GetDefaultExpenseCode();
    void ClearExpenseCode();
    void AddExpenseCode(String code);
    void LoadExpenseCodes();
    void SaveExpenseCodes();
    void SaveExpenseCodes(IEnumerable<String> newList);
    void OnLogin();
    void OnLogout();
  }
}
