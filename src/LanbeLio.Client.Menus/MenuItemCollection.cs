using System.Collections;
using System;

namespace LanbeLio.Client.Menus
{
	/// <summary>
	/// An ArrayList subclass for MenuItems
	/// </summary>
	public class MenuItemCollection : ArrayList
	{
		private MenuItem _lastDefaultItem;

		/// <summary>
		/// When you add an item to the collection, if it is a default, then keep
		/// track of which one is the bottom rung, so you can just add more content
		/// to it in the future.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override int Add(object value)
		{
			MenuItem mi = value as MenuItem;
			if(mi == null)
				throw new ArgumentException("You can only add MenuItems to the MenuItemCollection");
			// This index is taken before sorting, so it is where the item was appended.
			int ret = base.Add(value);
			this.Sort();
			if( mi.DefaultRank > 0 )
			{
				// Only ranks above zero count as default. The smallest positive rank is kept, and
				// on a tie the earlier item stays.
				if( _lastDefaultItem==null || mi.DefaultRank < _lastDefaultItem.DefaultRank)
					_lastDefaultItem = mi;
			}
			return ret;
		}

		/// <summary>
		/// A little utility to get the index of the last item in the default.
		/// </summary>
		public int DefaultListIndex
		{
			get
			{
				// With no default item, the first position is used.
				if( _lastDefaultItem == null )
					return 0;
				// Looked up again on each read because every Add re-sorts the list. IndexOf
				// matches by Id through Equals.
				return this.IndexOf(_lastDefaultItem);
			}
		}

		/// <summary>
		/// Returns the valid index for the list when the value is passed.
		/// </summary>
		/// <param name="value">The value you're interested in</param>
		/// <returns>INDEX: The list index with this value.</returns>
		public int ListIndexForValue(string value)
		{
			for( int i = 0; i < this.Count; i++)
			{
				if(((MenuItem)this[i]).Value==value)
				{
					return i;
				}
			}
			// -1 means no item has this value.
			return -1;
		}
	}
}
