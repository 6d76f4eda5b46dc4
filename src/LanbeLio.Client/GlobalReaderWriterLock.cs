using System.Threading;
namespace LanbeLio.Client
{
    public class GlobalReaderWriterLock
    {
        Mutex _m;
        Semaphore _s;
        int _maxReaders;
        public GlobalReaderWriterLock(string name, int maxConcurrentReaders)
        {
            _maxReaders = maxConcurrentReaders;
            // Named kernel objects, so every process using the same name shares this lock. The "m"
            // and "s" prefixes keep the two names distinct.
            _m = new Mutex(false, "m" + name);
            _s = new Semaphore(maxConcurrentReaders, maxConcurrentReaders, "s" + name);
        }

        public void AcquireReaderLock()
        {
            try {
                _m.WaitOne();
            } catch (AbandonedMutexException) { }
            _s.WaitOne();
            _m.ReleaseMutex(); //don't want it between reservations
        }

        public void AcquireWriterLock()
        {
            try {
                _m.WaitOne();
            } catch (AbandonedMutexException) { }
            //we got the lock when we got first semaphore
            _s.WaitOne();
            //now lets wait for other readers to drain
            int cnt = _s.Release();
            // Release returns the count before releasing. With 3 reader slots and no active
            // readers it returns 2 and the loop ends; each active reader lowers that value by one.
            while (cnt < _maxReaders - 1) {
                Thread.Sleep(50);
                _s.WaitOne();
                cnt = _s.Release();
            }
            //hold the lock on the mutex until done
        }

        public void ReleaseReaderLock()
        {
            _s.Release();
        }

        public void ReleaseWriterLock()
        {
            _m.ReleaseMutex();
        }
    }
}
