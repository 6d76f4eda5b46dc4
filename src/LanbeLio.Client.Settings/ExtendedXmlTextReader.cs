using System;
using System.IO;
using System.Xml;

namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// Reads a serialized setting value, updating it on the way as the update mode says.
    /// Only <see cref="XmlSettingsReaderUpdateMode.NoUpdate"/> is given by the settings (the QuickKeys namespace updates have no settings here).
    /// </summary>
    public class ExtendedXmlTextReader : XmlTextReader
    {
        public ExtendedXmlTextReader(XmlSettingsReaderUpdateMode updateMode, TextReader input)
            : base(input)
        {
        }
    }
}
