/*
 * Passes one serialized object between processes that open the same named memory-mapped file,
 * using BinaryFormatter or XmlSerializer. Each access to the block goes through Locked, which
 * holds the caller's mutex around it. Write serializes into memory first, checks the size, and
 * then copies the bytes after an 8-byte length header. Read reads that header and deserializes
 * that many bytes.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Xml.Serialization;

namespace LanbeLio.Client.SharedMemory
{
    /// <summary>
    /// A named shared-memory block of a fixed size, guarded by the given mutex. It holds one object:
    /// its length, then its serialized bytes (length 0 = no data).
    /// </summary>
    public class SharedMemoryManager : IDisposable
    {
        /// <summary>
        /// This is the byte offset of the payload, because the first 8 bytes hold its length as an
        /// Int64.
        /// </summary>
        private const Int32 LengthSize = sizeof(Int64);

        private Int64 _size;
        private Int32 _timeout;
        private Mutex _mutex;
        private MemoryMappedFile _file;
        private MemoryMappedViewAccessor _view;

        public SharedMemoryManager(string name, Int64 size, Int32 timeout, Mutex mutex)
        {
            Name = name;
            _size = size;
            _timeout = timeout;
            _mutex = mutex;
            // CreateOrOpen lets each process run this constructor: it creates the block if none
            // exists under the name and opens the existing one otherwise.
            _file = MemoryMappedFile.CreateOrOpen(name, size);
            _view = _file.CreateViewAccessor(0, size);
        }

        public string Name { get; private set; }

        public Boolean DataAvailable
        {
            get { return Locked(() => _view.ReadInt64(0) > 0); }
        }

        public void Clear()
        {
            Locked(() => { _view.Write(0, 0L); return true; });
        }

        public T ReadBinaryObject<T>()
        {
            return Read(stream => (T)new BinaryFormatter().Deserialize(stream));
        }

        public void WriteBinaryObject<T>(T obj)
        {
            Write(stream => new BinaryFormatter().Serialize(stream, obj));
        }

        public T ReadXmlObject<T>()
        {
            return Read(stream => (T)new XmlSerializer(typeof(T)).Deserialize(stream));
        }

        public void WriteXmlObject<T>(T obj)
        {
            Write(stream => new XmlSerializer(typeof(T)).Serialize(stream, obj));
        }

        /// <summary>
        /// The mutex came from the caller and is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _view.Dispose();
            _file.Dispose();
        }

        private T Read<T>(Func<Stream, T> deserialize)
        {
            return Locked(() =>
            {
                Int64 length = _view.ReadInt64(0);
                // A length of 0, as after Clear, gives default(T), which is null for reference
                // types.
                if (length == 0)
                {
                    return default(T);
                }
                byte[] data = new byte[length];
                _view.ReadArray(LengthSize, data, 0, data.Length);
                return deserialize(new MemoryStream(data));
            });
        }

        /// <summary>
        /// Serializing before taking the mutex keeps the lock held only for the copy. For example,
        /// 100 bytes of data need 108, so a 100-byte block throws SharedMemoryManagerObjectTooLarge
        /// with Size 108 before anything is written.
        /// </summary>
        private void Write(Action<Stream> serialize)
        {
            MemoryStream stream = new MemoryStream();
            serialize(stream);
            Int64 needed = LengthSize + stream.Length;
            if (needed > _size)
            {
                throw new SharedMemoryManagerObjectTooLarge("Object too large for Shared Memory(" + Name + ")", needed);
            }
            Locked(() =>
            {
                _view.WriteArray(LengthSize, stream.GetBuffer(), 0, (Int32)stream.Length);
                _view.Write(0, stream.Length);
                return true;
            });
        }

        /// <summary>
        /// WaitOne waits up to _timeout milliseconds. ReleaseMutex in the finally block releases
        /// the mutex even when the action throws.
        /// </summary>
        private T Locked<T>(Func<T> action)
        {
            if (!_mutex.WaitOne(_timeout))
            {
                throw new SharedMemoryManagerException("Shared Memory(" + Name + ") Timed Out");
            }
            try
            {
                return action();
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }
    }
}
