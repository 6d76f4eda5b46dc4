using System.Xml;
using System;

namespace LanbeLio.Client.Menus
{
	/// <summary>
	/// An Object representing an individual menu item, loads from XmlNode
	/// </summary>
	public class MenuItem : IComparable
	{
		#region ::Private Variables::
		
		private string _display;
		private int _id;
		private int _defaultRank;
		private int _sortOrder;
		private string _value;
		
		#endregion

		#region ::Properties::
		/// <summary>
		/// The user displayable name of the item
		/// </summary>
		public string Display
		{
			get { return _display; }
		}

		/// <summary>
		/// The Id of the menu item
		/// </summary>
		public int Id
		{
			get { return _id; }
		}

		/// <summary>
		/// If this item is the default, the rank indicates where it falls in the default settings
		/// </summary>
		public int DefaultRank
		{
			get { return _defaultRank; }
		}

		/// <summary>
		/// The order this item is sorted in
		/// </summary>
		public int SortOrder
		{
			get { return _sortOrder; }
		}

		/// <summary>
		/// The value of this item
		/// </summary>
		public string Value
		{
			get { return _value; }
		}

		#endregion

		/// <summary>
		/// Create a Menu Item from an XmlNode
		/// </summary>
		/// <param name="node"></param>
		public MenuItem(XmlNode node)
		{
			// InnerText becomes the value. An attribute that is absent leaves its field at its
			// default: 0 for the numbers, null for the display.
			_value = node.InnerText;
			foreach (XmlAttribute attr in node.Attributes)
			{
				// Attribute names match case-insensitively. Names not listed below are ignored.
				switch (attr.Name.ToLower())
				{
					case "id":
						// Int32.Parse throws on non-numeric or out-of-range text, so one bad
						// attribute fails the whole item.
						_id = Int32.Parse(attr.Value);
						break;
					case "display":
						_display = attr.Value;
						break;
					case "isdefault":
						// "isdefault" is read as an integer rank, not a boolean, so a value such
						// as "true" throws here.
						_defaultRank = Int32.Parse(attr.Value);
						break;
					case "sortorder":
						_sortOrder = Int32.Parse(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Create a menu item from parameteres
		/// </summary>
		/// <param name="value">The value of the item</param>
		/// <param name="display">The user displayable value</param>
		/// <param name="id">The id</param>
		/// <param name="defaultRank">Is this a default item</param>
		/// <param name="sortOrder">The sort order</param>
		public MenuItem(string value, string display, int id, int defaultRank, int sortOrder)
		{
			_value = value;
			_display = display;
			_id = id;
			_defaultRank = defaultRank;
			_sortOrder = sortOrder;
		}

        /// <summary>
        /// To string means returning the display value.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null when the item was built without a display attribute.
            return _display;            
        }

        #region IComparable Members

        /// <summary>
        /// Compare menu items
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            MenuItem m = obj as MenuItem;
            if(m==null)
                throw new ArgumentException("MenuItem Objects can only be compared to other MenuItem Objects");
            // Ordering uses only the sort order. Two items with the same sort order compare as
            // equal even when their Ids differ.
            return this._sortOrder.CompareTo(m.SortOrder);
        }

        /// <summary>
        /// Test equality
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            MenuItem mi = obj as MenuItem;
            // Equality depends only on Id, matching GetHashCode, so items with the same Id are
            // equal whatever their text.
            return mi!=null && mi.Id==this._id;
        }

        /// <summary>
        /// Return the hash code for this item.
        /// </summary>
     	/// <returns></returns>
        public override int GetHashCode()
        {
            return this._id;
        }
        #endregion
	}
}
