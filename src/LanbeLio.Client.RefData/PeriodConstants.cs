/*
 * Builds a list of period constants from XML. TryParse collects every Period element in the
 * document, and each element's name, value, pid and isVisible attributes become one read-only
 * PeriodConstant. Any failure while parsing discards the whole list and returns false with a null
 * result. Each constant turns its value into a spreadsheet formula on first request and caches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using FENDALIO.Logging;


namespace LanbeLio.Client.RefData
{
    public class PeriodConstants 
    {
        private List<PeriodConstant> _items;

        /// <summary>
        /// Returns a PeriodConstants object from the passed in xml data
        /// </summary>
        public static bool TryParse(XmlDocument xdoc, out PeriodConstants periodConstants)
        {
            bool result = false;
            try
            {
                List<PeriodConstant> temp = new List<PeriodConstant>();
                // The //Period path matches at any depth; a document with no matches yields an
                // empty list and a true result.
                foreach (XmlElement period in xdoc.SelectNodes("//Period"))
                {
                    temp.Add(PeriodConstant.Parse(period));
                }
                periodConstants = new PeriodConstants(temp);
                result = true;
            }
            catch (Exception e)
            {
                // A missing or non-numeric pid makes Convert.ToInt32 throw, and a null document
                // throws as well; both end here.
                FENDALIO.Logging.Logger.Default.Error(e);
                periodConstants = null;
            }
            return result;
        }

        private PeriodConstants(List<PeriodConstant> periodConstants)
        {
            _items = periodConstants;
        }

        public List<PeriodConstant> Items { get { return _items; } }
    }

    public class PeriodConstant
    {
        private string _name;
        private string _value;
        private string _formula;
        private int _id;
        private bool _isVisible;

        /// <summary>
        /// Returns a period constant from the passed in xml element
        /// </summary>
        public static PeriodConstant Parse(XmlElement element)
        {
            string name = element.GetAttribute("name");
            string value = element.GetAttribute("value");
            string id = element.GetAttribute("pid");
            string isVisible = element.GetAttribute("isVisible");
            // Only the exact string "1" counts as visible, so "true" or a missing attribute give
            // false.
            return new PeriodConstant(name, value, Convert.ToInt32(id), isVisible == "1");
        }

        private PeriodConstant(string name, string value, int id, bool isVisible)
        {
            _name = name;
            _value = value;
            _id = id;
            _isVisible = isVisible;
        }

        public string Name { get { return _name; } }
        public string Value { get { return _value; } }
        public string Formula
        {
            get
            {
                // Numeric values become =Value, so 2.5 gives =2.5. Any other value becomes a
                // quoted string literal with inner quotes doubled, so Q"1 gives ="Q""1". The
                // number check uses the current culture's format.
                if (_formula == null)
                {
                    double temp = 0;
                    if (double.TryParse(Value, out temp))
                    {
                        _formula = "=" + Value;
                    }
                    else
                    {
                        _formula = "=\"" + Value.Replace("\"", "\"\"") + "\"";
                    }
                }
                return _formula;
            }
        }
        public int Id { get { return _id; } }

        public bool IsVisible { get { return _isVisible; } }
    }
}
