using System;
using System.Xml;

namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// Reads a primitive value from its XML Schema element (e.g. &lt;int&gt;5&lt;/int&gt;), as XmlSerializer writes primitives.
    /// </summary>
    public class XmlSerializationPrimitiveReader
    {
        private readonly XmlReader _reader;

        public XmlSerializationPrimitiveReader(XmlReader reader)
        {
            _reader = reader;
        }

        public object Read_boolean() => XmlConvert.ToBoolean(ReadValue("boolean"));
        public object Read_char() => (char)XmlConvert.ToUInt16(ReadValue("char"));
        public object Read_byte() => XmlConvert.ToSByte(ReadValue("byte"));
        public object Read_unsignedByte() => XmlConvert.ToByte(ReadValue("unsignedByte"));
        public object Read_short() => XmlConvert.ToInt16(ReadValue("short"));
        public object Read_unsignedShort() => XmlConvert.ToUInt16(ReadValue("unsignedShort"));
        public object Read_int() => XmlConvert.ToInt32(ReadValue("int"));
        public object Read_unsignedInt() => XmlConvert.ToUInt32(ReadValue("unsignedInt"));
        public object Read_long() => XmlConvert.ToInt64(ReadValue("long"));
        public object Read_unsignedLong() => XmlConvert.ToUInt64(ReadValue("unsignedLong"));
        public object Read_float() => XmlConvert.ToSingle(ReadValue("float"));
        public object Read_double() => XmlConvert.ToDouble(ReadValue("double"));
        public object Read_decimal() => XmlConvert.ToDecimal(ReadValue("decimal"));
        public object Read_dateTime() => XmlConvert.ToDateTime(ReadValue("dateTime"), XmlDateTimeSerializationMode.RoundtripKind);
        public object Read_string() => ReadValue("string");
        public object Read_base64Binary() => Convert.FromBase64String(ReadValue("base64Binary"));
        public object Read_guid() => XmlConvert.ToGuid(ReadValue("guid"));

        public object Read_QName()
        {
            MoveToElement("QName");
            return _reader.ReadElementContentAs(typeof(XmlQualifiedName), null);
        }

        private string ReadValue(string elementName)
        {
            MoveToElement(elementName);
            return _reader.ReadElementString();
        }

        private void MoveToElement(string elementName)
        {
            if (_reader.MoveToContent() != XmlNodeType.Element || _reader.LocalName != elementName)
                throw new XmlException(String.Format("Element '{0}' was expected, found '{1}'.", elementName, _reader.Name));
        }
    }
}
