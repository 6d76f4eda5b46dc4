/*
 * Writes single primitive values as elements named after their XML Schema types, in the form
 * XmlSerializationPrimitiveReader reads back. Each Write_ method unboxes its object argument to
 * one exact type, formats it with XmlConvert and writes the element with WriteElementString.
 * Passing a different boxed type, such as a long to Write_int, throws InvalidCastException.
 */
using System;
using System.Xml;

namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// Writes a primitive value as its XML Schema element (e.g. &lt;int&gt;5&lt;/int&gt;), as XmlSerializer writes primitives.
    /// </summary>
    public class XmlSerializationPrimitiveWriter
    {
        private readonly XmlWriter _writer;

        public XmlSerializationPrimitiveWriter(XmlWriter writer)
        {
            _writer = writer;
        }

        public void Write_boolean(object o)
        {
            _writer.WriteElementString("boolean", XmlConvert.ToString((bool)o));
        }

        /// <summary>
        /// The argument is unboxed as a char and then widened to ushort, so 'A' is written as
        /// &lt;char&gt;65&lt;/char&gt;.
        /// </summary>
        public void Write_char(object o)
        {
            _writer.WriteElementString("char", XmlConvert.ToString((ushort)(char)o));
        }

        /// <summary>
        /// Byte here is the signed XML Schema byte, so the argument must be a boxed sbyte.
        /// </summary>
        public void Write_byte(object o)
        {
            _writer.WriteElementString("byte", XmlConvert.ToString((sbyte)o));
        }

        public void Write_unsignedByte(object o)
        {
            _writer.WriteElementString("unsignedByte", XmlConvert.ToString((byte)o));
        }

        public void Write_short(object o)
        {
            _writer.WriteElementString("short", XmlConvert.ToString((short)o));
        }

        public void Write_unsignedShort(object o)
        {
            _writer.WriteElementString("unsignedShort", XmlConvert.ToString((ushort)o));
        }

        public void Write_int(object o)
        {
            _writer.WriteElementString("int", XmlConvert.ToString((int)o));
        }

        public void Write_unsignedInt(object o)
        {
            _writer.WriteElementString("unsignedInt", XmlConvert.ToString((uint)o));
        }

        public void Write_long(object o)
        {
            _writer.WriteElementString("long", XmlConvert.ToString((long)o));
        }

        public void Write_unsignedLong(object o)
        {
            _writer.WriteElementString("unsignedLong", XmlConvert.ToString((ulong)o));
        }

        public void Write_float(object o)
        {
            // XmlConvert writes infinities as INF and -INF and not-a-number as NaN, and the
            // reader's XmlConvert calls parse these back.
            _writer.WriteElementString("float", XmlConvert.ToString((float)o));
        }

        public void Write_double(object o)
        {
            _writer.WriteElementString("double", XmlConvert.ToString((double)o));
        }

        public void Write_decimal(object o)
        {
            _writer.WriteElementString("decimal", XmlConvert.ToString((decimal)o));
        }

        public void Write_dateTime(object o)
        {
            // RoundtripKind writes a Utc value with a trailing Z, a Local one with its offset and
            // an Unspecified one with neither, so the reader restores the same Kind.
            _writer.WriteElementString("dateTime", XmlConvert.ToString((DateTime)o, XmlDateTimeSerializationMode.RoundtripKind));
        }

        public void Write_string(object o)
        {
            _writer.WriteElementString("string", (string)o);
        }

        public void Write_base64Binary(object o)
        {
            _writer.WriteElementString("base64Binary", Convert.ToBase64String((byte[])o));
        }

        public void Write_guid(object o)
        {
            _writer.WriteElementString("guid", XmlConvert.ToString((Guid)o));
        }

        public void Write_QName(object o)
        {
            var name = (XmlQualifiedName)o;
            _writer.WriteStartElement("QName");
            // When the name has a namespace that has no prefix in scope, xmlns:q1 is declared on
            // this element so that WriteQualifiedName finds a prefix. For example, name x in urn:a
            // gives <QName xmlns:q1="urn:a">q1:x</QName>, while a name with no namespace is
            // written bare.
            if (name.Namespace.Length > 0 && _writer.LookupPrefix(name.Namespace) == null)
                _writer.WriteAttributeString("xmlns", "q1", null, name.Namespace);
            _writer.WriteQualifiedName(name.Name, name.Namespace);
            _writer.WriteEndElement();
        }
    }
}
