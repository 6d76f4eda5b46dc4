/*
 * Provides cross-process shared memory that grows on demand, plus a publish/subscribe signal and a
 * clipboard built on top of it. A 512-byte metadata region under the base name records the name (a
 * fresh GUID) and size of the current data region. Each operation takes the named mutex and
 * re-reads the metadata, so this process follows any resize done by another, then acts on the data
 * region. When a write does not fit, a larger region under a new name is recorded and the write
 * retried once. IpcPubSubEvent keeps the names of per-subscriber events in such a store and
 * signals them all, and PubSubSharedMemoryClipboard raises that signal after each write or clear.
 */
using System;
using System.Threading;
using FENDALIO.Logging;
using LanbeLio.Data;
namespace LanbeLio.Client.SharedMemory
{
    /// <summary>
    /// Binary-serialized into the metadata region. Every process opens the data region by the name
    /// stored here.
    /// </summary>
    [Serializable]
    class DynamicSharedMemoryMetaData
    {
        public System.String Name;
        public Int64 Size;

        public DynamicSharedMemoryMetaData(System.String name, Int64 size)
        {
            Name = name;
            Size = size;
        }
    }
    public class DynamicSharedMemoryManager : IDisposable
    {
        /// <summary>
        /// Milliseconds for each mutex wait, also passed on to each SharedMemoryManager.
        /// </summary>
        private Int32 _timeout;
        /// <summary>
        /// Size used when a data region is created from scratch.
        /// </summary>
        private Int64 _minimumSize;
        /// <summary>
        /// Upper bound for a resize; a larger request throws SharedMemoryManagerObjectTooLarge.
        /// </summary>
        private Int64 _maximumSize;

        /// <summary>
        /// A named system mutex shared by every instance in any process that uses the same name. It
        /// is re-entrant for the owning thread, so the nested wait in
        /// SynchronizeDynamicSharedMemory succeeds, and each ReleaseMutex balances one wait.
        /// </summary>
        private Mutex _mutex;
        private System.String _name;
        private SharedMemoryManager _sharedMemoryMetaData;
        /// <summary>
        /// Replaced whenever the metadata names a different region.
        /// </summary>
        private SharedMemoryManager _dynamicSharedMemory;

