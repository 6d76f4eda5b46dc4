using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// Class that is used to hold the processing parameters that 
    /// are used to determine what type of work to be done by the
    /// data server when process a request from a Browser e.g. Link.  
    /// For example, Whether the press screen should be returned or
    /// the equity tear sheet should be returned.
    /// </summary>
    public sealed class ClickThroughParameters : IEnumerable<KeyValuePair<int, string>>
    {
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _ctParams.GetEnumerator();
        }

        Dictionary<int, string> _ctParams;

        const int MAX_CTPARAM_COUNT = 16;// just to be safe 16 params will most likely handle any data processing instructions that we need

        #region + Constructors +

        public ClickThroughParameters()
        {
            _ctParams = new Dictionary<int, string>();
        }

        private int _cID;

        public int CompanyID
        {
            get { return _cID; }
            set { _cID = value; }
        }

        private string _result;

        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Reads the layout Serialize writes: a count, then that many id and string pairs, then the
        /// company id, then Result. A repeated id keeps its last value. The stream is left open.
        /// </summary>
        public ClickThroughParameters(Stream stream)
        {
            _ctParams = new Dictionary<int, string>();
            BinaryReader r = new BinaryReader(stream);
            int ct = r.ReadInt32();
            for (int i = 0; i < ct; i++)
            {
                int id = r.ReadInt32();
                string value = r.ReadString();
                _ctParams[id] = value;
            }
            _cID = r.ReadInt32();
            _result = r.ReadString();
        }

        #endregion

        #region + Public Methods +

        /// <summary>
        /// Result must not be null here, since BinaryWriter rejects a null string. The writer is
        /// flushed but not disposed, so the stream stays open for the caller.
        /// </summary>
        public void Serialize(Stream stream)
        {
            BinaryWriter w = new BinaryWriter(stream);
            try
            {
                w.Write(_ctParams.Count);
                foreach (var kvp in _ctParams)
                {
                    w.Write(kvp.Key);
                    w.Write(kvp.Value);
                }
                w.Write(_cID);
                w.Write(_result);
            }
            finally
            {
                w.Flush();
            }
        }


        public string ToXMLString()
        {
            StringBuilder sbb = new StringBuilder();
            XmlWriterSettings xws = new XmlWriterSettings();
            // Fragment conformance allows several top-level Param elements with no enclosing root.
            xws.ConformanceLevel = ConformanceLevel.Fragment;
            xws.OmitXmlDeclaration = true;
            using (XmlWriter xw = XmlWriter.Create(sbb, xws))
            {
                foreach (var kv in _ctParams)
                {
                    WriteClickThroughXMLNode(kv.Key, kv.Value, xw);
                }

                // Ids 17 and 18 carry the company id and Result; the indexer never stores ids
                // above MAX_CTPARAM_COUNT (16), so these stay apart from parameters set through
                // it.
                WriteClickThroughXMLNode(17, _cID.ToString(), xw);

                WriteClickThroughXMLNode(18, _result, xw);
            }

            return sbb.ToString();
        }

        private void WriteClickThroughXMLNode(int id, string value, XmlWriter xw)
        {
            xw.WriteStartElement("Param");
            xw.WriteAttributeString("id", id.ToString());
            xw.WriteValue(value);
            xw.WriteEndElement();
        }

        #endregion

        public string this[int i]
        {
            get
            {
                return _ctParams[i];
            }
            set
            {
                // Ids above 16 are logged and dropped rather than thrown; zero and negative ids
                // are stored.
                if (i > MAX_CTPARAM_COUNT)
                {
                    FENDALIO.Logging.Logger.Default.Error(
                        "Clickthrough parameter greater than max value: parm" + i + ", value:" + value);
                }
                else
                {
                    _ctParams[i] = value;
                }
            }
        }

        /// <summary>
        /// Must match what Serialize writes, byte for byte. Example: one parameter "abc" and Result
        /// "ok" give 4 + (4 + 4) + 4 + 3 = 19.
        /// </summary>
        public int Size()
        {
            // param count
            int size = 4;

            // find the size for all the parameters
            foreach (string s in _ctParams.Values)
            {
                size += 4;      // parameter id
                size += WrittenSize(s);
            }
            // company id
            size += 4;

            // length and text of the value
            size += WrittenSize(_result);
            return size;
        }

        /// <summary>
        /// The bytes that BinaryWriter writes for the string: its UTF-8 length as a 7-bit encoded number, then its UTF-8 text.
        /// </summary>
        private static int WrittenSize(string value)
        {
            int length = Encoding.UTF8.GetByteCount(value);
            int size = length + 1;
            // One extra byte for each further 7 bits of length: a 127-byte string costs 128, 200
            // bytes cost 202, 16384 bytes cost 16387.
            for (int rest = length >> 7; rest != 0; rest >>= 7)
            {
                size++;
            }
            return size;
        }
        #region IEnumerable<KeyValuePair<int,string>> Members

        public IEnumerator<KeyValuePair<int, string>> GetEnumerator()
        {
            return _ctParams.GetEnumerator();
        }
        #endregion
    }    
}
