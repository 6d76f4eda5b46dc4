/*
 * Tests for the clipboard notifier and the clipboard-chain repairer, run against the WinApiStub
 * host. Each notifier test first builds a fresh singleton with NewNotifier, which hooks a handler
 * onto the static counter s_changes. The test then fires stub clipboard changes and polls that
 * counter after sleeps long enough for the notifier's delayed, coalesced event. The repairer tests
 * share the chain file with other processes under a named global reader/writer lock. Each repairer
 * test removes its entries in a finally block so the file stays consistent for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.Native;
using LanbeLio.Client.Native.Constants;
using LanbeLio.Client.Windows;
using WinApiStub;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class ClipboardTests
    {
        /// <summary>
        /// Passed to WinApiHost.CreateWindow so that every stub window made here belongs to this
        /// test process.
        /// </summary>
        private static readonly int s_processId = Process.GetCurrentProcess().Id;
        /// <summary>
        /// Incremented with Interlocked.Increment by the handler NewNotifier attaches, and read by
        /// polling in WaitFor, SettledChanges and ChangesAfterAWhile.
        /// </summary>
        private static int s_changes;

        /// <summary>
        /// The chain file is read and written both by the repairer and by the helpers below, which
        /// use the same lock name.
        /// </summary>
        private static string ChainFile
        {
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "clipboardChain.bin"); }
        }

        /// <summary>
        /// A new notifier, the one before it destroyed. Its ClipboardChanged counts in s_changes.
        /// </summary>
        private static ClipboardNotifier NewNotifier(bool formatListeners)
        {
            WinApiHost.ConnectNativeWindows();
            // Tearing down the current singleton first makes ClipboardNotifier.Instance below
            // build a new one, so the format-listener switch set next applies to its creation.
            ClipboardNotifier.DestroyNotifier();
            // The switch only matters while Instance is being created; the finally block turns it
            // back on so later notifiers default to format listeners even if creation throws.
            WinApiHost.SetClipboardFormatListenersAvailable(formatListeners);
            try
            {
                ClipboardNotifier notifier = ClipboardNotifier.Instance;
                notifier.ClipboardChanged += (sender, e) => Interlocked.Increment(ref s_changes);
                // The counter is reset after subscribing, so every test counts from zero whatever
                // earlier tests left in it.
                s_changes = 0;
                return notifier;
            }
            finally
            {
                WinApiHost.SetClipboardFormatListenersAvailable(true);
            }
        }

        /// <summary>
        /// Polls every 20 ms and returns false on timeout instead of throwing. A condition that is
        /// already true returns at once, because elapsed time is only checked after a false result.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// The number of ClipboardChanged events once they have settled (the notifier waits 100 ms or more for more copies).
        /// </summary>
        private static int SettledChanges(int expected)
        {
            // The WaitFor result is ignored. The 500 ms sleep afterwards lets any surplus event
            // arrive, so an Assert.Equal on the result also catches too many events. For five
            // quick copies expecting 2, it returns 2 only if the burst produced a single event.
            WaitFor(() => s_changes >= expected);
            Thread.Sleep(500);
            return s_changes;
        }

        private static int ChangesAfterAWhile()
        {
            // The fixed 700 ms is several times the notifier's delay of 100 ms or more; tests use
            // it to assert that no event came at all.
            Thread.Sleep(700);
            return s_changes;
        }

        /// <summary>
        /// The repairer of another add-in process starting: it reads the chain file.
        /// </summary>
        private static ClipboardChainRepairer NewRepairer()
        {
            // The non-public constructor gives a new instance rather than
            // ClipboardChainRepairer.Default, so it loads the chain file from scratch.
            return (ClipboardChainRepairer)Activator.CreateInstance(typeof(ClipboardChainRepairer), nonPublic: true);
        }

        private static IntPtr CreateWindow(string className)
        {
            return WinApiHost.CreateWindow(IntPtr.Zero, className, "", new Rectangle(0, 0, 100, 100), s_processId);
        }

        /// <summary>
        /// Writes the chain file as the add-in in another Excel process does.
        /// </summary>
        private static void WriteChainFileAsAnotherProcess(byte[] content)
        {
            // Same lock name and arguments as ReadChainFile, so this write cannot interleave with
            // the repairer's own reads and writes.
            var chainLock = new GlobalReaderWriterLock("MELMEFENClipboardChainLock", 1);
            chainLock.AcquireWriterLock();
            try
            {
                File.WriteAllBytes(ChainFile, content);
            }
            finally
            {
                chainLock.ReleaseWriterLock();
            }
        }

        private static Dictionary<int, int> ReadChainFile()
        {
            byte[] content;
            var chainLock = new GlobalReaderWriterLock("MELMEFENClipboardChainLock", 1);
            chainLock.AcquireReaderLock();
            try
            {
                content = File.ReadAllBytes(ChainFile);
            }
            finally
            {
                chainLock.ReleaseReaderLock();
            }
            // The layout is an Int32 count followed by that many Int32 pairs (viewer handle, next
            // viewer handle). For example, one entry takes 4 + 8 = 12 bytes. A count of zero or
            // less gives an empty dictionary, and a repeated viewer handle makes Dictionary.Add
            // throw.
            using (var reader = new BinaryReader(new MemoryStream(content)))
            {
                var chain = new Dictionary<int, int>();
                for (int count = reader.ReadInt32(); count > 0; count--)
                {
                    // C# evaluates arguments left to right, so the first Int32 of each pair
                    // becomes the key (the viewer) and the second becomes the value (its next
                    // viewer).
                    chain.Add(reader.ReadInt32(), reader.ReadInt32());
                }
                return chain;
            }
        }

        [Fact]
        public void Copy_RaisesClipboardChangedOnce_ForABurstOfCopies_AlsoToALateSubscriber()
        {
            ClipboardNotifier notifier = NewNotifier(formatListeners: true);
            // One copy yields exactly one event.
            WinApiHost.ClipboardChanged();
            Assert.Equal(1, SettledChanges(1));

            int lateChanges = 0;
            // This subscriber joins after the first event, so it may only see the second one.
            notifier.ClipboardChanged += (sender, e) => Interlocked.Increment(ref lateChanges);
            // Five changes in a row fall within the notifier's waiting time and are coalesced. The
            // total becomes 2, and the late subscriber gets exactly 1.
            for (int i = 0; i < 5; i++)
            {
                WinApiHost.ClipboardChanged();
            }
            Assert.Equal(2, SettledChanges(2));
            Assert.Equal(1, lateChanges);
        }

        [Fact]
        public void Disable_StopsTheEvent_AndEnableBringsItBack()
        {
            NewNotifier(formatListeners: true);
            try
            {
                // Disable is static. Putting it inside try makes sure Enable runs even when the
                // assert fails, so notifications are not left off for the following tests.
                ClipboardNotifier.Disable();
                WinApiHost.ClipboardChanged();
                Assert.Equal(0, ChangesAfterAWhile());
            }
            finally
            {
                ClipboardNotifier.Enable();
            }

            WinApiHost.ClipboardChanged();
            Assert.Equal(1, SettledChanges(1));
        }

        [Fact]
        public void DestroyNotifier_WithACopyPending_RaisesNoEvent()
        {
            NewNotifier(formatListeners: true);
            WinApiHost.ClipboardChanged();
            // Destroying the notifier before its delay elapses must drop the pending copy rather
            // than raise it late.
            ClipboardNotifier.DestroyNotifier();

            Assert.Equal(0, ChangesAfterAWhile());
        }

        [Fact]
        public void WithoutFormatListeners_TheViewerChainTakesOver_AndPassesMessagesToTheNextViewer()
        {
            // The next viewer joins the chain before the notifier, so the notifier's own
            // SetClipboardViewer gets this window as its next viewer.
            IntPtr nextViewer = CreateWindow("NextViewer");
            var received = new List<WindowMessage>();
            try
            {
                using (var viewer = new SubclassedWindow(nextViewer))
                {
                    viewer.MessageReceived += (hWnd, msg) => received.Add(msg);
                    User32.SetClipboardViewer(nextViewer);

                    NewNotifier(formatListeners: false);
                    // Clears the messages the window got while the notifier joined, so only the
                    // copy's messages are checked.
                    received.Clear();

                    WinApiHost.ClipboardChanged();
                    // Exactly one WM_DRAWCLIPBOARD passed on, plus one ClipboardChanged event,
                    // shows that the viewer-chain path both raises the event and forwards the
                    // message.
                    Assert.Equal(new[] { User32.WM_DRAWCLIPBOARD }, received.Select(m => (int)m));
                    Assert.Equal(1, SettledChanges(1));

                    // the next viewer leaves the chain: the notifier passes copies on to no one any more
                    User32.ChangeClipboardChain(nextViewer, IntPtr.Zero);
                    received.Clear();
                    WinApiHost.ClipboardChanged();
                    Assert.Equal(2, SettledChanges(2));
                    Assert.Empty(received);
                }
            }
            finally
            {
                ClipboardNotifier.DestroyNotifier();
                WinApiHost.DestroyWindow(nextViewer);
            }
        }

        [Fact]
        public void WmDestroy_MakesTheNotifierInitializeAgain()
        {
            ClipboardNotifier notifier = NewNotifier(formatListeners: true);

            // Sends WM_DESTROY straight to the shared EventDispatchingNativeWindow. After that,
            // the old notifier raises nothing for a copy.
            User32.SendMessage(EventDispatchingNativeWindow.Instance.Handle, User32.WM_DESTROY, IntPtr.Zero, IntPtr.Zero);
            WinApiHost.ClipboardChanged();
            Assert.Equal(0, ChangesAfterAWhile());

            // Instance now yields a new object, so the notifier set itself up again after the
            // destroy.
            ClipboardNotifier renewed = ClipboardNotifier.Instance;
            int renewedChanges = 0;
            renewed.ClipboardChanged += (sender, e) => Interlocked.Increment(ref renewedChanges);
            Assert.NotSame(notifier, renewed);

            WinApiHost.ClipboardChanged();
            // Only the renewed notifier's subscriber counts the copy; s_changes, hooked to the old
            // notifier, stays 0.
            Assert.True(WaitFor(() => renewedChanges == 1));
            Assert.Equal(0, ChangesAfterAWhile());
        }

        [Fact]
        public void ChainRepairer_WritesTheChainToItsFile_AndAnotherProcessReadsItBack()
        {
            IntPtr viewer = CreateWindow("Viewer");
            IntPtr next = CreateWindow("NextViewer");
            ClipboardChainRepairer repairer = ClipboardChainRepairer.Default;
            try
            {
                // The entry is checked twice: once in the file under the reader lock, and once
                // through a new repairer that loads that file. The handles are compared as Int32
                // values, as the file stores them.
                repairer.AddActiveClipboardHandle(viewer, next);

                Assert.Equal(next.ToInt32(), ReadChainFile()[viewer.ToInt32()]);
                Assert.Equal(next.ToInt32(), NewRepairer().ActiveClipboardHandles[viewer.ToInt32()]);
            }
            finally
            {
                // Removes the entry before the windows are destroyed, so the shared file keeps no
                // viewer that no longer exists.
                repairer.RemoveActiveClipboardHandle(viewer);
                WinApiHost.DestroyWindow(viewer);
                WinApiHost.DestroyWindow(next);
            }
        }

        [Fact]
        public void ChainRepairer_DropsAnUnreadableFile()
        {
            // Two bytes are fewer than the four that BinaryReader.ReadInt32 needs for the count.
            // The new repairer starts with no handles and deletes the file.
            WriteChainFileAsAnotherProcess(new byte[] { 1, 0 });

            Assert.Empty(NewRepairer().ActiveClipboardHandles);
            Assert.False(File.Exists(ChainFile));
        }

        [Fact]
        public void ChainRepairer_RepairsTheChain_WhenAViewerWindowIsGone()
        {
            IntPtr next = CreateWindow("NextViewer");
            IntPtr gone = CreateWindow("Viewer");
            IntPtr newViewer = CreateWindow("NewViewer");
            ClipboardChainRepairer repairer = ClipboardChainRepairer.Default;
            try
            {
                // next becomes the viewer, then gone joins and gets next back as its next viewer,
                // so the chain runs gone → next.
                User32.SetClipboardViewer(next);
                Assert.Equal(next, User32.SetClipboardViewer(gone));
                repairer.AddActiveClipboardHandle(gone, next);

                // the viewer's process ends without leaving the chain
                WinApiHost.DestroyWindow(gone);
                // gone's window no longer exists. RepairChain must drop it from memory and from
                // the file, and put next back at the head, which the SetClipboardViewer for
                // newViewer then returns.
                repairer.RepairChain();

                Assert.False(repairer.ActiveClipboardHandles.ContainsKey(gone.ToInt32()));
                Assert.False(ReadChainFile().ContainsKey(gone.ToInt32()));
                Assert.Equal(next, User32.SetClipboardViewer(newViewer));
            }
            finally
            {
                // Cleanup follows the chain: newViewer leaves with next after it, then next leaves
                // with nothing after it.
                User32.ChangeClipboardChain(newViewer, next);
                User32.ChangeClipboardChain(next, IntPtr.Zero);
                repairer.RemoveActiveClipboardHandle(gone);
                WinApiHost.DestroyWindow(next);
                WinApiHost.DestroyWindow(newViewer);
            }
        }
    }
}