        public DynamicSharedMemoryManager(System.String name, Int64 minimumSize, Int64 maximumSize, Int32 timeout)
        {
            _timeout = timeout;
            _minimumSize = minimumSize;
            _maximumSize = maximumSize;
            _name = name;

            _mutex = new Mutex(false, name + ".Mutex");
            // The metadata region is always 512 bytes whatever minimumSize is. The synchronize
            // call then takes the mutex to attach to the data region, or to create it.
            _sharedMemoryMetaData = new SharedMemoryManager(name, 512, timeout, _mutex);
            SynchronizeDynamicSharedMemory();
        }
        /// <summary>
        /// Brings _dynamicSharedMemory in line with the metadata. It reads the recorded name and
        /// size, or, if none is stored, makes a GUID name at the minimum size, then opens that
        /// region. The public methods call this while already holding the mutex and before they
        /// touch data, so a region another process has just grown is used.
        /// </summary>
        private void SynchronizeDynamicSharedMemory()
        {
            Boolean haveLock = false;

            try
            {
                try
                {
                    // A false result means the wait timed out. The throw leaves haveLock false, so
                    // finally does not release a mutex this thread does not own.
                    haveLock = _mutex.WaitOne(_timeout);

                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    // WaitOne throws this when the previous owner ended without releasing, yet
                    // this thread now owns the mutex, hence haveLock is set true. The shared
                    // contents may be half-written, so both regions are cleared and the data
                    // handle dropped, to be rebuilt below from whatever metadata remains.
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex(" + _name + ") in DynamicSharedMemoryManager::SynchronizeDynamicSharedMemory");
                    haveLock = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }

                if (haveLock)
                {
                    DynamicSharedMemoryMetaData metaData;
                    if (_sharedMemoryMetaData.DataAvailable)
                    {
                        metaData = _sharedMemoryMetaData.ReadBinaryObject<DynamicSharedMemoryMetaData>();
                    }
                    else
                    {
                        metaData = new DynamicSharedMemoryMetaData(Guid.NewGuid().ToString(), _minimumSize);
                    }

                    if (_dynamicSharedMemory == null)
                    {
                        // Writes the metadata even when it was just read. On first creation this
                        // publishes the new GUID name so other processes open the same region.
                        _sharedMemoryMetaData.WriteBinaryObject(metaData);
                        _dynamicSharedMemory = new SharedMemoryManager(metaData.Name, metaData.Size, _timeout, _mutex);
                    }
                    else
                    {
                        // Every resize uses a new GUID name, so a name comparison is enough to see
                        // that another process has moved to a new region.
                        if (_dynamicSharedMemory.Name != metaData.Name)
                        {
                            _dynamicSharedMemory.Dispose();
                            _dynamicSharedMemory = new SharedMemoryManager(metaData.Name, metaData.Size, _timeout, _mutex);
                        }
                    }
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }


        /// <summary>
        /// Disposes the data region, then the metadata region, then the mutex, and nulls each one,
        /// so any later call on this instance fails.
        /// </summary>
        public void Dispose()
        {
            _dynamicSharedMemory.Dispose();
            _dynamicSharedMemory = null;
            _sharedMemoryMetaData.Dispose();
            _sharedMemoryMetaData = null;

            _mutex.Close();
            _mutex.Dispose();
            _mutex = null;
        }
        /// <summary>
        /// Clears only the data region. The metadata keeps its name and size, so other processes
        /// stay attached to the same region.
        /// </summary>
        public void Clear()
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    // Same acquire and abandoned-mutex recovery as SynchronizeDynamicSharedMemory;
                    // each public member repeats it.
                    haveLock = _mutex.WaitOne(_timeout);

                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex(" + _name + ") in DynamicSharedMemoryManager::Clear");
                    haveLock = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (haveLock)
                {
                    // Synchronizing first makes sure the region cleared is the one the metadata
                    // names now, not a stale handle.
                    SynchronizeDynamicSharedMemory();
                    _dynamicSharedMemory.Clear();
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        public void WriteXmlObject<T>(T obj)
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);

                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex(" + _name + ") in DynamicSharedMemoryManager::WriteXmlObject");
                    haveLock = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }

                if (haveLock)
                {
                    SynchronizeDynamicSharedMemory();
                    try
                    {
                        _dynamicSharedMemory.WriteXmlObject(obj);
                    }
                    catch (SharedMemoryManagerObjectTooLarge ex)
                    {
                        // Retries exactly once after resizing to the size the exception reports,
                        // and a second failure propagates. Example with IpcPubSubEvent's bounds of
                        // 1024 and 5120 bytes: a reported 3000 moves the data to a new 3000-byte
                        // region, while a reported 6000 throws from the resize.
                        ResizeDynamicSharedMemory(ex.Size);
                        _dynamicSharedMemory.WriteXmlObject(obj);
                    }
                }

            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        public T ReadXmlObject<T>()
        {
            T returnData = default(T);
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);

                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex(" + _name + ") in DynamicSharedMemoryManager::ReadXmlObject");
                    haveLock = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }

