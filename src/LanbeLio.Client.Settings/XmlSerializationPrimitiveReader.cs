/*
 * Reads single primitive values from XML elements named after their XML Schema types, in the form
 * XmlSerializationPrimitiveWriter writes them. Each Read_ method calls MoveToElement to check that
 * the reader sits on an element with the expected local name. It then takes the text with
 * ReadElementString, which also moves the reader past the end tag, converts it with XmlConvert and
 * returns the value boxed as object.
 */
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

        public object Read_boolean()
        {
            return XmlConvert.ToBoolean(ReadValue("boolean"));
        }

        /// <summary>
        /// A char is stored as its UTF-16 code number, so &lt;char&gt;65&lt;/char&gt; reads back as
        /// 'A'.
        /// </summary>
        public object Read_char()
        {
            return (char)XmlConvert.ToUInt16(ReadValue("char"));
        }

        /// <summary>
        /// The XML Schema byte is signed, so this gives an sbyte (-128 to 127); unsignedByte gives
        /// a byte.
        /// </summary>
        public object Read_byte()
        {
            return XmlConvert.ToSByte(ReadValue("byte"));
        }

        public object Read_unsignedByte()
        {
            return XmlConvert.ToByte(ReadValue("unsignedByte"));
        }

        public object Read_short()
        {
            return XmlConvert.ToInt16(ReadValue("short"));
        }

        public object Read_unsignedShort()
        {
            return XmlConvert.ToUInt16(ReadValue("unsignedShort"));
        }

        public object Read_int()
        {
            return XmlConvert.ToInt32(ReadValue("int"));
        }

        public object Read_unsignedInt()
        {
            return XmlConvert.ToUInt32(ReadValue("unsignedInt"));
        }

        public object Read_long()
        {
            return XmlConvert.ToInt64(ReadValue("long"));
        }

        public object Read_unsignedLong()
        {
            return XmlConvert.ToUInt64(ReadValue("unsignedLong"));
        }

        public object Read_float()
        {
            return XmlConvert.ToSingle(ReadValue("float"));
        }

        public object Read_double()
        {
            return XmlConvert.ToDouble(ReadValue("double"));
        }

        public object Read_decimal()
        {
            return XmlConvert.ToDecimal(ReadValue("decimal"));
        }

        /// <summary>
        /// RoundtripKind keeps the DateTimeKind: a value ending in Z reads as Utc, one with an
        /// offset as Local, and one with neither as Unspecified.
        /// </summary>
        public object Read_dateTime()
        {
            return XmlConvert.ToDateTime(ReadValue("dateTime"), XmlDateTimeSerializationMode.RoundtripKind);
        }

        public object Read_string()
        {
            return ReadValue("string");
        }

        public object Read_base64Binary()
        {
            return Convert.FromBase64String(ReadValue("base64Binary"));
        }

        public object Read_guid()
        {
            return XmlConvert.ToGuid(ReadValue("guid"));
        }

        /// <summary>
        /// ReadElementContentAs resolves the prefix against the namespaces in scope, so q1:x with
        /// q1 declared gives the name x in q1's namespace.
        /// </summary>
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

        /// <summary>
        /// MoveToContent first skips whitespace, comments and processing instructions. The check
        /// compares only LocalName, so the element's prefix and namespace are not checked, while
        /// the message shows the full Name.
        /// </summary>
        private void MoveToElement(string elementName)
        {
            if (_reader.MoveToContent() != XmlNodeType.Element || _reader.LocalName != elementName)
                throw new XmlException(String.Format("Element '{0}' was expected, found '{1}'.", elementName, _reader.Name));
        }
    }
}
