namespace LanbeLio.Client
{
    using LanbeLio.Client.Net;

    using FENDALIO.Logging;
    using FENDALIO.Settings;

    using ProtoBuf;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;

    /// <summary>
    ///      Manages ref data downloading and caching across the entire OBRENIX LanbeLio Excel Add-in.
    /// </summary>
    public class RefDataManager
    {
        /// <summary>
        /// NoCheck reuses any existing data, CheckValid refreshes only when the cache is invalid,
        /// and Force always downloads again.
        /// </summary>
        public enum DataRefreshMode
        {
            NoCheck,
            CheckValid,
            Force
        }

        // singleton and its intialization

        private static RefDataManager _default;
        private Dictionary<RefDataType, IRefData> _refDataMap;
        private Dictionary<RefDataType, Type> _dynamicRefDataMap;

        /// <summary>
        ///      The default instance of the RefDataManager.  This cannot be used until Initialize is called.
        /// </summary>
        public static RefDataManager Default
        {
            get
            {
                if (_default == null)
                {
                    throw new InvalidOperationException("Initialize must be called before Default is used");
                }

                return _default;
            }
        }

        /// <summary>
        ///      Creates an instance of the RefDataManager and sets it to the Default. This may only be called once.
        /// </summary>
        private static void EnsureDefault(
            Dictionary<RefDataType, IRefData> refDataMap,
            Dictionary<RefDataType, Type> dynamicRefDataMap)
        {
            // The outer check skips the lock once the singleton exists. The inner check makes the
            // first caller win. Later Initialize calls are ignored, and their maps are never used.
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        var newRefDataManager = new RefDataManager(refDataMap, dynamicRefDataMap);
                        // The barrier keeps the constructor's writes (both maps and each Manager
                        // back-reference) from being reordered after the store to _default. A
                        // thread that sees a non-null _default outside the lock therefore sees a
                        // fully built instance.
                        Thread.MemoryBarrier();
                        _default = newRefDataManager;
                    }
                }
            }
        }

        /// <summary>
        ///     Constructs a RefDataManager, this is private to get RefDataManager singleton characteristics
        /// </summary>
        /// <param name="refDataMap">
        ///     A map of RefDataTypes to IRefData.  This map cannot be null or empty
        /// </param>
        private RefDataManager(
            Dictionary<RefDataType, IRefData> refDataMap,
            Dictionary<RefDataType, Type> dynamicRefDataMap)
        {
            if (refDataMap == null)
            {
                throw new ArgumentNullException("The RefDataManager must be initialized with a map");
            }

            _refDataMap = refDataMap;

            foreach (var refData in refDataMap.Values)
            {
                // Each entry gets a back-reference to this manager. CheckManager throws until this
                // reference is set.
                refData.Manager = this;
            }

            // The one-argument Initialize stores null here. The members with two type parameters
            // read this map.
            _dynamicRefDataMap = dynamicRefDataMap;
        }

        /// <summary>
        ///      Initializes the Default or Singleton instance of the RefDataManager. This can only be called once
        ///      and must be called before any other interactions with the RefDataManager.
        /// </summary>
        /// <param name="refDataMap">
        ///      A mapping of RefDataTypes to their corresponding IRefData objects. This dictionary must not
        ///      be empty
        /// </param>
        public static void Initialize(Dictionary<RefDataType, IRefData> refDataMap)
        {
            EnsureDefault(refDataMap, null);
        }

        public static void Initialize(Dictionary<RefDataType, IRefData> refDataMap, Dictionary<RefDataType, Type> dynamicRefDataMap)
        {
            EnsureDefault(refDataMap, dynamicRefDataMap);
        }

        private static object _sync = new object();        

        /// <summary>
        /// Events that are fired when a ref data download starts and completes.
        /// </summary>
        public event Action<RefDataType> DownloadStarting;
        public event Action<RefDataType> DownloadComplete;

        /// <summary>
        /// Events that are fired when a ref data request has to block and when that blocking request completes.
        /// </summary>
        public event Action<RefDataType> BlockingRefDataRequest;
        public event Action<RefDataType> BlockingRefDataRequestComplete;

        /// <summary>
        /// Holds one shared task per instance. All callers wait on the same download until a
        /// refresh replaces the task.
        /// </summary>
        public abstract class BaseRefData<T> : IRefData where T : class
        {
            private object _taskLock = new object();
            private Task<T> _refData;
            private RefDataManager _manager;

            /// <summary>
            ///     Determines whether the RefDataManager has a valid value to return. 
            /// </summary>
            protected abstract bool CachedDataInvalid { get; }

            /// <summary>
            ///     Begins the ref data call.
            /// </summary>
            protected abstract Task<T> GetRefDataImpl(bool force);

            /// <summary>
            /// Passed to the manager's events, so handlers can tell which data is downloading or
            /// blocking.
            /// </summary>
            protected abstract RefDataType RefDataType { get; }

            /// <summary>
            /// Gets/Sets The RefDataManager for this IRefData
            /// </summary>
            public RefDataManager Manager
            {
                get { return _manager; }
                set { _manager = value; }
            }

            /// <summary>
            /// Calls to GetRefData must block until the IRefData object is properly able to return. This is how we enforce 
            /// synchronous behavior and is critical to maintaining safe threading
            /// </summary>
            public object GetRefData(RefDataManager.DataRefreshMode refreshMode, RefDataType refDataType)
            {
                CheckManager();
                AsyncEnsureRefData(refreshMode);
                bool isBlockingForRefData = false;
                // The blocking events fire only when the caller must actually wait. The flag makes
                // sure the Complete event is raised only after a matching start event.
                if (!_refData.IsCompleted) // !NonBlocking worker task completed
                {
                    isBlockingForRefData = true; 
                    // Handlers run synchronously on the calling thread, before it blocks.
                    if (_manager.BlockingRefDataRequest != null)
                    {
                        _manager.BlockingRefDataRequest(RefDataType);
                    }
                }

                // The finally block raises the Complete event even when Result throws. Result
                // rethrows a faulted task's error wrapped in an AggregateException.
                try
                {
                    var refData = _refData.Result;
                    if (refData == null)
                    {
                        // A null result is logged but still returned to the caller.
                        TraceLogger.Instance.Get(TraceCategory.Error).TraceEvent(
                            TraceEventType.Error,
                            143,
                            "LanbeLio.Client.RefDataManager.GetRefData(DataRefreshMode refreshMode, RefDataType refDataType) " + refDataType.ToString() + " RefData call returned null. ");
                    }

                    return refData;
                }
                finally
                {
                    if (isBlockingForRefData && _manager.BlockingRefDataRequestComplete != null)
                    {
                        _manager.BlockingRefDataRequestComplete(RefDataType);
                    }

                }
            }

            /// <summary>
            /// Resolved the specified mode to a boolean value appropriate for AsyncEnsureRefData and 
            /// initializes _refData as an AsyncResult
            /// </summary>
            public void AsyncEnsureRefData(RefDataManager.DataRefreshMode mode)
            {
                // NoCheck starts a task only when none exists yet. CheckValid also starts one when
                // the cache is invalid. Force always starts one and passes force through to
                // GetRefDataImpl.
                bool forceRefresh = mode == RefDataManager.DataRefreshMode.Force;
                bool whenNeeded = (mode == RefDataManager.DataRefreshMode.CheckValid && CachedDataInvalid);

                if (_refData == null || whenNeeded || forceRefresh)
                {
                    lock (_taskLock)
                    {
                        // The check is repeated under the lock so that concurrent first callers
                        // share one task instead of each starting their own.
                        if (_refData == null || whenNeeded || forceRefresh)
                        {
                            GetRefDataTask(forceRefresh);
                        }
                    }
                }
            }

            /// <summary>
            ///     Initiates a refresh of <see cref="_refData"/>.
            /// </summary>
            public void AsyncRefreshLocalData()
            {
                lock (_taskLock)
                {
                    // This always replaces the current task, without forcing. Callers already
                    // waiting keep the task they read.
                    GetRefDataTask(false);
                }
            }

            private void GetRefDataTask(bool force)
            {
                // The login check applies only when the cache is invalid. A type with
                // IHasDefaultRefData<T> then gets its default data. Any other type throws to the
                // caller of GetRefData or AsyncEnsureRefData. With a valid cache, GetRefDataImpl
                // runs whether or not the user is logged in.
                if (CachedDataInvalid && this is IHasDefaultRefData<T> && !CoreSettings.Instance.IsValidMELMEFENUser)
                {
                    _refData = (this as IHasDefaultRefData<T>).GetDefaultRefData();
                    return;
                }
                else if (CachedDataInvalid && !(this is IHasDefaultRefData<T>) && !CoreSettings.Instance.IsValidMELMEFENUser)
                {
                    throw new InvalidOperationException("Ref data could not be retrieved because the user was not logged in");
                }

                _refData = GetRefDataImpl(force);
                // The continuation only logs faults. _refData still holds the original task, so
                // the exception also reaches callers through Result.
                _refData.ContinueWith((task) =>
                {
                    Logger.Default.Error(task.Exception);
                }, TaskContinuationOptions.OnlyOnFaulted);
            }
            #region helpers For inheritors
            /// <summary>
            /// Complements AsyncEnsureRefData. After we call AsyncEnsureRefData, immediately after, we can 
            /// call this method to learn if the current refData in the cache is valid.
            /// </summary>
            public bool IsCachedDataValid()
            {
                return !CachedDataInvalid;
            }

            public abstract DateTime GetRefDataModifiedDate();

            /// <summary>
            ///     Calls the ref data for the given <see cref="ExcelLinkId"/> as if it were a synchronous call. Takes no 
            ///     additional post data.
            /// </summary>
            protected virtual T DownloadRefData(ExcelLinkId linkId)
            {
                return this.DownloadRefData<T>(linkId, string.Empty);
            }

            /// <summary>
            ///     Calls the ref data for the given <see cref="ExcelLinkId"/> as if it were a synchronous call. 
            ///     Takes post data using the <paramref name="postString"/> parameter.
            /// </summary>
            protected virtual T DownloadRefData(ExcelLinkId linkId, string postString)
            {
                return this.DownloadRefData<T>(linkId, postString);
            }

            /// <summary>
            ///     Calls the ref data for the given <see cref="ExcelLinkId"/> as if it were a synchronous call. Takes no 
            ///     additional post data and converts the data to the specified type.
            /// </summary>
            protected virtual TDownload DownloadRefData<TDownload>(ExcelLinkId linkId) where TDownload : class
            {
                return this.DownloadRefData<TDownload>(linkId, string.Empty);
            }

            /// <summary>
            ///     Calls the ref data for the given <see cref="ExcelLinkId"/> as if it were a synchronous call. 
            ///     Takes post data using the <paramref name="postString"/> parameter and converts the data to
            ///     the specified type.
            /// </summary>
            protected virtual TDownload DownloadRefData<TDownload>(ExcelLinkId linkId, string postString)
                where TDownload : class
            {
                CheckManager();

                // refData stays null on any failure. The exception is logged and swallowed, so
                // callers receive null rather than an exception.
                TDownload refData = null;
                try
                {
                    OnDownloadStarting();

                    var worker = new HttpRequestCOM();
                    // XML is loaded from the string response. Every other type is read from the
                    // response stream with protobuf-net, and the stream is disposed afterwards.
                    if (typeof(TDownload) == typeof(XmlDocument))
                    {
                        var response = worker.SendRequest(postString, linkId, false, true);
                        var doc = new XmlDocument();
                        doc.LoadXml(response);
                        refData = (TDownload)(object)doc;
                    }
                    else
                    {
                        using (var stream = worker.SendRequestAndReturnStream(postString, linkId, false, true))
                        {
                            refData = Serializer.Deserialize<TDownload>(stream);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Logger.Default.Error("Failed to download Formula Builder Meadata" + exception.Message + exception.StackTrace);
                }
                finally
                {
                    // This is in finally so that every DownloadStarting is paired with
                    // DownloadComplete, including on failure, when null is passed.
                    OnDownloadComplete(refData);
                }

                return refData;
            }
            
            protected virtual void OnDownloadStarting()
            {
                if (_manager.DownloadStarting != null)
                {
                    _manager.DownloadStarting(this.RefDataType);
                }
            }

            protected virtual void OnDownloadComplete<TDownload>(TDownload downloadedRefData) where TDownload : class
            {
                if (_manager.DownloadComplete != null)
                {
                    _manager.DownloadComplete(this.RefDataType);
                }
            }

            private void CheckManager()
            {
                if (_manager == null)
                {
                    throw new InvalidOperationException("You must add " + this.GetType().FullName + " to the RefDataManager before using it.");
                }
            }
            protected abstract GlobalReaderWriterLock ReaderWriterLock { get; }

            #endregion
        }

        public interface IHasDefaultRefData<T>
        {
            Task<T> GetDefaultRefData();
        }

        /// <summary>
        /// Variant keyed by a request value. Request is instance state, so one instance serves one
        /// request at a time.
        /// </summary>
        public abstract class BaseRefData<TInput, TOutput> : BaseRefData<TOutput>, IRefData<TInput, TOutput>
            where TInput : class
            where TOutput : class
        {
            /// <summary>
            /// Upper bound on downloads in flight for one AsyncEnsureMultipleRequestRefData call.
            /// </summary>
            private const int TaskLimit = 5;

            private Queue<IRefData<TInput, TOutput>> _tasksProcessing = new Queue<IRefData<TInput, TOutput>>();

            private TInput _request;

            /// <summary>
            ///     Determines whether the RefDataManager has a valid values to return for all requests. 
            /// </summary>
            protected abstract bool AllCachedDataInvalid { get; }
            protected abstract string CacheDirectory { get; }

            public TInput Request
            {
                get
                {
                    return _request;
                }
                set
                {
                    _request = value;
                }
            }

            public TOutput GetRefData(TInput request, RefDataManager.DataRefreshMode refreshMode, RefDataType refDataType)
            {
                // The request is stored before the shared GetRefData path runs, because
                // GetRefDataImpl in subclasses has only instance state to read it from.
                _request = request;
                return (TOutput)this.GetRefData(refreshMode, refDataType);
            }

            public virtual List<TInput> GetInitialCacheRequestList()
            {
                return new List<TInput>();
            }

            public void AsyncEnsureMultipleRequestRefData(RefDataManager manager, RefDataManager.DataRefreshMode refreshMode, RefDataType refDataType)
            {
                // This runs on a dedicated thread, so the caller returns at once. _tasksProcessing
                // is touched only from this thread.
                var thread = new Thread(state => 
                {
                    try
                    {
                        // The whole cache directory is deleted recursively before any request is
                        // queued. Any exception here or in the loop is only logged, and the
                        // remaining requests are not queued.
                        if (AllCachedDataInvalid)
                        {
                            Directory.Delete(CacheDirectory, true);
                        }
                        GetInitialCacheRequestList().ForEach(request => 
                        {
                            // Each request gets a fresh instance of the same concrete type, with
                            // its own task and Request. The type must therefore have a public
                            // parameterless constructor.
                            var directoryRefData = (IRefData<TInput, TOutput>)Activator.CreateInstance(this.GetType());
                            directoryRefData.Manager = manager;
                            directoryRefData.Request = request;
                            QueueRefDataTask(directoryRefData, refreshMode, refDataType);
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.Error(ex);
                    }
                });
                thread.Start();
            }

            private void QueueRefDataTask(IRefData<TInput, TOutput> refData, RefDataManager.DataRefreshMode refreshMode, RefDataType refDataType)
            {
                // This throttle keeps at most TaskLimit (5) downloads in flight. When the queue is
                // full, the oldest entry is dequeued and its result waited on before the next one
                // starts. With 12 requests, requests 1-5 start at once and request 6 waits for
                // request 1. The last five are started but never waited on here.
                while (_tasksProcessing.Count >= TaskLimit)
                {
                    IRefData processedTask = _tasksProcessing.Dequeue();
                    processedTask.GetRefData(refreshMode, refDataType);
                }
                refData.AsyncEnsureRefData(refreshMode);
                _tasksProcessing.Enqueue(refData);
            }
        }

        #region Private Helper Functions

        /// <summary>
        /// Helper function shield for each refDataType retrieval function
        /// </summary>
        private IRefData getRefDataObj(RefDataType refDataType)
        {
            IRefData refData = null;
            // A type missing from the map is rejected with ArgumentException instead of a null
            // result.
            if (!_refDataMap.TryGetValue(refDataType, out refData))
            {
                throw new ArgumentException("refDataType");
            }

            return refData;
        }

        private IRefData<TInput, TOutput> GetRefDataObj<TInput, TOutput>(RefDataType refDataType)
            where TInput : class
            where TOutput : class
        {
            Type refDataClass;
            if (!_dynamicRefDataMap.TryGetValue(refDataType, out refDataClass))
            {
                throw new ArgumentException("refDataType");
            }

            // A new instance is made on every call, so nothing is cached between calls. Every
            // lookup starts without a task.
            var refData = (IRefData<TInput, TOutput>)Activator.CreateInstance(refDataClass);
            refData.Manager = this;

            return refData;
        }
        #endregion

        #region Bridge Functions to proper IRefData and corresponding Functions

        /// <summary>
        ///     Gets the specified reference data type, blocking the calling thread until the data has either
        ///     been retrieved or verified as previously retrieved.
        /// </summary>
        /// <typeparam name="T">The reference data type to return.</typeparam>
        /// <param name="refDataType">The <see cref="RefDataType"/> to be retrieved.</param>
        /// <returns>An instance of the reference data type <c>T</c>.</returns>
        public T GetRefData<T>(LanbeLio.Client.RefDataType refDataType)
        {
            // NoCheck reuses the existing task even when the cache has since become invalid.
            return this.GetRefData<T>(refDataType, RefDataManager.DataRefreshMode.NoCheck);
        }

        public TOutput GetRefData<TInput, TOutput>(TInput request, RefDataType refDataType)
            where TInput : class
            where TOutput : class
        {
            return this.GetRefData<TInput,TOutput>(request, refDataType, RefDataManager.DataRefreshMode.NoCheck);
        }

        /// <summary>
        ///     Gets the specified reference data type, blocking the calling thread until the data has either 
        ///     been retrieved or verified as validly retrieved.
        /// </summary>
        /// <typeparam name="T">The reference data type to return.</typeparam>
        /// <param name="refDataType">The <see cref="RefDataType"/> to be retrieved.</param>
        /// <param name="refreshMode">The <see cref="DataRefreshMode"/> for the <see cref="RefDataType"/></param>
        /// <returns>An instance of the reference data type <c>T</c>.</returns>
        public T GetRefData<T>(LanbeLio.Client.RefDataType refDataType, RefDataManager.DataRefreshMode refreshMode)
        {
            return (T)this.getRefDataObj(refDataType).GetRefData(refreshMode, refDataType);
        }

        public TOutput GetRefData<TInput, TOutput>(TInput request, RefDataType refDataType, RefDataManager.DataRefreshMode refreshMode)
            where TInput : class
            where TOutput : class
        {
            return this.GetRefDataObj<TInput, TOutput>(refDataType).GetRefData(request, refreshMode, refDataType);
        }

        public void BlockForRefData(LanbeLio.Client.RefDataType refDataType)
        {
            // Only blocks until the data is ready. The value is discarded.
            this.getRefDataObj(refDataType).GetRefData(DataRefreshMode.NoCheck, refDataType);
        }

        /// <summary>
        ///      Asynchronously checks the validity of the given RefDataType based on the given RefreshMode.  This is usually
        ///      called ahead of [Get]RefData calls to give them a head start if possible.
        /// </summary>
        public void AsyncEnsureRefData(LanbeLio.Client.RefDataType refDataType, RefDataManager.DataRefreshMode refreshMode)
        {
            this.getRefDataObj(refDataType).AsyncEnsureRefData(refreshMode);
        }

        public void AsyncEnsureRefData<TInput, TOutput>(LanbeLio.Client.RefDataType refDataType, RefDataManager.DataRefreshMode refreshMode)
            where TInput : class
            where TOutput : class
        {
            // Returns immediately. The download runs on the background thread that
            // AsyncEnsureMultipleRequestRefData starts.
            this.GetRefDataObj<TInput, TOutput>(refDataType).AsyncEnsureMultipleRequestRefData(this, refreshMode, refDataType);
        }

        /// <summary>
        ///      Makes sure that the cache for the specified <see cref="refDataType"/> is updated.  Useful
        ///      for when you know the cache is invalid and need the call to block until it's ready.
        /// </summary>
        public void ForceRefresh(LanbeLio.Client.RefDataType refDataType)
        {
            // Blocks until a new forced download completes.
            this.getRefDataObj(refDataType).GetRefData(DataRefreshMode.Force, refDataType);
        }

        /// <summary>
        ///	    Indicates whether the information for the given reference data type is in sync with the local
        ///     information on the client machine.  This call is non-blocking.
        /// </summary>
        public bool IsCachedDataValid(LanbeLio.Client.RefDataType refDataType)
        {
            // Does not start or wait for a download.
            return this.getRefDataObj(refDataType).IsCachedDataValid();
        }

        /// <summary>
        ///      Indicates the time (in UTC) that the given reference data type's cache was last modified.
        /// </summary>
        public DateTime GetRefDataModifiedDateUtc(LanbeLio.Client.RefDataType refDataType)
        {
            return this.getRefDataObj(refDataType).GetRefDataModifiedDate();
        }

        #endregion
    }
}
