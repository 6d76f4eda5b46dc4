// Stand-in for Excel, the host, for this project's runs: a workbook window.
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class ExcelWindow : Window
    {
        private readonly Sheets _selectedSheets;

        public ExcelWindow(Sheets selectedSheets)
        {
            _selectedSheets = selectedSheets;
        }

        public Sheets SelectedSheets
        {
            get { return _selectedSheets; }
        }
    }
}
