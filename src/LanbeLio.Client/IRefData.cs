using System;

namespace LanbeLio.Client {
  /// <summary>
  /// Non-generic view of a reference-data source, usable without knowing its request and result
  /// types.
  /// </summary>
  public interface IRefData {
    RefDataManager Manager { set; }

    object GetRefData(RefDataManager.DataRefreshMode refreshMode, RefDataType refDataType);
    void AsyncEnsureRefData(RefDataManager.DataRefreshMode refreshMode);
    void AsyncRefreshLocalData();

    bool IsCachedDataValid();

    DateTime GetRefDataModifiedDate();
  }

  /// <summary>
  /// Request-based variant. Both type arguments must be reference types.
  /// </summary>
  public interface IRefData<TInput, TOutput> : IRefData where TInput : class where TOutput : class {
    TOutput GetRefData(TInput request, RefDataManager.DataRefreshMode refreshMode, RefDataType refDataType);
    void AsyncEnsureMultipleRequestRefData(RefDataManager manager, RefDataManager.DataRefreshMode refreshMode, RefDataType refDataType);

    // Be careful with this setter. Any result callbacks in progress will write their results to this new request.
    TInput Request { get; set; }
  }
}
