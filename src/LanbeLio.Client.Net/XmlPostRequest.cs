using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// An abstract class to be the base of excel data request with xml arguments
    /// </summary>
    public abstract class XmlPostRequest : PostRequest
    {
        /// <summary>
        /// An abstract function to be implemented by concrete data request to get the request xml body
        /// </summary>
        /// <returns></returns>
        protected abstract XElement GetPostXml();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="linkId">The link id of this request</param>
        protected XmlPostRequest(ExcelLinkId linkId)
            : base(linkId, "", true, true)
        {
        }

        /// <summary>
        /// Create the param node
        /// </summary>
        /// <param name="index">The index</param>
        /// <param name="value">The value</param>
        /// <returns>The xml node</returns>
        protected XElement CreateParamNode(int index, object value)
        {
            // The index becomes the "id" attribute and the value becomes the content. For example,
            // CreateParamNode(2, "abc") gives <Param id="2">abc</Param>. A null value gives an
            // empty element.
            return new XElement("Param", new XAttribute("id", index), value);
        }
        #region PostRequest overrides
        /// <summary>
        /// Add the data request body to the post string
        /// </summary>
        /// <param name="sb">The post string</param>
        protected sealed override void AddPostBody(StringBuilder sb)
        {
            // The derived class builds the body again on every call.
            XElement element = GetPostXml();
            // The StringWriter appends to the caller's builder, so the XML lands after any text
            // already in sb. Disposing the writers leaves sb's contents in place.
            using(StringWriter stringWriter = new StringWriter(sb))
            using (XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter))
            {
                // Only the element is written, with no XML declaration. The inner using is
                // disposed first, which flushes the XML writer into sb before the StringWriter
                // closes.
                element.WriteTo(xmlWriter);
            }
        }
        #endregion
    }
}
