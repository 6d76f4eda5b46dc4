/*
 * Adds cross-process coordination to XML file settings. Reads and writes of the file are wrapped
 * in a global reader/writer lock named from a hash of the file's full path, and a
 * FileSystemWatcher reports writes made by others. Initialization is lazy and happens on the first
 * open or save. Change notifications are debounced, moved to a thread-pool thread and coalesced by
 * a counter, so bursts of writes cause few reloads; each delivered notification reloads the
 * properties, then raises SettingsChangedExternally. This instance's own saves switch the watcher
 * off so they are not reported back as external changes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using FENDALIO.Logging;
using CommonServiceLocator;

namespace LanbeLio.Client.Settings
{
    public abstract class SynchronizedXmlFileSettings : XmlFileSettings, IDisposable
    {
        bool _initialized;
        readonly object _syncObject = new object();
        string _settingsFileSyncObjectName;

        GlobalReaderWriterLock _readerWriterLock;
        FileSystemWatcher _fileWatcher;
        /// <summary>
        /// Set at construction, so changes within 200 ms of construction are ignored.
        /// </summary>
        DateTime _lastTimeFileWatcherEventRaised = DateTime.Now;

        /// <summary>
        /// Count of change notifications not yet covered by a reload; nonzero means a worker is
        /// queued or running.
        /// </summary>
        volatile int _externalChangeEventsCount;
        readonly object _externalChangesSync = new object();



        public SynchronizedXmlFileSettings(string settingsFilePath)
            : base(settingsFilePath)
        {
            Synchronized(this);
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
            if (_fileWatcher != null)
            {
                _fileWatcher.Dispose();
                _fileWatcher = null;
            }
        }

        #endregion


        void EnsureInitialized()
        {
            lock (_syncObject)
            {
                if (_initialized)
                    return;

                if (String.IsNullOrEmpty(SettingsFilePath))
                    throw new InvalidOperationException("Settings file is not specified.");

                // Uses the full path so different spellings of the same file share one lock name.
                _settingsFileSyncObjectName = GetSettingsFileSyncObjectName(Path.GetFullPath(SettingsFilePath));
                _readerWriterLock = new GlobalReaderWriterLock(_settingsFileSyncObjectName, 15);


                string settingsFileDirectory = Path.GetDirectoryName(SettingsFilePath);
                try
                {
                    // A failure to create the directory is ignored here.
                    if (!Directory.Exists(settingsFileDirectory))
                        Directory.CreateDirectory(settingsFileDirectory);
                }
                catch (Exception)
                {
                }

                _fileWatcher = new FileSystemWatcher(settingsFileDirectory);
                // Only last-write changes to this one file name are watched.
                _fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                _fileWatcher.IncludeSubdirectories = false;
                _fileWatcher.Filter = Path.GetFileName(SettingsFilePath);
                _fileWatcher.Changed += FileWatcher_Changed;
                _fileWatcher.EnableRaisingEvents = true;

                _initialized = true;
            }
        }

        static string GetSettingsFileSyncObjectName(string filePath)
        {
            // SHA-1 of the path bytes in the system default encoding, as 40 hex digits without
            // dashes, gives a fixed-length name with no path separators.
            byte[] data = Encoding.Default.GetBytes(filePath);
            var sha1 = new SHA1CryptoServiceProvider();
            string hash = BitConverter.ToString(sha1.ComputeHash(data)).Replace("-", String.Empty);

            return "XmlSettings" + hash;
        }

        void FileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            lock (_syncObject)
            {
                //If number of threads in current process is greater than number of logical processors, 
                //FileSystemWatcher fires another event for single change in settings file, so we need to ignore these events.
                if (DateTime.Now.Subtract(_lastTimeFileWatcherEventRaised).TotalMilliseconds < 200)
                    return;
                // Measured from the last accepted event, so with events arriving every 150 ms only
                // every second one gets through.
                _lastTimeFileWatcherEventRaised = DateTime.Now;
            }

            //FileWatcher_Changed handler is called in context of UI thread, 
            //we need to call InvokeExternalChangedNotification in context of background thread 
            //for case if handler of SettingsChangedExternally event will (indirectly) try to access UI thread (for example, using Dispatcher.Invoke method).

            lock (_externalChangesSync)
            {
                // A worker is already queued or running; counting this event makes it reload once
                // more after its current pass.
                if (_externalChangeEventsCount > 0)
                {
                    _externalChangeEventsCount++;
                    return;
                }

                // First pending event: the count becomes 1 and a worker is queued.
                _externalChangeEventsCount++;
            }

            ThreadPool.QueueUserWorkItem(
               (state) =>
               {
                   try
                   {
                       InvokeSettingsChangedExternally();
                   }
                   catch (Exception ex)
                   {
                       //the next change must be notified again
                       lock (_externalChangesSync)
                       {
                           // Without this reset the count would stay above zero, and later changes
                           // would only increment it without ever queuing a worker.
                           _externalChangeEventsCount = 0;
                       }
                       ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();


                       logger.Error(ex);
                   }
               }
            );
        }

        void InvokeSettingsChangedExternally()
        {
            //SettingsChangedExternally event may be invoked several times in quick succession (so when last invocation is finished 
            //settings file will contains latest changes, so during execution of handler SettingsChangedExternally event we need 
            //to ignore notifications invoked earlier (before starting the handler or in during execution of the handler).

            while (true)
            {
                int externalChangeEventsCount = 0;
                lock (_externalChangesSync)
                {
                    // Example: the snapshot is 1 and three events arrive during the reload, making
                    // the count 4; 4 differs from 1, so the count drops to 3 and the loop runs
                    // again; the next snapshot is 3, no new events arrive, so the count resets to
                    // 0 and the loop exits.
                    externalChangeEventsCount = _externalChangeEventsCount;
                }

                OnSettingsChangedExternally(EventArgs.Empty);

                lock (_externalChangesSync)
                {
                    if (_externalChangeEventsCount == externalChangeEventsCount)
                        _externalChangeEventsCount = 0;
                    else
                        _externalChangeEventsCount--;

                    if (_externalChangeEventsCount <= 0)
                        break;
                }
            }
        }


        public event EventHandler SettingsChangedExternally;
        protected virtual void OnSettingsChangedExternally(EventArgs e)
        {
            // Properties are reloaded before subscribers are called, so handlers see the new
            // values.
            ReloadProperties();

            EventHandler tmp = SettingsChangedExternally;
            if (tmp != null)
                tmp(this, e);
        }

        protected override Stream OpenXmlSettings()
        {
            if (String.IsNullOrEmpty(SettingsFilePath))
                throw new InvalidOperationException("Settings file path is not specified.");

            EnsureInitialized();

            // The reader lock covers only the base open call and is released before the stream is
            // returned.
            _readerWriterLock.AcquireReaderLock();
            try
            {
                return base.OpenXmlSettings();
            }
            finally
            {
                _readerWriterLock.ReleaseReaderLock();
            }
        }

        protected override void SaveXmlSettings()
        {
            if (String.IsNullOrEmpty(SettingsFilePath))
                throw new InvalidOperationException("Settings file path is not specified.");

            EnsureInitialized();

            _readerWriterLock.AcquireWriterLock();

            // The watcher is off during this instance's own write, so the write is not reported
            // back as an external change.
            _fileWatcher.EnableRaisingEvents = false;
            try
            {
                base.SaveXmlSettings();
            }
            finally
            {
                // Re-enabled before the writer lock is released, on success or failure.
                _fileWatcher.EnableRaisingEvents = true;
                _readerWriterLock.ReleaseWriterLock();
            }
        }
    }
}
