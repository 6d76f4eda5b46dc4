/*
 * Keeps a record, in a binary file, of each window that joined the old clipboard viewer chain and
 * the window that came after it, so that a viewer left behind by a dead window can be spliced out
 * later. One lazily built instance loads the file when it is created. Add, Update and Remove
 * change the in-memory map under _sync and then rewrite the whole file. A file watcher reloads the
 * map when the file's last-write time changes, and every file access happens inside the named
 * reader/writer lock. RepairChain walks the map, calls ChangeClipboardChain for each entry whose
 * window no longer exists, and drops those entries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using LanbeLio.Client.Native;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities;

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// Patches chain after external class fails to.
    /// </summary>
    public class ClipboardChainRepairer
    {
        /// <summary>
        /// Set once by EnsureDefault and read through Default.
        /// </summary>
        private static ClipboardChainRepairer _default;
        private static object _sync = new object();
        /// <summary>
        /// Maps a viewer window handle to the next window it received in the chain, both stored as
        /// 32-bit ints. A reload from the file replaces it as a whole.
        /// </summary>
        private Dictionary<int, int> _activeClipboardHandles;

        // access to file from both processes needs to synchronized.  File watcher can only be one per process.
        private static GlobalReaderWriterLock s_readerWriterLock = new GlobalReaderWriterLock("MELMEFENClipboardChainLock", 1);
        /// <summary>
        /// Null when the static constructor failed to create it; in that case changes written to
        /// the file by others are not reloaded.
        /// </summary>
        private static System.IO.FileSystemWatcher s_fileWatcher;
        /// <summary>
        /// Stops _fileWatcher_Changed from starting a second reload while one is in progress. It is
        /// only set and cleared while _sync is held.
        /// </summary>
        private static bool s_fileWatcherChanging = false;

        /// <summary>
        /// Sits in the same directory the watcher observes, and its name matches the watcher's
        /// filter, so writes to it raise Changed.
        /// </summary>
        private string _repairFileName = Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "clipboardChain.bin");

        /// <summary>
        /// Uses double-checked locking. The outer null test skips the lock once the instance
        /// exists, and the inner test stops two threads that both saw null from each building an
        /// instance.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        var repairer = new ClipboardChainRepairer();
                        // Makes the constructor's writes, including the map read from the file,
                        // visible before any other thread can see a non-null _default.
                        System.Threading.Thread.MemoryBarrier();
                        _default = repairer;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the instance, and so reads the file, before any clipboard work asks for Default.
        /// </summary>
        public static void Initialize()
        {
            EnsureDefault();
        }

        public static ClipboardChainRepairer Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        /// <summary>
        /// Creates an empty map if the field is ever null. ReadListFromFile as shown returns a map
        /// on every path.
        /// </summary>
        public Dictionary<int, int> ActiveClipboardHandles
        {
            get
            {
                if (_activeClipboardHandles == null)
                {
                    _activeClipboardHandles = new Dictionary<int, int>();
                }
                return _activeClipboardHandles;
            }
        }

        private ClipboardChainRepairer()
        {
            // A missing or unreadable file gives an empty map rather than an exception.
            _activeClipboardHandles = ReadListFromFile();
        }

        /// <summary>
        /// Runs once before the type is first used. A failure here is logged and leaves the watcher
        /// null, instead of making the type unusable with a TypeInitializationException.
        /// </summary>
        static ClipboardChainRepairer()
        {
            try 
	        {
                s_fileWatcher = new System.IO.FileSystemWatcher(RegistryOfficeSettings.Default.FormulaBuilderMetadata);
                // Only last-write changes raise Changed; renames and attribute changes are
                // ignored.
                s_fileWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;
                s_fileWatcher.IncludeSubdirectories = false;
                s_fileWatcher.Filter = "clipboardChain.bin";
                s_fileWatcher.Changed += new System.IO.FileSystemEventHandler(_fileWatcher_Changed);
                s_fileWatcher.EnableRaisingEvents = true;
	        }
	        catch (Exception ex)
	        {
                Logger.Default.Error(ex);
                if (s_fileWatcher != null)
                {
                    s_fileWatcher.Dispose();
                }
                s_fileWatcher = null;
	        }
        }

        /// <summary>
        /// Runs on a thread-pool thread whenever the file changes, including after this process's
        /// own WriteListToFile. Event raising is switched off first, so changes made during the
        /// reload raise no further calls. The finally switches it back on even if reading throws.
        /// </summary>
        static void _fileWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            s_fileWatcher.EnableRaisingEvents = false;
            if (!s_fileWatcherChanging)
            {
                lock (_sync)
                {
                    if (!s_fileWatcherChanging)
                    {
                        try
                        {
                            s_fileWatcherChanging = true;
                            // Calling Default while holding _sync works because Monitor is
                            // reentrant for the same thread, so EnsureDefault can still build the
                            // instance here if needed.
                            Default._activeClipboardHandles = Default.ReadListFromFile();
                            ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardChainRepairer__FileChanged, "ClipboardChainRepairer::_fileWatcher_Changed() - Updated active handles in response to file change event");
                        }
                        finally
                        {
                            s_fileWatcherChanging = false;
                            s_fileWatcher.EnableRaisingEvents = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the whole file as an Int32 count followed by one Int32 key/value pair per
        /// entry; two entries give 4 + 2 * 8 = 20 bytes. FileMode.Create truncates older content,
        /// and FileShare.None keeps other opens out while writing. Errors are logged, not thrown.
        /// </summary>
        private void WriteListToFile(Dictionary<int, int> activeClipboardHandles)
        {
            Exception et = null;
            s_readerWriterLock.AcquireWriterLock();
            try
            {
                using (FileStream fs = new FileStream(_repairFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    writer.Write(activeClipboardHandles.Count);
                    foreach (KeyValuePair<int, int> kvp in activeClipboardHandles)
                    {
                        writer.Write(kvp.Key);
                        writer.Write(kvp.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
                et = ex;
                // Only this exception type leads to deleting the file; any other write error
                // leaves the file as it is.
                if (ex is System.Runtime.Serialization.SerializationException)
                {
                    try
                    {
                        if (File.Exists(_repairFileName))
                        {
                            File.Delete(_repairFileName);
                        }
                    }
                    catch (Exception deleteEx)
                    {
                        Logger.Default.Error(deleteEx);
                        et = deleteEx;
                    }
                }
                // The finally still runs after this return, so the writer lock is released and et
                // is logged.
                return;
            }
            finally
            {
                s_readerWriterLock.ReleaseWriterLock();
                if (et == null)
                {
                    ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardChainRepairer__WriteListToFile, "ClipboardChainRepairer::WriteListToFile() - Successful");
                }
                else
                {
                    ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Error, TraceEventId.ClipboardChainRepairer__WriteListToFile, string.Format("ClipboardChainRepairer::WriteListToFile() - Error writing file - {0}", et.ToString()));
                }
            }
        }

        /// <summary>
        /// Reads the layout that WriteListToFile writes and checks it before trusting the count. A
        /// missing file, a failed read or a rejected file all end in an empty map, and a rejected
        /// file is also deleted so the next read starts clean. On success the method returns from
        /// inside the using block, and the finally releases the reader lock first.
        /// </summary>
        private Dictionary<int, int> ReadListFromFile()
        {
            Exception et = null;
            s_readerWriterLock.AcquireReaderLock();
            try
            {
                if (File.Exists(_repairFileName))
                {
                    using (FileStream fs = new FileStream(_repairFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    using (BinaryReader reader = new BinaryReader(fs))
                    {
                        // A file shorter than 4 bytes cannot even hold the count.
                        if (fs.Length < sizeof(int))
                        {
                            throw new System.Runtime.Serialization.SerializationException("Invalid clipboard chain file.");
                        }
                        int count = reader.ReadInt32();
                        // Rejects a count that the remaining bytes cannot hold. For a 20-byte
                        // file, (20 - 4) / 8 = 2, so a count of 3, or any negative count, is
                        // refused before the loop runs.
                        if (count < 0 || count > (fs.Length - sizeof(int)) / (2 * sizeof(int)))
                        {
                            throw new System.Runtime.Serialization.SerializationException("Invalid clipboard chain file.");
                        }
                        Dictionary<int, int> handles = new Dictionary<int, int>();
                        for (int i = 0; i < count; i++)
                        {
                            int key = reader.ReadInt32();
                            int value = reader.ReadInt32();
                            // Uses the indexer rather than Add, so a key repeated in the file
                            // keeps its last value instead of throwing.
                            handles[key] = value;
                        }
                        return handles;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "ClipboardChainRepairer - error reading from file");
                et = ex;
                // Both length checks above raise this type, so a malformed file is removed. I/O
                // errors, such as the file being in use, leave it in place.
                if (ex is System.Runtime.Serialization.SerializationException)
                {
                    try
                    {
                        if (File.Exists(_repairFileName))
                        {
                            File.Delete(_repairFileName);
                        }
                    }
                    catch (Exception deleteEx)
                    {
                        Logger.Default.Error(deleteEx, "ClipboardChainRepairer - error deleting file after error reading it");
                        // The delete error replaces the read error, so only the delete error
                        // appears in the error trace below.
                        et = deleteEx;
                    }
                }
            }
            finally
            {
                s_readerWriterLock.ReleaseReaderLock();
                if (et == null)
                {
                    ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardChainRepairer__ReadListFromFile, "ClipboardChainRepairer::ReadListFromFile() - Successful");
                }
                else
                {
                    ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Error, TraceEventId.ClipboardChainRepairer__ReadListFromFile, string.Format("ClipboardChainRepairer::ReadListFromFile() - Error reading file - {0}", et.ToString()));
                }
            }
            // if we errored getting the activeClipboardHandles, we are screwed, just return new.
            return new Dictionary<int, int>();
        }

        /// <summary>
        /// Records that handle joined the viewer chain with nextHandle after it, then writes the
        /// map to the file. ToInt32 throws OverflowException for a value outside the Int32 range,
        /// and the catch logs it. If the key already exists with a different next window, that
        /// value is overwritten. If it exists with the same next window, Add throws
        /// ArgumentException, which is logged, and nothing is written.
        /// </summary>
        public void AddActiveClipboardHandle(IntPtr handle, IntPtr nextHandle)
        {
            int intHandle = 0;
            int intNextHandle = 0;
            try
            {
                lock (_sync)
                {
                    intHandle = handle.ToInt32();
                    intNextHandle = nextHandle.ToInt32();
                    Dictionary<int, int> ach = ActiveClipboardHandles;
                    if (ach.ContainsKey(intHandle) && ach[intHandle] != intNextHandle)  // Safe guard against the odd possibilty of multiple instances Hooking On, ignoring the second for the hook relationship.
                    {
                        ach[intHandle] = intNextHandle;
                    }
                    else
                    {
                        ach.Add(intHandle, intNextHandle);
                    }
                    ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardChainRepairer__AddActiveCliboardHandleEvent, string.Format("ClipboardChainRepairer::AddActiveClipboardHandle({0},{1})", intHandle, intNextHandle));
                    // Written while _sync is still held, so the file matches the map this change
                    // produced.
                    WriteListToFile(ach);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, string.Format("ClipboardChainRepairer::AddActiveCliboardHandle({0}, {1})", intHandle, intNextHandle));
            }
        }

        /// <summary>
        /// Changes the stored next window only for a handle that is already recorded and whose next
        /// window differs. An unknown handle or an unchanged value leaves both the map and the file
        /// untouched.
        /// </summary>
        public void UpdateActiveClipboardHandle(IntPtr handle, IntPtr newNextHandle)
        {
            int intHandle = 0;
            int intNextHandle = 0;
            try
            {
                lock (_sync)
                {
                    Dictionary<int, int> ach = ActiveClipboardHandles;
                    intHandle = handle.ToInt32();
                    intNextHandle = newNextHandle.ToInt32();
                    if (ach.ContainsKey(intHandle) && ach[intHandle] != intNextHandle)
                    {
                        ach[intHandle] = intNextHandle;
                        ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardChainRepairer__FileChanged, string.Format("ClipboardChainRepairer::UpdateActiveClipbaordHandle({0},{1})", intHandle, intNextHandle));
                        WriteListToFile(ach);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, string.Format("ClipboardChainRepairer::UpdateActiveClipboardHandle({0},{1})", intHandle, intNextHandle));
            }
        }

        /// <summary>
        /// Removing a handle that is not recorded leaves the map unchanged, but the file is still
        /// rewritten.
        /// </summary>
        public void RemoveActiveClipboardHandle(IntPtr handle)
        {
            int intHandle = 0;
            try
            {
                lock (_sync)
                {
                    Dictionary<int, int> ach = ActiveClipboardHandles;
                    intHandle = handle.ToInt32();
                    ach.Remove(intHandle);
                    ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardChainRepairer__RemoveActiveCliboardHandleEvent, string.Format("ClipboardChainRepairer::RemoveActiveClipbaordHandle({0})", intHandle));
                    WriteListToFile(ach);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, string.Format("ClipboardChainRepairer::RemoveActiveClipboardHandle({0})", intHandle));
            }
        }

        /// <summary>
        /// For each recorded window that no longer exists, splices it out with
        /// ChangeClipboardChain, giving the system its next window, and then drops the entry. For
        /// example, with {0x100 → 0x200}, if 0x100 is gone and 0x200 still exists,
        /// ChangeClipboardChain(0x100, 0x200) runs and count becomes 1.
        /// </summary>
        public void RepairChain()
        {
            int count = 0;
            Exception et = null;
            try
            {
                System.Collections.Generic.List<IntPtr> toRemove = new List<IntPtr>();
                foreach (KeyValuePair<int, int> kvp in ActiveClipboardHandles)
                {
                    IntPtr handle = new IntPtr(kvp.Key);
                    IntPtr nextHandle = new IntPtr(kvp.Value);
                    
                    if (!User32.IsWindow(handle))
                    {
                        // A zero next window means the dead window was last in the chain. When the
                        // next window is also gone, the call is skipped, but the dead entry is
                        // still dropped.
                        if (kvp.Value == 0 || User32.IsWindow(nextHandle))
                        {
                            User32.ChangeClipboardChain(handle, nextHandle);
                        }
                        toRemove.Add(handle);
                    }
                }

                // Counts every dead window found, whether or not ChangeClipboardChain ran for it.
                count = toRemove.Count;
                // Removal happens after the loop because changing the dictionary while it is
                // enumerated throws InvalidOperationException. Each removal rewrites the file.
                foreach (IntPtr handle in toRemove)
                {
                    RemoveActiveClipboardHandle(handle);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "ClipboardChainRepairer::RepairChain()");
                et = ex;
            }
            finally
            {
                if (et == null)
                {
                    if (count == 0)
                    {
                        ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardChainRepairer__SuccessRepairChain, "ClipboardChainRepairer::RepairChain() - Nothing needed to be repaired. :D");
                    }
                    else
                    {
                        // A count of 1 gives "1 window"; any other count adds "s".
                        ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Error, TraceEventId.ClipboardChainRepairer__SuccessRepairChain, string.Format("ClipboardChainRepairer::RepairChain() - {0} window{1} repaired successfully", count, count != 1 ? "s" : string.Empty));
                    }
                }
                else
                {
                    ClipboardNotifier.LogAThing(System.Diagnostics.TraceEventType.Error, TraceEventId.ClipboardChainRepairer__SuccessRepairChain, string.Format("ClipboardChainRepairer::RepairChain() - Error repairing chain - {0}", et.ToString()));
                }
            }
        }
    }
}
