/*
 * Exercises named shared-memory blocks that several managers open under one name: an object
 * written through one manager is read through another, binary and XML serialization both
 * round-trip, a growing manager enlarges its block up to a ceiling, and a fixed-size manager
 * refuses oversized objects. Each test takes a fresh GUID-based name, so no block from another
 * test is ever mapped. Two tests build a SharedMemoryManager directly with a Mutex named name +
 * ".Mutex" that the test owns, which lets a second thread hold that mutex and force timeouts. The
 * last two tests cover the inter-process publish/subscribe event and a clipboard that raises it
 * whenever its data changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LanbeLio.Client.SharedMemory;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// Payload with two fields that the tests compare after a round trip; the Serializable
    /// attribute lets the binary path serialize it.
    /// </summary>
    [Serializable]
    public class SharedItem
    {
        public int Number { get; set; }
        public string Text { get; set; }
    }

    public class SharedMemoryTests
    {
        /// <summary>
        /// Milliseconds, as WaitOne reads it; the same value serves as the managers' lock timeout
        /// and as the wait for pub/sub signals.
        /// </summary>
        private const int Timeout = 2000;

        /// <summary>
        /// The GUID suffix gives every test its own block and mutex names, so data left by other
        /// tests or earlier runs cannot leak in.
        /// </summary>
        private static string NewName()
        {
            return "LanbeLio.Tests." + Guid.NewGuid();
        }

        /// <summary>
        /// Deterministic list: Items(3) is "item 0", "item 1", "item 2", so two calls with one
        /// count compare equal, and a count of 1000 gives a payload far larger than a 64-byte
        /// block.
        /// </summary>
        private static List<string> Items(int count)
        {
            return Enumerable.Range(0, count).Select(i => "item " + i).ToList();
        }

        [Fact]
        public void ObjectWrittenByOneManager_IsReadByASecondOfTheSameName()
        {
            string name = NewName();
            // Both managers use the same name and so map the same block; the second and third
            // arguments act as the starting size and the ceiling the block may grow to, as the
            // growth and too-large tests show.
            using (var writer = new DynamicSharedMemoryManager(name, 1024, 1024 * 1024, Timeout))
            using (var reader = new DynamicSharedMemoryManager(name, 1024, 1024 * 1024, Timeout))
            {
                // A freshly created block reports no data until something has been written.
                Assert.False(reader.DataAvailable);

                writer.WriteBinaryObject(new SharedItem { Number = 5, Text = "five" });

                Assert.True(reader.DataAvailable);
                SharedItem item = reader.ReadBinaryObject<SharedItem>();
                Assert.Equal(5, item.Number);
                Assert.Equal("five", item.Text);
            }
        }

        [Fact]
        public void Write_GrowsTheBlock_WhenTheObjectDoesNotFit()
        {
            string name = NewName();
            using (var writer = new DynamicSharedMemoryManager(name, 64, 1024 * 1024, Timeout))
            using (var reader = new DynamicSharedMemoryManager(name, 64, 1024 * 1024, Timeout))
            {
                // A thousand strings cannot fit in 64 bytes, so the write must enlarge the block,
                // and the reader, opened at 64 bytes, must still see the whole list.
                writer.WriteBinaryObject(Items(1000));
                Assert.Equal(Items(1000), reader.ReadBinaryObject<List<string>>());

                // the grown block keeps serving both managers
                reader.WriteBinaryObject(Items(2));
                Assert.Equal(Items(2), writer.ReadBinaryObject<List<string>>());
            }
        }

        [Fact]
        public void XmlObject_IsReadBack_AfterGrowingTheBlock()
        {
            string name = NewName();
            using (var writer = new DynamicSharedMemoryManager(name, 64, 1024 * 1024, Timeout))
            using (var reader = new DynamicSharedMemoryManager(name, 64, 1024 * 1024, Timeout))
            {
                // A 5000-character string outgrows the 64-byte start, so the XML path must grow
                // the block as the binary path does.
                writer.WriteXmlObject(new SharedItem { Number = 7, Text = new string('x', 5000) });

                SharedItem item = reader.ReadXmlObject<SharedItem>();
                Assert.Equal(7, item.Number);
                Assert.Equal(5000, item.Text.Length);
            }
        }

        [Fact]
        public void Write_OverTheMaximumSize_RaisesObjectTooLarge_AndKeepsTheOldObject()
        {
            string name = NewName();
            // Here the ceiling is 4096 bytes, which the thousand-item list exceeds.
            using (var manager = new DynamicSharedMemoryManager(name, 64, 4096, Timeout))
            {
                manager.WriteBinaryObject(Items(2));

                // The exception's Size carries the size the object needs, which is above the
                // ceiling, and the two-item list written before stays readable, so the failed
                // write left the old object in place.
                var error = Assert.Throws<SharedMemoryManagerObjectTooLarge>(() => manager.WriteBinaryObject(Items(1000)));

                Assert.True(error.Size > 4096);
                Assert.Equal(Items(2), manager.ReadBinaryObject<List<string>>());
            }
        }

        [Fact]
        public void Clear_RemovesTheObjectForEveryManagerOfTheName()
        {
            string name = NewName();
            using (var writer = new DynamicSharedMemoryManager(name, 1024, 1024 * 1024, Timeout))
            using (var reader = new DynamicSharedMemoryManager(name, 1024, 1024 * 1024, Timeout))
            {
                writer.WriteBinaryObject(new SharedItem { Number = 1 });

                // Clearing through one manager empties the block for every manager of the name:
                // DataAvailable turns false and a read gives null instead of throwing.
                reader.Clear();

                Assert.False(writer.DataAvailable);
                Assert.Null(writer.ReadBinaryObject<SharedItem>());
            }
        }

        [Fact]
        public void ObjectTooLarge_GivesTheBlockSizeTheObjectNeeds()
        {
            string name = NewName();
            using (var mutex = new Mutex(false, name + ".Mutex"))
            {
                SharedMemoryManagerObjectTooLarge error;
                // The plain manager keeps its 512 bytes and does not grow; the mutex is passed in
                // rather than created by the manager.
                using (var small = new SharedMemoryManager(name, 512, Timeout, mutex))
                {
                    small.WriteBinaryObject(new SharedItem { Number = 1 });
                    // A hundred strings overflow 512 bytes; the caught exception is kept so its
                    // Size can size the next block.
                    error = Assert.Throws<SharedMemoryManagerObjectTooLarge>(() => small.WriteBinaryObject(Items(100)));
                    Assert.Equal(1, small.ReadBinaryObject<SharedItem>().Number);
                }

                // A new name gives a new block of exactly error.Size bytes, and the same list then
                // fits, so Size is enough to hold the object.
                using (var exact = new SharedMemoryManager(name + ".exact", error.Size, Timeout, mutex))
                {
                    exact.WriteBinaryObject(Items(100));
                    Assert.Equal(Items(100), exact.ReadBinaryObject<List<string>>());
                }
            }
        }

        [Fact]
        public void Operations_TimeOut_WhileAnotherThreadHoldsTheMutex()
        {
            string name = NewName();
            // A 200 ms timeout keeps the calls that must fail short.
            using (var mutex = new Mutex(false, name + ".Mutex"))
            using (var block = new SharedMemoryManager(name, 512, 200, mutex))
            using (var held = new ManualResetEvent(false))
            using (var release = new ManualResetEvent(false))
            {
                // A Mutex is owned by the thread that acquired it and must be released on that
                // thread, so the holder does both; held makes the asserts wait until the mutex is
                // taken, and release tells the holder when to let go.
                var holder = new Thread(() =>
                {
                    mutex.WaitOne();
                    held.Set();
                    release.WaitOne();
                    mutex.ReleaseMutex();
                });
                holder.Start();
                held.WaitOne();

                // Both Clear and a write give up after the timeout and report it as
                // SharedMemoryManagerException.
                Assert.Throws<SharedMemoryManagerException>(() => block.Clear());
                Assert.Throws<SharedMemoryManagerException>(() => block.WriteBinaryObject(1));

                // After the holder releases and is joined, the same manager writes and reads
                // normally, so a timeout does not leave it unusable.
                release.Set();
                holder.Join();
                block.WriteBinaryObject(1);
                Assert.Equal(1, block.ReadBinaryObject<int>());
            }
        }

        [Fact]
        public void IpcPubSubEvent_CallsItsSubscribersOnSet_UntilUnsubscribed()
        {
            using (var pubSub = new IpcPubSubEvent(NewName(), Timeout))
            using (var signaled = new AutoResetEvent(false))
            {
                // An AutoResetEvent consumes one signal per WaitOne, so each Set is checked on its
                // own.
                IpcPubSubEventHandler handler = () => signaled.Set();
                pubSub.Subscribe(handler);

                pubSub.Set();
                Assert.True(signaled.WaitOne(Timeout));

                // After Unsubscribe, a Set must not reach the handler within 500 ms.
                pubSub.Unsubscribe(handler);
                pubSub.Set();
                Assert.False(signaled.WaitOne(500));
            }
        }

        [Fact]
        public void PubSubClipboard_TellsOtherClipboardsOfTheNameOfNewData()
        {
            string name = NewName();
            using (var source = new PubSubSharedMemoryClipboard(name, 1024, 1024 * 1024, Timeout))
            using (var changed = new AutoResetEvent(false))
            {
                // Not in a using, because the test disposes it part-way to check that a disposed
                // clipboard stops hearing changes.
                var target = new PubSubSharedMemoryClipboard(name, 1024, 1024 * 1024, Timeout);
                IpcPubSubEventHandler handler = () => changed.Set();
                target.Subscribe(handler);

                // Setting data on the source signals subscribers of the other clipboard of the
                // same name, and that clipboard then reads the object.
                source.SetClipboardData(new SharedItem { Number = 42 });
                Assert.True(changed.WaitOne(Timeout));
                Assert.Equal(42, target.GetClipboardData<SharedItem>().Number);

                // Clear also raises the event, and afterwards the other clipboard sees no data.
                source.Clear();
                Assert.True(changed.WaitOne(Timeout));
                Assert.False(target.DataAvailable);

                // a disposed clipboard hears no more
                target.Dispose();
                source.SetClipboardData(new SharedItem { Number = 7 });
                Assert.False(changed.WaitOne(500));
            }
        }
    }
}
