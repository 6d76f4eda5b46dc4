/*
 * Supplies the functionality-permission reference data for the office tools. A background task
 * downloads the permission set, and each completed download is compared, by capability set, with
 * the copy cached on disk. When the capabilities differ, the permission manager's
 * CapabilitiesChanged flag is set and the new set is written to disk with protobuf; when they are
 * equal, the flag is cleared. Reads and writes of the cache file go through a reader/writer lock
 * created on first use. If the file is missing or unreadable, the built-in default set is returned
 * instead, and an unreadable file is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using FENDALIO.Settings;
using LanbeLio.Excel.External;
using ProtoBuf;
using FENDALIO.UIHelper;
using LanbeLio.Client.InternalServices;

namespace LanbeLio.Client.Permissions
{
    /// <summary>
    /// Sofwtare Permission List Ref Data - This is to limit access to functionality components of the 
    /// Office tools. Functionalities that should get controlled with this include unreleased 
    /// modules and sections of the software that are not directly throttled by the number of tickers
    /// found in tear sheets or estimates
    /// </summary>
    public class FunctionalityPermissionRefData : RefDataManager.BaseRefData<OfficePermissions>, RefDataManager.IHasDefaultRefData<OfficePermissions>
    {
        /// <summary>
        /// Shared fallback set returned when no cached file can be read. It is static, so every
        /// instance's constructor adds its items to this same object.
        /// </summary>
        protected static OfficePermissions defaultPermissions = new OfficePermissions() { };
        /// <summary>
        /// File name of the cache, also used as the name of the reader/writer lock.
        /// </summary>
        private const string FUNCTIONALITYPERMISSION_DEFAULT_DATA_NAME = "functionalitypermissionrefdata.bin";

        /// <summary>
        /// Location on disk where default data is saved
        /// </summary>
        private static string FunctionalityPermissionDefaultDataPath
        {
            get
            {
                // The cache file sits in the folder held by the FormulaBuilderMetadata setting.
                return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, FUNCTIONALITYPERMISSION_DEFAULT_DATA_NAME);
            }
        }

        private static bool FunctionalityPermissionDefaultDataExists
        {
            get
            {
                return File.Exists(FunctionalityPermissionDefaultDataPath);
            }
        }

        private GlobalReaderWriterLock _readerWriter;
        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get
            {
                if(_readerWriter == null)
                    _readerWriter = new GlobalReaderWriterLock(FUNCTIONALITYPERMISSION_DEFAULT_DATA_NAME, 1);

                return _readerWriter;
            }
        }

        public FunctionalityPermissionRefData()
            : base()
        {
            // Runs on each construction, filling the shared default set that
            // ReadPermissionsFromDisk falls back to.
            defaultPermissions.AddFunctionalityPermissions(new OfficeFunctionalityItem[] {
                OfficeFunctionalityItem.ExcelData,
                OfficeFunctionalityItem.XLTemplates,
                OfficeFunctionalityItem.Screening,
                OfficeFunctionalityItem.Charting,
                OfficeFunctionalityItem.PresCenterCopyPaste,
                OfficeFunctionalityItem.PropData,
                OfficeFunctionalityItem.FinancialsSearch,
                OfficeFunctionalityItem.ExpenseCode,
                OfficeFunctionalityItem.PlatformLinks,
                OfficeFunctionalityItem.UpdateNotification,
                OfficeFunctionalityItem.FormulaLookup,
                OfficeFunctionalityItem.ContentLibrary,
                OfficeFunctionalityItem.TableOfContents,
                OfficeFunctionalityItem.ShortcutKeysSettingsForm,
                OfficeFunctionalityItem.PPTTemplate,
                OfficeFunctionalityItem.PopupSettingsForm,
                OfficeFunctionalityItem.PresCenterGroups
            });
        }

        protected override bool CachedDataInvalid
        {
            get
            {
                // Cached data counts as invalid whenever the user is not logged in.
                return !CoreSettings.Instance.IsMELMEFENLoggedIn;
            }
        }

        protected override Task<OfficePermissions> GetRefDataImpl(bool force)
        {
            // The download runs on a background task from the office functionality permission
            // link.
            return Task<OfficePermissions>.Factory.StartNew(() =>
            {
                return DownloadRefData<OfficePermissions>(ExcelLinkId.linkMELMEFENOfficeFunctionalityItemPermissions);
            });
        }

        protected override RefDataType RefDataType
        {
            get 
            {
                return RefDataType.OfficeItemPermissions;
            }
        }

        public override DateTime GetRefDataModifiedDate()
        {
            // With no cache file the date is DateTime.MinValue, which is earlier than any real
            // timestamp.
            if (!FunctionalityPermissionDefaultDataExists)
                return DateTime.MinValue;

            return File.GetLastWriteTimeUtc(FunctionalityPermissionDefaultDataPath);
        }

        /// <summary>
        /// Default data comes from the disk cache, falling back to the built-in set when there is
        /// none.
        /// </summary>
        public Task<OfficePermissions> GetDefaultRefData()
        {
            return Task<OfficePermissions>.Factory.StartNew(() =>
            {
                return ReadPermissionsFromDisk();
            });
        }

        protected override void OnDownloadComplete<TDownload>(TDownload downloadedRefData)
        {
            try
            {
                // The as-cast gives null for a null download or a download of another type, so the
                // Capabilities access below throws and control lands in the catch.
                OfficePermissions newPerms = downloadedRefData as OfficePermissions;
                OfficePermissions oldPerms = ReadPermissionsFromDisk();
                // SetEquals ignores order and duplicates, so the same capability ids in any order
                // count as unchanged and nothing is written.
                if (newPerms.Capabilities.SetEquals(oldPerms.Capabilities))
                    OfficeItemPermissionManager.Default.CapabilitiesChanged = false;
                else
                {
                    // Setting the flag to true raises the manager's CapabilitiesChangedEvent
                    // before the new set is saved.
                    OfficeItemPermissionManager.Default.CapabilitiesChanged = true;
                    WritePermissionsToDisk(newPerms);
                }
            }
            catch(Exception e)
            {
                // A null download is recorded as an authorization failure; other exceptions are
                // only logged.
                if(downloadedRefData == null)
                {
                    OfficeItemPermissionManager.Default.AuthorizationFailureDetected = true;
                }
                Logger.Default.Error(e);
            }
            // The base handler runs whether or not the comparison succeeded.
            base.OnDownloadComplete<TDownload>(downloadedRefData);
        }

        private OfficePermissions ReadPermissionsFromDisk()
        {
            if (FunctionalityPermissionDefaultDataExists)
            {
                try 
	            {	        
		            // Returning from inside the using still passes through the finally, so the
		            // reader lock is released after the stream closes.
		            ReaderWriterLock.AcquireReaderLock();
                    using (FileStream io = new FileStream(FunctionalityPermissionDefaultDataPath, FileMode.Open))
                    {
                        return Serializer.Deserialize<OfficePermissions>(io);
                    }
	            }
	            catch (Exception e)
	            {
                    Logger.Default.Error(e);
                    try
                    {
                        // Deleting the unreadable cache means later reads fall back to the
                        // defaults instead of failing on the same file.
                        File.Delete(FunctionalityPermissionDefaultDataPath);
                    }
                    catch (Exception ee)
                    {
                        Logger.Default.Error(ee);
                    }
	            }
                finally
                {
                    ReaderWriterLock.ReleaseReaderLock();
                }       
            }

            // Reached when the file is missing or could not be deserialized.
            return defaultPermissions;
        }

        private void WritePermissionsToDisk(OfficePermissions perms)
        {
            try
            {
                ReaderWriterLock.AcquireWriterLock();
                // Serializing into memory first means the file is written in a single call, and
                // only after serialization has succeeded.
                using (MemoryStream ms = new MemoryStream())
                {
                    Serializer.Serialize(ms, perms);
                    File.WriteAllBytes(FunctionalityPermissionDefaultDataPath, ms.ToArray());
                }
            }
            catch(Exception e)
            {
                // Write failures are logged and swallowed; the caller has already set
                // CapabilitiesChanged by this point.
                FENDALIO.Logging.Logger.Default.Error(e);
            }
            finally
            {
                ReaderWriterLock.ReleaseWriterLock();
            }
        }
    }
}
