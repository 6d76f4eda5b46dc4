/*
 * Copies the reader's current node to a writer; called once per Read, it rebuilds the document
 * node by node. Node types with no case here, such as attributes or None, write nothing.
 */
using System.Xml;

namespace FENDALIO.Utilities.Helper
{
    public static class XMLHelper
    {
        /// <summary>
        /// Copies the node the reader stands on to the writer, without its children.
        /// </summary>
        public static void WriteShallowNode(XmlReader reader, XmlWriter writer)
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    // Passing true also copies attributes that come from schema or DTD defaults.
                    writer.WriteAttributes(reader, true);
                    // The reader gives no EndElement node for an empty element like <a/>, so it is
                    // closed here; any other element is closed later by the EndElement case.
                    if (reader.IsEmptyElement)
                    {
                        writer.WriteEndElement();
                    }
                    break;
                case XmlNodeType.Text:
                    writer.WriteString(reader.Value);
                    break;
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    writer.WriteWhitespace(reader.Value);
                    break;
                case XmlNodeType.CDATA:
                    writer.WriteCData(reader.Value);
                    break;
                case XmlNodeType.EntityReference:
                    writer.WriteEntityRef(reader.Name);
                    break;
                case XmlNodeType.XmlDeclaration:
                case XmlNodeType.ProcessingInstruction:
                    // The XML declaration is written as a processing instruction named xml, which
                    // the writer accepts in place of WriteStartDocument.
                    writer.WriteProcessingInstruction(reader.Name, reader.Value);
                    break;
                case XmlNodeType.DocumentType:
                    // The public and system identifiers of a DOCTYPE are read through GetAttribute
                    // under these names, and its Value holds the internal subset.
                    writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
                    break;
                case XmlNodeType.Comment:
                    writer.WriteComment(reader.Value);
                    break;
                case XmlNodeType.EndElement:
                    // WriteFullEndElement always writes </name>, so an element read as <a></a> is
                    // not collapsed to <a/>.
                    writer.WriteFullEndElement();
                    break;
            }
        }
    }
}