                if (haveLock)
                {
                    // Synchronizing before the read means data written into a region another
                    // process has grown is found.
                    SynchronizeDynamicSharedMemory();
                    returnData = _dynamicSharedMemory.ReadXmlObject<T>();
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
            return returnData;
        }
        /// <summary>
        /// Binary counterpart of WriteXmlObject, with the same single resize and retry.
        /// </summary>
        public void WriteBinaryObject<T>(T obj)
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);

                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex(" + _name + ") in DynamicSharedMemoryManager::WriteBinaryObject");
                    haveLock = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }

                if (haveLock)
                {
                    SynchronizeDynamicSharedMemory();
                    try
                    {
                        _dynamicSharedMemory.WriteBinaryObject(obj);
                    }
                    catch (SharedMemoryManagerObjectTooLarge ex)
                    {
                        ResizeDynamicSharedMemory(ex.Size);
                        _dynamicSharedMemory.WriteBinaryObject(obj);
                    }
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Runs under the caller's lock. The new metadata is written before the old region is
        /// disposed, so other processes switch on their next synchronize. Old contents are not
        /// copied, because the retried write replaces them.
        /// </summary>
        private void ResizeDynamicSharedMemory(Int64 size)
        {
            if (size > _maximumSize)
            {
                throw new SharedMemoryManagerObjectTooLarge("Size is larger than maximum allowed.", size);
            }

            DynamicSharedMemoryMetaData metaData = new DynamicSharedMemoryMetaData(Guid.NewGuid().ToString(), size);
            _sharedMemoryMetaData.WriteBinaryObject(metaData);
            _dynamicSharedMemory.Dispose();
            _dynamicSharedMemory = new SharedMemoryManager(metaData.Name, metaData.Size, _timeout, _mutex);
        }
        public T ReadBinaryObject<T>()
        {
            T returnData = default(T);
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);

                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex(" + _name + ") in DynamicSharedMemoryManager::ReadBinaryObject");
                    haveLock = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }

                if (haveLock)
                {
                    SynchronizeDynamicSharedMemory();
                    returnData = _dynamicSharedMemory.ReadBinaryObject<T>();
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
            return returnData;
        }
        /// <summary>
        /// Takes the lock and synchronizes like the read methods, so even this check can block for
        /// up to the timeout or throw.
        /// </summary>
        public Boolean DataAvailable
        {
            get
            {
                Boolean dataAvailable = false;
                Boolean haveLock = false;
                try
                {
                    try
                    {
                        haveLock = _mutex.WaitOne(_timeout);

                        if (!haveLock)
                        {
                            throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                        }
                    }
                    catch (AbandonedMutexException abandonEx)
                    {
                        FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex(" + _name + ") in DynamicSharedMemoryManager::DataAvailable");
                        haveLock = true;
                        _sharedMemoryMetaData.Clear();
                        if (_dynamicSharedMemory != null)
                        {
                            _dynamicSharedMemory.Clear();
                            _dynamicSharedMemory.Dispose();
                            _dynamicSharedMemory = null;
                        }
                    }

                    if (haveLock)
                    {
                        SynchronizeDynamicSharedMemory();
                        dataAvailable = _dynamicSharedMemory.DataAvailable;
                    }
                }
                finally
                {
                    if (haveLock)
                    {
                        _mutex.ReleaseMutex();
                    }
                }
                return dataAvailable;
            }
        }
    }
    /// <summary>
    /// Cross-process notification. Each subscribing instance owns one named auto-reset event, and
    /// all those names live in one shared list, so Set in any process wakes every subscriber.
    /// </summary>
    public class IpcPubSubEvent : IDisposable
    {
        /// <summary>
        /// Holds the handlers of this instance only; other processes keep their own.
        /// </summary>
        private event IpcPubSubEventHandler _Signaled;
    
        private System.String _currentProcessEventName;
        private EventWaitHandle _currentProcessEventHandle;
        private RegisteredWaitHandle _registeredWaitHandle;
        /// <summary>
        /// Shared list of subscriber event names, sized between 1024 and 5120 bytes.
        /// </summary>
        private SharedMemoryClipboard _registeredEventsNames;
        private Mutex _mutex;
        private Int32 _timeout;
        private System.String _name;

        public IpcPubSubEvent(System.String name, Int32 timeout)
        {
            _name = name;
            _registeredEventsNames = new SharedMemoryClipboard(name, 1024, 1024 * 5, timeout);
            // The clipboard's internal mutex is also opened as name + ".Mutex", so the two are the
            // same system mutex. Because ownership is per thread, clipboard calls made while
            // holding this one do not block.
            _mutex = new Mutex(false, name + ".Mutex");
            _timeout = timeout;
        }
        /// <summary>
        /// Signals every registered event under the mutex. It does nothing when no list has been
        /// stored yet.
        /// </summary>
        public void Set()
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);
                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("IpcPubSubEvent::Set Event Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex in IpcPubSubEvent::Set");
                    haveLock = true;
                }

                if (haveLock)
                {
                    if (_registeredEventsNames.DataAvailable)
                    {
                        System.Collections.Generic.List<System.String> events = _registeredEventsNames.GetClipboardData<System.Collections.Generic.List<System.String>>();
                        foreach (System.String eventName in events)
                        {
                            // Opens the named event, or creates it if it no longer exists. Being
                            // auto-reset, several Sets before the subscriber's callback runs can
                            // yield a single callback.
                            using (EventWaitHandle eventHandle = new EventWaitHandle(false, EventResetMode.AutoReset, eventName))
                            {
                                eventHandle.Set();
                                eventHandle.Close();
                            }
                        }
                    }
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Thread-pool callback for this process's event; timedOut stays false because the wait is
        /// registered with no timeout. Taking the mutex keeps handlers from running while Set,
        /// Subscribe or Unsubscribe holds it in any process.
        /// </summary>
        protected virtual void OnSignaled(System.Object state, Boolean timedOut)
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);
                    if (!haveLock)
                    {
                        // On a timeout this only logs, and the handlers are skipped for this
                        // signal.
                        FENDALIO.Logging.Logger.Default.Error("IpcPubSubEvent::OnSignaled Timed Out(" + _name + "):  Expected Processing will not occur.");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "IpcPubSubEvent::OnSignaled Abandoned Mutex");
                    haveLock = true;
                }

                if (haveLock)
                {
                    if (_Signaled != null)
                    {
                        try
                        {
                            // Exceptions are logged and swallowed, since one escaping a
                            // thread-pool callback would end the process. A throwing handler still
                            // stops the handlers after it in the invocation list.
                            _Signaled();
                        }
                        catch (Exception ex)
                        {
                            FENDALIO.Logging.Logger.Default.Error(ex, "IpcPubSubEvent::OnSignaled Callback Delegate Threw An Unhandled Exception.");
                        }
                    }
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// The first subscription creates a GUID-named event, adds its name to the shared list and
        /// registers a wait on it. Later subscriptions only add the handler.
        /// </summary>
        public void Subscribe(IpcPubSubEventHandler function)
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);
                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Set Event Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex in IpcPubSubEvent::Subscribe");
                    haveLock = true;
                }
                
                if (haveLock)
                {
                    if (_currentProcessEventHandle == null)
                    {
                        _currentProcessEventName = Guid.NewGuid().ToString();
                        _currentProcessEventHandle = new EventWaitHandle(false, EventResetMode.AutoReset, _currentProcessEventName);
                        System.Collections.Generic.List<System.String> eventList;
                        if (_registeredEventsNames.DataAvailable)
                        {
                            eventList = _registeredEventsNames.GetClipboardData<System.Collections.Generic.List<System.String>>();
                        }
                        else
                        {
                            eventList = new System.Collections.Generic.List<System.String>();
                        }
                        eventList.Add(_currentProcessEventName);
                        _registeredEventsNames.SetClipboardData(eventList);
                        // An infinite timeout, with executeOnlyOnce false, keeps the wait
                        // registered after every signal.
                        _registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(_currentProcessEventHandle, OnSignaled, null, -1, false);
                    }
                    _Signaled += function;
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Removing the last handler removes the event, its wait and its name in the shared list.
        /// Subscribing again later creates an event with a new name.
        /// </summary>
        public void Unsubscribe(IpcPubSubEventHandler function)
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);
                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Set Event Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex in IpcPubSubEvent::Unsubscribe");
                    haveLock = true;
                }

                if (haveLock)
                {
                    _Signaled -= function;
                    if (_Signaled == null)
                    {
                        CleanUpCurrentProcess();
                    }
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Each step checks for null, so a second call after cleanup changes nothing.
        /// </summary>
        private void CleanUpCurrentProcess()
        {
            Boolean haveLock = false;
            try
            {
                try
                {
                    haveLock = _mutex.WaitOne(_timeout);
                    if (!haveLock)
                    {
                        throw new SharedMemoryManagerException("Set Event Timed Out");
                    }
                }
                catch (AbandonedMutexException abandonEx)
                {
                    FENDALIO.Logging.Logger.Default.Error(abandonEx, "Abandoned Mutex in IpcPubSubEvent::CleanUpCurrentProcess");
                    haveLock = true;
                }

                if (haveLock)
                {
                    if (_registeredWaitHandle != null)
                    {
                        // The wait is unregistered and the event closed here. Removing the name
                        // from the shared list stops Set in any process from signaling it.
                        _registeredWaitHandle.Unregister(null);
                        _registeredWaitHandle = null;
                    }
                    if (_currentProcessEventHandle != null)
                    {
                        _currentProcessEventHandle.Close();
                        _currentProcessEventHandle.Dispose();
                        _currentProcessEventHandle = null;
                        if (_registeredEventsNames.DataAvailable)
                        {
                            System.Collections.Generic.List<System.String> events = _registeredEventsNames.GetClipboardData<System.Collections.Generic.List<System.String>>();
                            events.Remove(_currentProcessEventName);
                            _registeredEventsNames.SetClipboardData(events);
                        }
                    }
                }
            }
            finally
            {
                if (haveLock)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Handlers stay attached but no longer receive signals once the registration is removed.
        /// </summary>
        public void Dispose()
        {
            CleanUpCurrentProcess();
            _mutex.Close();
            _mutex.Dispose();
            _registeredEventsNames.Dispose();
        }
    }
    /// <summary>
    /// Clipboard that signals subscribers in every process after each write or clear.
    /// </summary>
    public class PubSubSharedMemoryClipboard : SharedMemoryClipboard
    {
        IpcPubSubEvent OnChangedEvent;
        public PubSubSharedMemoryClipboard(System.String name, Int64 minimumSize, Int64 maximumSize, Int32 timeout)
            : base(name, minimumSize, maximumSize, timeout)
        {
            // The suffix gives the event its own name list and mutex, separate from this
            // clipboard's data and lock.
            OnChangedEvent = new IpcPubSubEvent(name + ".IpcPubSubEvent", timeout);
        }
        public override void SetClipboardData<T>(T data)
        {
            base.SetClipboardData<T>(data);
            // Signaled after the write has released its lock, so a subscriber reads whatever is
            // current when its callback runs, which may be a later write.
            OnChangedEvent.Set();
        }
        public override void Clear()
        {
            base.Clear();
            OnChangedEvent.Set();
        }
        public void Subscribe(IpcPubSubEventHandler function)
        {
            OnChangedEvent.Subscribe(function);
        }
        public void Unsubscribe(IpcPubSubEventHandler function)
        {
            OnChangedEvent.Unsubscribe(function);
        }
        public override void Dispose()
        {
            // The notification registration is torn down before the data store.
            OnChangedEvent.Dispose();
            base.Dispose();
        }
    }
    /// <summary>
    /// Store for binary-serialized values over a DynamicSharedMemoryManager. Its members are
    /// virtual so PubSubSharedMemoryClipboard can add notification.
    /// </summary>
    public class SharedMemoryClipboard : IDisposable
    {
        private DynamicSharedMemoryManager _smm;
        public SharedMemoryClipboard(string name, Int64 minimumSize, Int64 maximumSize, Int32 timeout)
        {
            _smm = new DynamicSharedMemoryManager(name, minimumSize, maximumSize, timeout);
        }
        virtual public void SetClipboardData<T>(T data)
        {
            _smm.WriteBinaryObject<T>(data);
        }
        virtual public T GetClipboardData<T>()
        {
            return _smm.ReadBinaryObject<T>();
        }
        public Boolean DataAvailable { get { return _smm.DataAvailable; } }
        virtual public void Clear()
        {
            _smm.Clear();
        }

        public virtual void Dispose()
        {
            _smm.Dispose();
        }
    }
}
