using System.Xml;
using System.Collections;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace LanbeLio.Client.Menus
{
	/// <summary>
	/// Handles loading and caching of Menu data
	/// </summary>
	public class MenuManager
	{
		#region ::Private Data::

		/// <summary>
		/// Starts at 0, so SetRuleSet(0) without forceReload returns early until another set has
		/// been chosen.
		/// </summary>
		private int _currentRuleSet;
		/// <summary>
		/// Replaced as a whole by SetRuleSet. Readers block on its Result.
		/// </summary>
		private Task<Hashtable> _controlList;

		private static MenuManager _default;

		#endregion ::Private Data::

		#region ::Constructor::
		/// <summary>
		/// Menu Manager Constructor (Initializes the MenuRuleSet)
		/// </summary>
		private MenuManager()
		{
			// forceReload is needed here because _currentRuleSet is already 0; without it the call
			// would return early and leave _controlList null.
			SetRuleSet(0, true);
		}
		#endregion

		/// <summary>
		/// Force the menu manager to use another rule set.
		/// </summary>
		/// <param name="ruleSetId">The ID of the rule set to use.</param>
		public void SetRuleSet(int ruleSetId)
		{
			SetRuleSet(ruleSetId, false);
		}

		/// <summary>
		/// Force the menu manager to use another rule set.
		/// </summary>
		/// <param name="ruleSetId">The ID of the rule set to use.</param>
		/// <param name="forceReload">Force the reload.</param>
		public void SetRuleSet(int ruleSetId, bool forceReload)
		{
			if (ruleSetId == _currentRuleSet && !forceReload)
				return;

			_currentRuleSet = ruleSetId;

			// Loads on a thread-pool task. The previous task is dropped, not cancelled, and
			// ruleSetId is captured so a later call does not alter this load.
			Interlocked.Exchange<Task<Hashtable>>(ref _controlList, Task<Hashtable>.Factory.StartNew(() =>
				{
					XmlDocument doc = RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.Menu);
					return this.GetData(ruleSetId, doc);
				}));
		}

		/// <summary>
		/// Builds the menu items per control from the menu RefData.
		/// </summary>
		public Hashtable GetData(int ruleSetId, XmlDocument doc)
		{
			// Create the menu Hashtable
			Hashtable menus = new Hashtable();

			// Get the default rules and the requested rules.
			XmlNode defaultRules = doc.SelectSingleNode(@"//MenuSet[@id='0']");
			// Set 0 holds the defaults every set starts from. The requested set lists items to
			// remove from them, not to add.
			XmlNode myRules = doc.SelectSingleNode(@"//MenuSet[@id='" +
				ruleSetId.ToString() + @"']");
			// Go through all the controls, adding their items.
			foreach (XmlNode node in defaultRules.ChildNodes)
			{
				if (node.Name.ToLower() == "control")
				{
					// Control ids must parse as integers; Int32.Parse throws on anything else.
					int controlId = Int32.Parse(node.Attributes["id"].Value);
					if (!menus.ContainsKey(controlId))
					{
						menus.Add(controlId, new MenuItemCollection());
					}
					foreach (XmlNode menuItem in node.ChildNodes)
					{
						MenuItem m = new MenuItem(menuItem);
						((MenuItemCollection)menus[controlId]).Add(m);
					}
				}
			}
			// A ruleSetId of 0 or below returns the defaults unchanged.
			if (ruleSetId > 0)
			{
				// Remove anything that was in the 
				// list of items for this control.
				foreach (XmlNode node in myRules.ChildNodes)
				{
					if (node.Name.ToLower() == "control")
					{
						int controlId = Int32.Parse(node.Attributes["id"].Value);
						// Controls missing from the defaults are skipped, so a rule set can only
						// take items away.
						if (menus.ContainsKey(controlId))
						{
							foreach (XmlNode menuItem in node.ChildNodes)
							{
								MenuItem m = new MenuItem(menuItem);
								// Matching goes through MenuItemCollection.Contains on a freshly
								// built MenuItem, so removal depends on how MenuItem compares.
								if (((MenuItemCollection)menus[controlId]).Contains(m))
								{
									((MenuItemCollection)menus[controlId]).Remove(m);
								}
							}
						}
					}
				}
			}
			return menus;
		}

		/// <summary>
		/// Get the items that should be shown for this control
		/// </summary>
		/// <param name="control">The id of the control to find.</param>
		/// <returns>MenuItemCollection of valid MenuItems</returns>
		public MenuItemCollection GetItemsForControl(ControlId control)
		{
			// Waits for the menu reference data, then Result blocks until the task finishes. An
			// unknown control id gets null from the Hashtable.
			RefDataManager.Default.BlockForRefData(RefDataType.Menu);
			return (MenuItemCollection)_controlList.Result[(int)control];
		}

		/// <summary>
		/// Retrieve the default menu manager
		/// </summary>
		public static MenuManager Default
		{
			get
			{
				EnsureDefault();
				return _default;
			}
		}
		private static object _lock = new object();

		/// <summary>
		/// Ensures the default menu manager is initialized.
		/// </summary>
		private static void EnsureDefault()
		{
			if (_default == null)
			{
				lock (_lock)
				{
					if (_default == null)
					{
						// The case might be made in C# that one should use the locker object plus memory barrier.  However,
						// here we are making a New Instance so the memory barrier is not necessary.
						// Declaring the local variable to assign the new instance so to avoid the compiler reordering instructions.
						// It can cause the instance to appear initialized //before// the constructor is complete.

						MenuManager local = new MenuManager();

						//A memory barrier around the assignment, though it does not regulate reads to operations that follow the call
						System.Threading.Thread.MemoryBarrier();

						_default = local;
					}
				}
			}
		}
	}
}
