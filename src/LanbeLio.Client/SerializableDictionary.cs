/*
 * Lets a Dictionary go through XmlSerializer and ISerializable. XmlSerializer writes the wrapper
 * element itself and calls the public WriteXml inside it. On reading, it calls the explicit
 * IXmlSerializable.ReadXml, which consumes the wrapper and passes its content to the public
 * ReadXml.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LanbeLio.Client
{
    /// <summary>
    /// A dictionary that serializes itself as XML (one item element with a key and a value per entry)
    /// and through ISerializable. WriteXml / ReadXml handle the content inside the wrapper element,
    /// so a subclass can write its own elements before the items.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary()
        {
        }

        /// <summary>
        /// Deserialization constructor for ISerializable; the Dictionary base restores the entries.
        /// </summary>
        protected SerializableDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// An entry 1 → "a" takes the shape
        /// &lt;item&gt;&lt;key&gt;&lt;int&gt;1&lt;/int&gt;&lt;/key&gt;&lt;value&gt;&lt;string&gt;a&lt;/string&gt;&lt;/value&gt;&lt;/item&gt;.
        /// The key type and the value type each get their own XmlSerializer for the call.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> item in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, item.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, item.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        public virtual void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // Reads items until the next element is not an item and leaves the reader there.
            // Entries are added to those already present, and a duplicate key makes Add throw
            // ArgumentException.
            while (reader.IsStartElement("item"))
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                Add(key, value);
            }
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // An empty wrapper such as <dict/> has no end tag, so this is checked before
            // ReadStartElement moves past it, and ReadEndElement runs only for a non-empty one.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                ReadXml(reader);
                reader.ReadEndElement();
            }
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }
    }
}
