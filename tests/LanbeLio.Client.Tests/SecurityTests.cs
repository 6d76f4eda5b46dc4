/*
 * Checks two parts of the client assembly. The first is the internal EncryptDecrypt type, reached
 * by reflection: text must round-trip through it, and empty input must be refused. The second is
 * GlobalReaderWriterLock, which must keep readers and writers apart in both directions. Each lock
 * test holds one side on the test thread and tries the other side on a second thread. A
 * ManualResetEventSlim with timeouts shows whether that second thread got in.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void EncryptedTextDecryptsBack()
        {
            // The text mixes symbols, digits, spaces and a non-ASCII letter, so the round trip
            // covers more than plain ASCII.
            const string plain = "p@ssw0rd mit Umlaut ü";

            string cipher = EncryptDecrypt("Encrypt", plain);

            Assert.NotEqual(plain, cipher);
            // FromBase64String throws a FormatException on anything that is not valid Base64, so
            // this line also requires Base64 output.
            Convert.FromBase64String(cipher);
            Assert.Equal(plain, EncryptDecrypt("Decrypt", cipher));
        }

        [Theory]
        [InlineData("Encrypt")]
        [InlineData("Decrypt")]
        public void EmptyTextIsRefused(string method)
        {
            // An empty string, not null, must raise ArgumentNullException; the helper unwraps the
            // reflection wrapper so the real exception type reaches Assert.Throws.
            Assert.Throws<ArgumentNullException>(() => EncryptDecrypt(method, ""));
        }

        [Fact]
        public void AWriterWaitsForTheReaders()
        {
            // A Guid in "N" form gives the lock a name no other test or run shares.
            var rwLock = new GlobalReaderWriterLock("htest2w" + Guid.NewGuid().ToString("N"), 3);
            rwLock.AcquireReaderLock();
            var writerIn = new ManualResetEventSlim();
            var writer = new Thread(() =>
            {
                rwLock.AcquireWriterLock();
                writerIn.Set();
                rwLock.ReleaseWriterLock();
            });
            writer.Start();

            // This 500 ms wait must time out, proving the writer is blocked while the reader holds
            // the lock.
            Assert.False(writerIn.Wait(500));
            rwLock.ReleaseReaderLock();
            Assert.True(writerIn.Wait(5000));
            // Joining ensures the writer has released the lock before the test ends.
            writer.Join();
        }

        [Fact]
        public void AReaderWaitsForTheWriter()
        {
            var rwLock = new GlobalReaderWriterLock("htest2r" + Guid.NewGuid().ToString("N"), 3);
            rwLock.AcquireWriterLock();
            var readerIn = new ManualResetEventSlim();
            var reader = new Thread(() =>
            {
                rwLock.AcquireReaderLock();
                readerIn.Set();
                rwLock.ReleaseReaderLock();
            });
            reader.Start();

            Assert.False(readerIn.Wait(500));
            rwLock.ReleaseWriterLock();
            Assert.True(readerIn.Wait(5000));
            reader.Join();
        }

        /// <summary>
        /// Calls the internal LanbeLio.Client.EncryptDecrypt (the project emits no InternalsVisibleTo while
        /// GenerateAssemblyInfo is false).
        /// </summary>
        private static string EncryptDecrypt(string method, string text)
        {
            // Passing true makes a missing type throw instead of returning null.
            Type type = typeof(GlobalReaderWriterLock).Assembly.GetType("LanbeLio.Client.EncryptDecrypt", true);
            try
            {
                return (string)type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { text });
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps the method's exception in TargetInvocationException; this rethrows
                // the inner one with its original stack trace.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                // Throw() always throws, so this is never reached; the compiler does not treat
                // Throw() as ending the path, and this statement keeps every path ending in return
                // or throw.
                throw;
            }
        }
    }
}
