/*
 * Logs SOAP traffic by putting a memory buffer between the SOAP serializer and the network stream.
 * ChainStream keeps the network stream and hands out the buffer, while GetInitializer supplies a
 * log path under the Office app-data folder, which Initialize stores. ProcessMessage copies the
 * buffered request to the wire after serialization, and fills the buffer from the wire before
 * deserialization. Each message is appended to the log only when the subclass's IsEnabled returns
 * true.
 */
using System;
using System.IO;
using System.Web.Services.Protocols;
using LanbeLio.Client;

namespace LanbeLio.Web.Services
{
    /// <summary>
    /// A SOAP extension that writes each SOAP message, request and response, to <see cref="FileName"/> when <see cref="IsEnabled"/>.
    /// </summary>
    public abstract class TraceExtension : SoapExtension
    {
        private Stream _wireStream;
        private Stream _messageStream;
        private string _fileName;

        /// <summary>
        /// The file the SOAP messages are written to.
        /// </summary>
        protected string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Whether the messages are written.
        /// </summary>
        protected abstract bool IsEnabled();

        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return GetInitializer(methodInfo.DeclaringType);
        }

        public override object GetInitializer(Type serviceType)
        {
            return Path.Combine(Constants.OFFICE_APPDATA_DIR, "SoapTrace.log");
        }

        public override void Initialize(object initializer)
        {
            _fileName = (string)initializer;
        }

        public override Stream ChainStream(Stream stream)
        {
            _wireStream = stream;
            _messageStream = new MemoryStream();
            return _messageStream;
        }

        public override void ProcessMessage(SoapMessage message)
        {
            switch (message.Stage)
            {
                case SoapMessageStage.AfterSerialize:
                    // the request: written, then sent on
                    Write(message, "SoapRequest");
                    // Write leaves the buffer at its end when it logs, so without rewinding
                    // nothing would be copied to the wire.
                    _messageStream.Position = 0;
                    _messageStream.CopyTo(_wireStream);
                    break;
                case SoapMessageStage.BeforeDeserialize:
                    // the response: taken from the wire, written, then read
                    _wireStream.CopyTo(_messageStream);
                    Write(message, "SoapResponse");
                    // Rewound so the deserializer reads the response from its first byte.
                    _messageStream.Position = 0;
                    break;
            }
        }

        private void Write(SoapMessage message, string kind)
        {
            // Rewound first because the serializer or the wire copy has just left the position at
            // the buffer's end.
            _messageStream.Position = 0;
            if (IsEnabled())
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                using (var writer = new StreamWriter(FileName, true))
                {
                    writer.WriteLine("----- {0} {1} {2:u}", kind, message.Url, DateTime.UtcNow);
                    // Flushes the header text before raw message bytes go straight to the base
                    // stream, so the header lands ahead of the body.
                    writer.Flush();
                    _messageStream.CopyTo(writer.BaseStream);
                    writer.WriteLine();
                }
            }
        }
    }
}
