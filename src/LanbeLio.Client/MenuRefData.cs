/*
 * Supplies the menu XML document as reference data. GetRefDataImpl downloads it on a background
 * task and saves it to a file in the formula-builder metadata folder, and GetDefaultRefData loads
 * that file back. The save takes the writer side and the load the reader side of one lazily
 * created GlobalReaderWriterLock. The file's write time serves as the data's modified date.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client
{
    /// <summary>
    /// The menu XML: downloaded while the user is logged in and cached on disk, read from the cache otherwise.
    /// </summary>
    public class MenuRefData : RefDataManager.BaseRefData<XmlDocument>, IRefData, RefDataManager.IHasDefaultRefData<XmlDocument>
    {
        private static string MenuXmlPath
        {
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, Constants.MENU_XML_NAME); }
        }

        /// <summary>
        /// True whenever the user is not logged in.
        /// </summary>
        protected override bool CachedDataInvalid
        {
            get { return !CoreSettings.Instance.IsMELMEFENLoggedIn; }
        }

        /// <summary>
        /// Created on the first use of ReaderWriterLock and then reused.
        /// </summary>
        GlobalReaderWriterLock _readerWriter;
        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get
            {
                if (_readerWriter == null)
                {
                    _readerWriter = new GlobalReaderWriterLock(Constants.MENU_XML_NAME, 1);
                }
                return _readerWriter;
            }
        }

        protected override Task<XmlDocument> GetRefDataImpl(bool force)
        {
            return Task<XmlDocument>.Factory.StartNew(() =>
            {
                XmlDocument menu = DownloadRefData(ExcelLinkId.linkMELMEFENMenuXML);
                // A null download writes nothing, so the cached file keeps its earlier content.
                if (menu != null)
                {
                    ReaderWriterLock.AcquireWriterLock();
                    try
                    {
                        menu.Save(MenuXmlPath);
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseWriterLock();
                    }
                }
                return menu;
            });
        }

        public Task<XmlDocument> GetDefaultRefData()
        {
            return Task<XmlDocument>.Factory.StartNew(() =>
            {
                // When there is no cached file yet, the task gives a null document rather than an
                // exception.
                if (!File.Exists(MenuXmlPath))
                {
                    return null;
                }
                ReaderWriterLock.AcquireReaderLock();
                try
                {
                    var menu = new XmlDocument();
                    using (FileStream file = File.OpenRead(MenuXmlPath))
                    {
                        menu.Load(file);
                    }
                    return menu;
                }
                finally
                {
                    ReaderWriterLock.ReleaseReaderLock();
                }
            });
        }

        protected override RefDataType RefDataType
        {
            get { return RefDataType.Menu; }
        }

        /// <summary>
        /// Gives the cache's UTC write time, or DateTime.MinValue when there is no file, so a
        /// missing cache is older than any date.
        /// </summary>
        public override DateTime GetRefDataModifiedDate()
        {
            return File.Exists(MenuXmlPath) ? File.GetLastWriteTimeUtc(MenuXmlPath) : DateTime.MinValue;
        }
    }
}
