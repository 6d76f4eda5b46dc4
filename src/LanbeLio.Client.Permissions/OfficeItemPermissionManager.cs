using System;
using System.Linq;
using System.Threading;
using LanbeLio.Excel.External;
using FENDALIO.Settings;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client.Permissions
{
    /// <summary>
    /// Facade over our access of the Permissions RefData. 
    /// It has been implemented as a singleton.
    /// </summary>
    public class OfficeItemPermissionManager
    {
        /// <summary>
        /// Cached object holding onto the single instance of the manager object.
        /// </summary>
        private static OfficeItemPermissionManager _default;

        ///<summary>
        ///This flag determines when to notify the user about a capabilities change. To understand
        ///how this flag is used, please see E1-25929.
        ///</summary>
        public bool AuthorizationFailureDetected = false;

        /// <summary>
        /// Provides access to the single instance of the permission manager
        /// While constructor is type safe (can't throw exception), we chose to defer creating
        /// this object until now because of static constructors having a perf hit.
        /// </summary>
        public static OfficeItemPermissionManager Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }
        private static object _lock = new object();
        /// <summary>
        /// Double-checked creation: the outer check avoids taking the lock once the instance
        /// exists.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_lock)
                {
                    if (_default == null)
                    {
                        OfficeItemPermissionManager instance = new OfficeItemPermissionManager();
                        // Publishing only after the barrier keeps other threads from seeing
                        // _default before construction finishes.
                        Thread.MemoryBarrier(); // Prevents instruction reordering
                        _default = instance;
                    }
                }

            }
        }

        private OfficePermissions Permissions
        {
            get
            {
                // Fetched from RefDataManager on every access. Only the ExcelData answer is cached
                // in this class.
                return RefDataManager.Default.GetRefData<OfficePermissions>(RefDataType.OfficeItemPermissions);
            }
        }

        /// <summary>
        /// This event gets raised when we have loaded the permissions ref data
        /// </summary>
        public event EventHandler FunctionalityPermissionsLoaded;
        /// <summary>
        /// Refreshes the access list. The algorithm is to go to the oracle and
        /// retrieve the new list. Say that that list is list B. (Current list is list A.)
        /// If the 2 lists B and A are different than it must mean that we have:
        ///     (1) Removed access from something that was previously available or
        ///     (2) Added access to something that previously was not available.
        /// 
        /// In that case, we will notify all clients.
        /// Notification is done using the CapabilitiesChangedEvent event, which is raised
        /// when we achieve a new capabilities list.
        /// </summary>
        public void Refresh()
        {
            //refresh should force the check to happen
            RefDataManager.Default.ForceRefresh(RefDataType.OfficeItemPermissions);
            // Clears the cached ExcelData answer so the next UserHasExcelDataPermission call reads
            // the refreshed data.
            _hasExcelDataPermissions = null;
            OnFunctionalityPermissionsLoaded();
        }
        protected void OnFunctionalityPermissionsLoaded()
        {
            if (FunctionalityPermissionsLoaded != null)
            {
                FunctionalityPermissionsLoaded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Revised approach, as per ED1-6241
        /// A flag to identify if permisisons access changed.
        /// There are multiple instances of permission manager,
        /// making it harder to differentiate who is reading the event. Preferring
        /// a simpler approach: When Permissions Manager finds that the 
        /// capabilities changed, it will raise this event instead of returning
        /// a bool, which could have been used to raise this event instead
        /// </summary>
        public event EventHandler CapabilitiesChangedEvent;
        /// <summary>
        /// For every client that wants a visible hint about gaining or losing access,
        /// we have a flag here.
        /// </summary>
        protected bool _capabilitiesChanged = false;
        /// <summary>
        /// See if CapabilitiesChanged
        /// </summary>
        public bool CapabilitiesChanged
        {
            get
            {
                return _capabilitiesChanged;
            }
            set
            {
                _capabilitiesChanged = value;
                // Only a change to true raises the event. Setting false just clears the flag.
                if (_capabilitiesChanged == true)
                {
                    OnCapabilitiesChanged();
                }
            }
        }
        /// <summary>
        /// Raise CapabilitiesChanged event
        /// </summary>
        protected void OnCapabilitiesChanged()
        {
            if (CapabilitiesChangedEvent != null)
                CapabilitiesChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// In case of bugs Permission Manager will return true as user should
        /// just continue working.
        /// </summary>
        /// <returns></returns>
        public bool UserHasExcelDataPermission()
        {
            // Computed on first call and kept until Refresh resets it.
            if (!_hasExcelDataPermissions.HasValue)
                _hasExcelDataPermissions = UserHasPermission(OfficeFunctionalityItem.ExcelData);

            return _hasExcelDataPermissions.Value;
        }

        /// <summary>
        /// In case of bugs Permission Manager will return true as user should
        /// just continue working.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool? _hasExcelDataPermissions = null;
        public bool UserHasPermission(OfficeFunctionalityItem item)
        {
            // Permissions are held as integer ids, so the enum is compared by its numeric value.
            return Permissions.FunctionalityPermissions.Contains((int)item);
        }

        /// <summary>
        /// Generic way to check if a specific anti-capability flag is set.
        /// This is useful for one-off checks where we can bear a complicated
        /// refactoring to be more readable by using something more custom.
        /// </summary>
        /// <param name="capabilityFlag"></param>
        /// <returns></returns>
        public bool UserHasCapabilityFlagSetTo1(OfficeCapability capabilityFlag)
        {
            // Looks in the Capabilities set, not FunctionalityPermissions, using the same integer
            // lookup.
            return Permissions.Capabilities.Contains((int)capabilityFlag);
        }

        public bool CheckCapabilityPairEnabled(OfficeFunctionalityItem capability, OfficeFunctionalityItem antiCapability)
        {
            // True only when the user holds capability and not antiCapability. Holding both gives
            // false; holding only capability gives true.
            bool doShow = false;

            bool hasCapability = UserHasPermission(capability);
            

            if (UserHasPermission(antiCapability))
            {
                doShow = false;
            }
            else if (hasCapability)
            {
                doShow = true;
            }
            else
            {
                doShow = false;
            }

            return doShow;
        }
        /// <summary>
        /// Reports true if and only if the user has all of the indicated permissions.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool UserHasAll(params OfficeFunctionalityItem[] items)
        {
            // A null array throws. An empty array returns true, since no item fails the check.
            if (items == null)
            {
                throw new ArgumentNullException("PermissionManager.UserHasAll called with null parameters");
            }
            for (int i = 0; i < items.Length; i++)
            {
                if (UserHasPermission(items[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reports true iff the user has any permission included in items.
        /// If no permission is passed, return false.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool UserHasAny(params OfficeFunctionalityItem[] items)
        {
            // A null array throws. An empty array returns false.
            if (items == null)
            {
                throw new ArgumentNullException("PermissionManager.UserHasAny called with null parameters");
            }
            for (int i = 0; i < items.Length; i++)
            {
                if (UserHasPermission(items[i]) == true)
                {
                    return true;
                }//if
            }//for
            return false;
        }//methodUserHasAny

        /// <summary>
        /// Reports true iff user has none of the permissions in the arguments.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool UserHasNone(params OfficeFunctionalityItem[] items)
        {
            // A null array throws. An empty array returns true.
            if (items == null)
            {
                throw new ArgumentNullException("PermissionManager.UserHasAny called with null parameters");
            }
            for (int i = 0; i < items.Length; i++)
            {
                if (UserHasPermission(items[i]) == true)
                {
                    return false;
                }//if
            }//for
            return true;
        }

        public bool CheckDTS(int vendorId)
        {
            // vendorId is matched against the DTS estimates set. CheckFP does the same against the
            // FP set.
            return (Permissions.EstimatesCapabilitiesDTS.Contains(vendorId));
        }

        public bool CheckFP(int vendorId)
        {
            return (Permissions.EstimatesCapabilitiesFP.Contains(vendorId));
        }
    }
}
