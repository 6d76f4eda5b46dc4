// Stand-in for Excel, the host, for this project's runs: a collection of sheets.
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class ExcelSheets : Sheets
    {
        private readonly int _count;

        public ExcelSheets(int count)
        {
            _count = count;
        }

        public int Count
        {
            get { return _count; }
        }
    }
}
