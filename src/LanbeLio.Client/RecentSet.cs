/*
 * A most-recent-first list without duplicates. Add removes an equal existing item, found by
 * List.IndexOf with default equality, and inserts the item at index 0. TrimList then drops items
 * from the end while the count exceeds the size limit. Items given to a constructor keep their
 * order and are not de-duplicated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LanbeLio.Client
{
    public class RecentSet<T> : IEnumerable<T>
    {
        /// <summary>
        /// Assumes first in first out.
        /// </summary>
        private readonly List<T> _list;
        /// <summary>
        /// -1 means no limit; the parameterless and items-only constructors leave it at that value.
        /// </summary>
        private int _size = -1;

        public RecentSet()
        {
            _list = new List<T>();
        }

        public RecentSet(int size)
        {
            _list = new List<T>();
            _size = size;
        }

        public RecentSet(IEnumerable<T> items)
        {
            _list = items.ToList();
        }

        public RecentSet(int size, IEnumerable<T> items)
        {
            _list = items.ToList();
            _size = size;
            TrimList();
        }

        public void Add(T item)
        {
            var idx = _list.IndexOf(item);
            if(idx > -1)
            {
                _list.RemoveAt(idx);
            }
            _list.Insert(0, item);
            TrimList();
        }

        public int Count { get { return _list.Count; } }

        private void TrimList()
        {
            if (_size != -1)
            {
               // Example: with size 3 holding [c, b, a], Add(d) gives [d, c, b, a], and then a is
               // removed, leaving [d, c, b].
               while (_list.Count > _size)
               {
                    _list.RemoveAt(_list.Count - 1);
                }
            }
        }

        public List<T> ToList()
        {
            // Returns the internal list itself, so changes made through it are not subject to the
            // ordering or size rules.
            return _list;
        }

        /// <summary>
        /// Shrinking drops the oldest items at once; growing does not restore items already
        /// removed.
        /// </summary>
        public void SetSize(int newSize)
        {
            _size = newSize;
            TrimList();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
