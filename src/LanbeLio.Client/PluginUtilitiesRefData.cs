/*
 * Reference data provider that downloads the plugin utilities XML document on a background task
 * through DownloadRefData. BaseLoginManager reads this document to fill the SAML access-token URL
 * and authorization header. CachedDataInvalid is fixed to true, and the modified date is the
 * current UTC time.
 */
using System;
using System.Xml;
using System.Threading.Tasks;

namespace LanbeLio.Client
{
    public class PluginUtilitiesRefData : RefDataManager.BaseRefData<XmlDocument>, IRefData
    {
        protected override bool CachedDataInvalid
        {
            get
            {
                return true;
            }
        }

        GlobalReaderWriterLock _readerWriter;
        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get
            {
                // The lock is created lazily on first access. With maxConcurrentReaders set to 1,
                // its semaphore admits a single reader. Its mutex and semaphore are named, so
                // other processes using the same name share the lock.
                if (_readerWriter == null)
                {
                    _readerWriter = new GlobalReaderWriterLock("PluginUtilitiesRefData", 1);
                }
                return _readerWriter;
            }
        }

        protected override Task<XmlDocument> GetRefDataImpl(bool force)
        {
            // StartNew runs the download on a thread-pool thread and returns at once.
            return Task<XmlDocument>.Factory.StartNew(() => DownloadPluginUtilitiesData());
        }

        private XmlDocument DownloadPluginUtilitiesData()
        {
            return DownloadRefData(ExcelLinkId.linkMELMEFENPluginUtilities_SAML);
        }

        protected override RefDataType RefDataType
        {
            get { return RefDataType.PluginUtilities; }
        }

        public override DateTime GetRefDataModifiedDate()
        {
            return DateTime.UtcNow;
        }
    }
}
